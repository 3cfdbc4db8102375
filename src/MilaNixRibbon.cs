/*
 * Supplies the add-in's Word ribbon: the XML comes from an embedded resource and the button
 * callbacks work against Word's active document. Opening downloads the chosen file over HTTP with
 * configured credentials into the current directory, registers it in ThisAddIn's active-file list,
 * then opens it in Word. Saving later looks the active document up in that same list, by server
 * name or by full path, to decide whether it is a known or a new file before showing an upload
 * form. Most buttons first require setup (ThisAddIn.bSetup and a StaffGUID). The template buttons
 * and Manage also require HasTemplateAccess.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Web;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Configuration;
using System.Net;


namespace QuateVo
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MilaNixRibbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        private Microsoft.Office.Core.IRibbonUI ribbon;

        public MilaNixRibbon()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Office calls this to obtain the ribbon markup. GetResourceText matches the resource name
        /// case-insensitively and returns null when no resource matches.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("QuateVo.MilaNixRibbon.xml");
        }

        #endregion

        #region Ribbon Callbacks
        //Create callback methods here. For more information about adding callback methods, visit http://go.microsoft.com/fwlink/?LinkID=271226

        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
        }

        public System.Drawing.Bitmap LoadImage(string imageName)
        {
            // Finds the image as a resource under the "QuateVo." namespace; a wrong name gives a
            // null stream and the Bitmap constructor throws.
            return new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("QuateVo." + imageName));
        }

        /// <summary>
        /// Visibility callback: any control bound to it is shown only while HasTemplateAccess is
        /// true.
        /// </summary>
        public bool isVisible(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            return HdxAddInConfig.HasTemplateAccess;
        }


        /// <summary>
        /// Downloads a file chosen in the OpenFile dialog and opens it in Word. Every failure ends
        /// in a message box; failures outside the inner download block are also emailed.
        /// </summary>
        public void btnOpen_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            try
            {
                // Until setup is complete the button only shows the configuration form, and the
                // user must click again afterwards to open a file.
                if (ThisAddIn.bSetup == false || HdxAddInConfig.StaffGUID == null) 
                {
                    HdxAddInConfig setupForm = new HdxAddInConfig();
                    setupForm.ShowDialog();
                }
                else 
                {
                    OpenFile openfileForm = new OpenFile();
                    openfileForm.ShowDialog();

                    // Nothing further happens when the dialog leaves SelectedFile null.
                    if (openfileForm.SelectedFile != null)
                    {
                        WebClient webClient = new WebClient();
                        // The stored password is passed through Utils.Unprotect before it becomes
                        // the credential for the fixed "iris" account.
                        string _password = Utils.Unprotect(System.Configuration.ConfigurationManager.AppSettings["irisPassword"]);
                        webClient.Credentials = new NetworkCredential("iris", _password);
                        // A base URL ending in "/SRB" becomes one ending in
                        // "/esb/ext/repository/files/". A base URL without "/SRB" is used
                        // unchanged.
                        String downloadURL = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/repository/files/");

                        //temporary solution for this bug:displayname returned from file browser missing extension
                        if (openfileForm.SelectedFile.HdxFilename.IndexOf("~.") < 0) //this file name is missing extension
                        {
                            String[] splitStrings = openfileForm.SelectedFile.HdxFilename.Split('~');
                            if (splitStrings.Count() > 1)
                            {
                                String originalFilename = splitStrings[1];
                                int ext = originalFilename.LastIndexOf(".");
                                String extension = ext >= 0 ? originalFilename.Substring(ext) : "";
                                openfileForm.SelectedFile.HdxFilename += "~" + extension;
                            }
                        }

                        try
                        {
                                // The same HdxFilename serves as the URL suffix and, once it
                                // passes the directory check in GetLocalDownloadPath, as the local
                                // file name relative to the current directory. A rejected name
                                // throws here and is reported by the catch below.
                                webClient.DownloadFile(downloadURL + openfileForm.SelectedFile.HdxFilename, GetLocalDownloadPath(openfileForm.SelectedFile.HdxFilename));
                                openfileForm.SelectedFile.StartTime = System.DateTime.Now;
                                // The file is registered before Word opens it. A later save then
                                // finds this entry by HdxFilename, because its FullPath is still
                                // null and the document's Name equals that name.
                                ThisAddIn.AddActiveHdxFile(openfileForm.SelectedFile); 
                                Object filename = openfileForm.SelectedFile.HdxFilename;
                                Object missing = Type.Missing;
                                // The relative file name is resolved the same way the download
                                // wrote it.
                                Globals.ThisAddIn.Application.Documents.Open(ref filename, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                        }
                        catch (Exception exp1)
                        {
                            MessageBox.Show("Error downloading or openning file:" + openfileForm.SelectedFile.Filename + "\n" + exp1.Message + "\n Make sure you don't have the file open already.");
                        }
                        webClient.Dispose();
                    } //openfileForm.SelectedFile != null                
                    
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Open button on the ribbon:", exp);
            }
        }


        /// <summary>
        /// Template version of the open flow. The permission check comes before the setup check, so
        /// a user without template access never sees the setup form from this button.
        /// </summary>
        public void btnOpenTemplate_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            try
            {
                if (!HdxAddInConfig.HasTemplateAccess)
                {
                    MessageBox.Show("You don't have permission to view or modify templates.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (ThisAddIn.bSetup == false || HdxAddInConfig.StaffGUID == null)
                {
                    HdxAddInConfig setupForm = new HdxAddInConfig();
                    setupForm.ShowDialog();
                }
                else
                {
                    OpenTemplate openTemplateForm = new OpenTemplate();
                    openTemplateForm.ShowDialog();

                    if (openTemplateForm.SelectedFile != null)
                    {
                        WebClient webClient = new WebClient();
                        string _password = Utils.Unprotect(System.Configuration.ConfigurationManager.AppSettings["irisPassword"]);
                        webClient.Credentials = new NetworkCredential("iris", _password);
                        // Same "/SRB" replacement as file opening, but pointing at the template
                        // store.
                        String downloadURL = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/doc_templates/");
                        // The name is checked outside the inner try, so an invalid name goes to
                        // the outer catch, which also sends an error email.
                        string localTemplatePath = GetLocalDownloadPath(openTemplateForm.SelectedFile.HdxFilename);

                        try
                        {
                            // The URL is built from Filename while the local file is written under
                            // HdxFilename, so the two names can differ.
                            webClient.DownloadFile(downloadURL + openTemplateForm.SelectedFile.Filename, localTemplatePath);
                            openTemplateForm.SelectedFile.StartTime = System.DateTime.Now;
                        }
                        catch (Exception exp1)
                        {
                            MessageBox.Show("Error downloading file:" + openTemplateForm.SelectedFile.Filename + "\nMake sure you don't have the same file open and you have entered correct IRIS password.\n" + exp1.Message);
                        }
                        webClient.Dispose();

                        Object filename = openTemplateForm.SelectedFile.HdxFilename;
                        Object missing = Type.Missing;
                        Globals.ThisAddIn.Application.Documents.Open(ref filename, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                        ThisAddIn.AddActiveHdxFile(openTemplateForm.SelectedFile);
                    } //openfileForm.SelectedFile != null                       
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Open template button on the ribbon:", exp);
            }
        }


        /// <summary>
        /// Hands the active document's Name and FullName to UploadFile, but only when Word has a
        /// document open.
        /// </summary>
        public void btnSave_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            try
            {
                if (ThisAddIn.bSetup == false || HdxAddInConfig.StaffGUID == null)
                {
                    HdxAddInConfig setupForm = new HdxAddInConfig();
                    setupForm.ShowDialog();
                }
                else 
                {
                    if (Globals.ThisAddIn.Application.Documents.Count > 0) //there is an open document
                    {
                        string docName = Globals.ThisAddIn.Application.ActiveDocument.Name;
                        string fullPath = Globals.ThisAddIn.Application.ActiveDocument.FullName;
                        UploadFile(docName, fullPath);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Save button on the ribbon:", exp);
            }
        }

        /// <summary>
        /// Requires template access and setup. It saves the active document, forces an ODT file
        /// with a parsed name, and then hands it to UploadTemplateFile.
        /// </summary>
        public void btnTemplateSave_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            try
            {
                if (!HdxAddInConfig.HasTemplateAccess)
                {
                    MessageBox.Show("You don't have permission to save templates.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (ThisAddIn.bSetup == false || HdxAddInConfig.StaffGUID == null)
                {
                    HdxAddInConfig setupForm = new HdxAddInConfig();
                    setupForm.ShowDialog();
                }
                else 
                {
                    if (Globals.ThisAddIn.Application.Documents.Count > 0) //there is an open document
                    {
                        // Saving first means the upload reads the current content from disk.
                        Globals.ThisAddIn.Application.ActiveDocument.Save();
                        object saveChanges = Type.Missing;
                        string docName = Globals.ThisAddIn.Application.ActiveDocument.Name;
                        string parsedFileName = Utils.ParseFilename(docName);

                        // Converts when ParseFilename changed the name or the document is not in
                        // ODT format. For example, a parsed name "Letter.docx" gives pos 6 and the
                        // new name "Letter.odt". A parsed name with no dot makes Substring throw,
                        // which the outer catch reports.
                        if ((parsedFileName != docName) || Globals.ThisAddIn.Application.ActiveDocument.SaveFormat != (int)WdSaveFormat.wdFormatOpenDocumentText)
                        {
                            int pos = parsedFileName.LastIndexOf(".");
                            docName = parsedFileName.Substring(0, pos) + ".odt";
                            MessageBox.Show("Template file must be in ODT format and filename cannot have special chars.\nFile has been saved as " + docName, "Template Filename Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            object saveAsFileName = docName;
                            object odtFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatOpenDocumentText;
                            Globals.ThisAddIn.Application.ActiveDocument.SaveAs(ref saveAsFileName, ref odtFormat, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges, ref saveChanges);
                        }

                        // Read after any SaveAs so it points at the ODT copy. docName is also
                        // passed through so the list lookup uses the new name.
                        string fullPath = Globals.ThisAddIn.Application.ActiveDocument.FullName;
                        UploadTemplateFile(docName, fullPath);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Save Template button on the ribbon:", exp);
            }
        }

        /// <summary>
        /// Opens the configuration form unconditionally, with no setup or permission check.
        /// </summary>
        public void btnSetup_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            HdxAddInConfig setupForm = new HdxAddInConfig();
            setupForm.ShowDialog();
        }

        /// <summary>
        /// Shows the template manager modeless and on top of other windows, so Word stays usable
        /// while it is open.
        /// </summary>
        public void btnManage_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            if (!HdxAddInConfig.HasTemplateAccess)
            {
                MessageBox.Show("You don't have permission to modify templates.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DocumentTemplate docTemplate = new DocumentTemplate();
            docTemplate.TopMost = true;
            docTemplate.Show();
        }

        /// <summary>
        /// Opens the merge form modeless, without checking setup or template access.
        /// </summary>
        public void btnGenerate_Click(Microsoft.Office.Core.IRibbonControl ribbonUI)
        {
            DocumentMerge docMerge = new DocumentMerge();
            docMerge.Show();
        }

        #endregion


        #region Helpers
        
        /// <summary>
        /// Reports true when the active document contains "&lt;&lt;" anywhere, or failing that a
        /// "~" anywhere. Any single tilde is therefore enough to classify a document as a template.
        /// </summary>
        private bool IsTemplateFile()
        {
            object findText = "<<";  // <<documenthtml>> is how human resources templates looked like
            object missing = System.Reflection.Missing.Value;

            // Clearing the formatting criteria keeps an earlier search's formatting from
            // restricting this one.
            Globals.ThisAddIn.Application.ActiveDocument.Content.Find.ClearFormatting();
            if (Globals.ThisAddIn.Application.ActiveDocument.Content.Find.Execute(ref findText, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref missing, ref missing, ref missing, ref missing))
            {
                return true;
            }

            findText = "~";      // blueprint templates looked like: blueprint - ~~~MATTER_SPECIFIC_CARBON_COPY_LETTER_TO_CLIENT~~~
            Globals.ThisAddIn.Application.ActiveDocument.Content.Find.ClearFormatting();
            if (Globals.ThisAddIn.Application.ActiveDocument.Content.Find.Execute(ref findText, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref missing, ref missing, ref missing, ref missing))
            {
                return true;
            }

            return false; 
        }

        /// <summary>
        /// Finds or creates the HdxFile for the active document, asks for confirmation if the
        /// content looks like a template, and shows the upload settings dialog.
        /// </summary>
        private void UploadFile(string filename, string fullPath)
        {
            HdxFile fileToUpload = null;
            UploadFileSetting uploadForm = new UploadFileSetting();

            // Entries without a FullPath (freshly downloaded) match when their HdxFilename equals
            // the document name. Entries with a FullPath match by path. The first match wins, and
            // its FullPath is recorded so later saves match by path.
            foreach (HdxFile hdxFile in ThisAddIn.GetActiveHdxFileList) 
            {
                if (hdxFile.FullPath == null)
                {
                    if (hdxFile.HdxFilename.Equals(filename))
                    {
                        fileToUpload = hdxFile;
                        fileToUpload.FullPath = fullPath;
                        fileToUpload.StartTime = hdxFile.StartTime;
                        uploadForm.IsNewFile = false;
                        break;
                    }
                }
                else if (hdxFile.FullPath.Equals(fullPath))
                {
                    fileToUpload = hdxFile;
                    fileToUpload.FullPath = fullPath;
                    fileToUpload.StartTime = hdxFile.StartTime;
                    uploadForm.IsNewFile = false;
                    break;
                }
            }

            object missing = System.Reflection.Missing.Value;

            // With no list entry the document is treated as new and belongs to the configured
            // staff member. It is saved and, if ParseFilename changes its name, saved again under
            // the parsed name. Filename and FullPath are read from Word after these saves.
            if (fileToUpload == null)
            {
                fileToUpload = new HdxFile();
                fileToUpload.StaffGuid = HdxAddInConfig.StaffGUID;
                uploadForm.IsNewFile = true;

                Globals.ThisAddIn.Application.ActiveDocument.Save();  //two conditions here: file exists physically or file is new
                string fname = Globals.ThisAddIn.Application.ActiveDocument.Name; //parse the doc name:
                string parsedFileName = Utils.ParseFilename(fname);
                if (parsedFileName != fname) //doc name changed, need to do another save as
                {
                    object saveAsFileName = parsedFileName;
                    Globals.ThisAddIn.Application.ActiveDocument.SaveAs(ref saveAsFileName, ref missing, ref missing,ref missing, ref missing, ref missing, ref missing, ref missing,ref missing, ref missing, ref missing, ref missing, ref missing,ref missing, ref missing, ref missing);
                }
                fileToUpload.Filename = Globals.ThisAddIn.Application.ActiveDocument.Name;
                fileToUpload.FullPath = Globals.ThisAddIn.Application.ActiveDocument.FullName;

            }

            // Answering No abandons the upload before the form is shown. Yes continues with the
            // matter upload.
            if (fileToUpload.IsTemplate || IsTemplateFile())
            {
                if (MessageBox.Show("This file looks like a template file and it should be saved as a template file.\n Are you sure you want to save this file as a matter document?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }                  
            }
            uploadForm.HDXFile = fileToUpload;
            uploadForm.ShowDialog();             
        }

        /// <summary>
        /// Template counterpart of UploadFile. It matches only by server name, accepting either the
        /// plain document name or the same name with a "TMP~" prefix; for example, "Letter.odt"
        /// matches an entry named "TMP~Letter.odt".
        /// </summary>
        private void UploadTemplateFile(string filename, string fullPath)
        {
            HdxFile fileToUpload = null;
            UploadTemplateFileSetting uploadTemplateForm = new UploadTemplateFileSetting();
            foreach (HdxFile hdxFile in ThisAddIn.GetActiveHdxFileList)
            {
                if (hdxFile.HdxFilename.Equals(filename) || (hdxFile.HdxFilename.Equals("TMP~" + filename)))
                {
                    fileToUpload = hdxFile;
                    fileToUpload.FullPath = fullPath;
                    fileToUpload.StartTime = hdxFile.StartTime;
                    uploadTemplateForm.IsNewFile = false;
                    break;
                }
            }

            // An unmatched template keeps the name and path given by the caller and is marked as
            // new.
            if (fileToUpload == null)
            {
                fileToUpload = new HdxFile();
                fileToUpload.FullPath = fullPath;
                fileToUpload.Filename = filename;
                fileToUpload.StaffGuid = HdxAddInConfig.StaffGUID;
                uploadTemplateForm.IsNewFile = true;
            }


            // The reverse of the matter check: the user is warned only when neither the flag nor
            // the document content indicates a template.
            if (!fileToUpload.IsTemplate && !IsTemplateFile()) 
                {
                    if (MessageBox.Show("This file doesn't look like a template file and it should be saved as a matter file.\n Are you sure you want to save this file as a template?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
            uploadTemplateForm.HDXFile = fileToUpload;
            uploadTemplateForm.ShowDialog();
        }

        /// <summary>
        /// Resolves the name against the current directory and throws unless the result stays
        /// inside it. For example, with current directory C:\work, "..\a.docx" resolves to
        /// C:\a.docx and is rejected. Names that pass are returned unchanged, so callers keep using
        /// the relative name.
        /// </summary>
        private static string GetLocalDownloadPath(string hdxFilename)
        {
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, hdxFilename));
            // The trailing separator stops a sibling such as C:\work2 from passing the prefix test
            // for C:\work. The comparison ignores case.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Invalid file name: " + hdxFilename);
            }
            return hdxFilename;
        }

        /// <summary>
        /// Scans the embedded resources in order and returns the full text of the first name that
        /// matches ignoring case, or null when none matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
