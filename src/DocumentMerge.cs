/*
 * Runs a Word add-in dialog that merges a chosen server template with a matter, or with one of
 * that matter's forms or contracts, and opens the result in Word. On load it fills the matter,
 * template and document-type boxes. Picking a type filters the templates. Picking a matter fetches
 * its contacts, forms and contracts through HdxDataBus2 queries, whose callbacks fill hashtables
 * that then fill the optional boxes. The combo handlers store the user's picks in the _selected*
 * fields, and GenerateDocument reads them to build the merge query. The merge callback builds an
 * HdxFile, looks up its attachment guid, downloads the file with WebClient, opens it in Word and
 * registers it with ThisAddIn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Hashtable = System.Collections.Hashtable;
using System.IO;
using System.Reflection;

using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using System.Net;
using System.Configuration;
using System.Linq;


namespace QuateVo
{
    public partial class DocumentMerge : Form
    {
        /// <summary>
        /// Guid of the chosen matter, looked up in _matterList by its label. It is sent as
        /// link_guid on matter merges and is the filter for the contact, form and contract fetches.
        /// </summary>
        private string _selectedMatterGuid;
        /// <summary>
        /// Text shown in the matter box. It is passed to MatterDetail and stored as
        /// AssociatedMatterName on the generated file, even when the merge is linked to a form or a
        /// contract.
        /// </summary>
        private string _selectedMatterLabel;
        /// <summary>
        /// GetFormList and GetContractList reset these two guids to null before fetching, so a pick
        /// from an earlier matter is not sent with a newly chosen one.
        /// </summary>
        private string _selectedFormGuid;
        private string _selectedContractGuid;
        /// <summary>
        /// Reset to null by GetContactList and by processContactList. When set, it is added to
        /// matter merges as limit_to_contact_guid.
        /// </summary>
        private string _selectedContactGuid;
        /// <summary>
        /// Party type guid from cmbPartyTypes, sent as limit_to_record_type_guid on matter merges.
        /// PopulateRelatedPartyTypeList resets it.
        /// </summary>
        private string _selectedContactTypeGuid;
        /// <summary>
        /// Display name of the chosen template (NameValuePair.Name). GenerateDocument sends this
        /// name, not the template guid, as template_name.
        /// </summary>
        private string _selectedTemplate;
        /// <summary>
        /// Record type guid taken from ThisAddIn.TemplateTypeList for the chosen template. When it
        /// is null or empty, the merge query has no record_type_guid.
        /// </summary>
        private string _selectedTemplateType;
        /// <summary>
        /// Link table code ("mat", "frm" or "crt") and record guid of the last merge request.
        /// processTemplateMergeResp copies both onto the generated file, and getAttachmentGuid
        /// searches with them.
        /// </summary>
        private string _selectedLinkTable;
        private string _selectedLinkGuid;
        /// <summary>
        /// File record built from the merge response. processTemplateMergeResp, getAttachmentGuid
        /// and processGetAttachmentResp all share it.
        /// </summary>
        private HdxFile _generatedFile;
        private string _inputText;
        /// <summary>
        /// Maps matter label to guid. Its keys are the same strings put into cbMatterList, so
        /// SelectedItem and typed text index it directly.
        /// </summary>
        Hashtable _matterList = new Hashtable();
        /// <summary>
        /// _formList maps form guid to form name, _contractList maps contract guid to contract
        /// number, and _contactList maps contact guid to display label. The fetch callbacks fill
        /// them.
        /// </summary>
        Hashtable _formList = new Hashtable();
        Hashtable _contractList = new Hashtable();
        Hashtable _templateList = new Hashtable();
        Hashtable _contactTypeList = new Hashtable();
        Hashtable _contactList = new Hashtable();
        public DocumentMerge()
        {
            InitializeComponent();
 
        }

        private void cbTemplateList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Name holds the template's display name and Value its guid. The guid indexes
            // TemplateTypeList, and a Hashtable indexer returns null for a missing key, so an
            // untyped template leaves the type null.
            _selectedTemplate = ((NameValuePair)cbTemplateList.SelectedItem).Name;
            _selectedTemplateType = (String)ThisAddIn.TemplateTypeList[((NameValuePair)cbTemplateList.SelectedItem).Value];
            cbMatterList.Enabled = true;

            // Utils.GetMatterList(null) runs only when the shared list is missing or empty, so a
            // list already loaded is reused.
            if (ThisAddIn.MatterList == null || ThisAddIn.MatterList.Count == 0)
            {
                Utils.GetMatterList(null);
            }
            cbMatterList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;

            // Rebuilds _matterList and the matter box from the shared list and opens the
            // drop-down.
            PopulateMatterList();
        }

        /// <summary>
        /// Fills the type box with a placeholder at index 0, followed by the names from
        /// DocumentTypeNameList. Names, not keys, are stored, so cbDocTypeList_SelectedIndexChanged
        /// has to map the chosen name back to a key.
        /// </summary>
        private void PopulateDocumentTypeList()
        {
            cbDocTypeList.Items.Clear();
            if (HdxAddInConfig.DocumentTypeList != null)
            {
                // The placeholder matches no type name, so selecting it falls through to the
                // unfiltered template list.
                cbDocTypeList.Items.Add("--- select type ---");
                foreach (string guid in HdxAddInConfig.DocumentTypeNameList)
                {
                    cbDocTypeList.Items.Add(guid);
                }
                // Setting the index to 0 raises SelectedIndexChanged, which fills the template list.
                // Without a type list the box stays empty and the full template list stays.
                cbDocTypeList.SelectedIndex = 0;
            }

        }
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                // GenerateDocument has no branch that uses both a form and a contract, so this
                // combination is refused before any query is sent.
                if (!String.IsNullOrEmpty(_selectedContractGuid) && !String.IsNullOrEmpty(_selectedFormGuid))
                {
                    MessageBox.Show("You can select either a Form or a Contract, but not both", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // _selectedTemplate is set only by cbTemplateList_SelectedIndexChanged; until a
                // template is picked it is null.
                if (string.IsNullOrEmpty(_selectedTemplate))
                {
                    MessageBox.Show("You must select a template", "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }
     
                // Any exception thrown under GenerateDocument reaches the catch, which keeps the
                // dialog open for another try. When no exception is thrown, the dialog is closed
                // and disposed.
                GenerateDocument();
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in generating document. Most likely you have an error in your template, please check your template and try again. \r\nDetailed message:" + ex.Message, "Error Generating Document", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Order on load: the matter list, then the template cache (Utils.GetTemplateList) and the
        /// full template list, then the type list. Its SelectedIndex = 0 raises the type handler,
        /// which rebuilds the unfiltered template list because the placeholder matches no type.
        /// </summary>
        private void DocumentMerge_Load(object sender, EventArgs e)
        {
            if (ThisAddIn.MatterList == null || ThisAddIn.MatterList.Count == 0)
            {
                Utils.GetMatterList(null);
            }
            cbMatterList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;

            PopulateMatterList();
            Utils.GetTemplateList();
            PopulateTemplateList();
            PopulateDocumentTypeList();
        }

        /// <summary>
        /// Lists every template in ThisAddIn.TemplateList, showing its name and keeping its guid as
        /// Value. Clearing Text leaves _selectedTemplate holding the earlier pick until the user
        /// chooses again.
        /// </summary>
        private void PopulateTemplateList()
        {
            cbTemplateList.Items.Clear();
            foreach (string guid in ThisAddIn.TemplateList.Keys)
            {
                 NameValuePair pair = new NameValuePair();
                pair.Name = (String)ThisAddIn.TemplateList[guid];
                pair.Value = guid;
                cbTemplateList.Items.Add(pair);

            }
            cbTemplateList.DisplayMember = "Name";
            cbTemplateList.ValueMember = "Value";
            cbTemplateList.Sorted = true;
            cbTemplateList.Text = "";

        }
        /// <summary>
        /// Keeps only the templates whose type guid in TemplateTypeList equals the argument after
        /// trimming, ignoring case. For example, a stored " ab12 " matches "AB12". The shown name
        /// comes from TemplateList under the same template guid.
        /// </summary>
        private void PopulateTemplateList(string selectedTemplateTypeGuid)
        {
            cbTemplateList.Items.Clear();
            foreach (string guid in ThisAddIn.TemplateTypeList.Keys)
            {
              
                if (String.Compare(((string)ThisAddIn.TemplateTypeList[guid]).Trim(),selectedTemplateTypeGuid.Trim(),true) ==0)
                {
                    NameValuePair pair = new NameValuePair();
                    pair.Name = (String)ThisAddIn.TemplateList[guid];
                    pair.Value = guid;
                    cbTemplateList.Items.Add(pair);
                }
            }
            cbTemplateList.DisplayMember = "Name";
            cbTemplateList.ValueMember = "Value";
            cbTemplateList.Sorted = true;
            cbTemplateList.Text = "";

        }
        /// <summary>
        /// Sends one esq.TemplateMerge request as semicolon-separated key=value pairs and sets
        /// _selectedLinkTable and _selectedLinkGuid for the response handler. Without a form or
        /// contract, for template "Letter", matter G and staff S, it sends
        /// "template_name=Letter;output=docx;link_table=mat;link_guid=G;staff_guid=S".
        /// </summary>
        private void GenerateDocument()
        {
            HdxDataBus2 db = new HdxDataBus2();
            db.ServiceName = "esq.TemplateMerge";
            db.CallbackMethod = new HdxDataBus2.ResponseHandler(processTemplateMergeResp);

            // The first three branches cover templates without a record type; the last three add
            // record_type_guid. Within each group the link is the matter, the form or the
            // contract, in that order.
            if ((_selectedTemplateType == null || _selectedTemplateType.Length == 0) && String.IsNullOrEmpty(_selectedFormGuid) && String.IsNullOrEmpty(_selectedContractGuid))
            {
                _selectedLinkTable = "mat";
                _selectedLinkGuid = _selectedMatterGuid;
                string queryString = "template_name=" + _selectedTemplate + ";output=docx;link_table=mat;link_guid=" + _selectedMatterGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID;
                // The party-type and contact limits are added only on matter-linked merges; form
                // and contract merges ignore them.
                if (!String.IsNullOrEmpty(_selectedContactTypeGuid)) queryString = queryString + ";limit_to_record_type_guid=" + _selectedContactTypeGuid;
                if (!String.IsNullOrEmpty(_selectedContactGuid)) queryString = queryString + ";limit_to_contact_guid=" + _selectedContactGuid;
                // processTemplateMergeResp receives the response through db.CallbackMethod.
                db.SendQuery(db.ServiceName, "I", queryString, "", db.CallbackMethod, false, 500);
  
            }
            else if ((_selectedTemplateType == null || _selectedTemplateType.Length == 0) && _selectedFormGuid != null && String.IsNullOrEmpty(_selectedContractGuid))
            {
                // Form merge: the link guid is the form's guid, not the matter's.
                _selectedLinkTable = "frm";
                _selectedLinkGuid = _selectedFormGuid;
                db.SendQuery(db.ServiceName, "I", "template_name=" + _selectedTemplate + ";output=docx;link_table=frm;link_guid=" + _selectedFormGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID, "",
                     db.CallbackMethod, false, 500);
            }
            else if ((_selectedTemplateType == null || _selectedTemplateType.Length == 0) && _selectedContractGuid != null && String.IsNullOrEmpty(_selectedFormGuid))
            {
                // Contract merge: the link guid is the contract's guid.
                _selectedLinkTable = "crt";
                _selectedLinkGuid = _selectedContractGuid;
                db.SendQuery(db.ServiceName, "I", "template_name=" + _selectedTemplate + ";output=docx;link_table=crt;link_guid=" + _selectedContractGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID, "",
                     db.CallbackMethod, false, 500);
            }
            else if (_selectedTemplateType != null && String.IsNullOrEmpty(_selectedFormGuid) && String.IsNullOrEmpty(_selectedContractGuid))
            {
                _selectedLinkTable = "mat";
                _selectedLinkGuid = _selectedMatterGuid;
                // Same as the first matter branch, plus ";record_type_guid=" followed by the
                // template's type guid.
                string queryString= "template_name=" + _selectedTemplate + ";output=docx;link_table=mat;link_guid=" + _selectedMatterGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID + ";record_type_guid=" + _selectedTemplateType;
                if (!String.IsNullOrEmpty(_selectedContactTypeGuid)) queryString=queryString + ";limit_to_record_type_guid=" + _selectedContactTypeGuid ;
                if (!String.IsNullOrEmpty(_selectedContactGuid)) queryString = queryString + ";limit_to_contact_guid=" + _selectedContactGuid  ;
                db.SendQuery(db.ServiceName, "I", queryString, "", db.CallbackMethod, false, 500);

            }
            else if (_selectedTemplateType != null && _selectedFormGuid != null && String.IsNullOrEmpty(_selectedContractGuid))
            {
                _selectedLinkTable = "frm";
                _selectedLinkGuid = _selectedFormGuid;
                db.SendQuery(db.ServiceName, "I", "template_name=" + _selectedTemplate + ";output=docx;link_table=frm;link_guid=" + _selectedFormGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID + ";record_type_guid=" + _selectedTemplateType, "",
                    db.CallbackMethod, false, 500);
            }
            else if (_selectedTemplateType != null && _selectedContractGuid != null && String.IsNullOrEmpty(_selectedFormGuid))
            {
                _selectedLinkTable = "crt";
                _selectedLinkGuid = _selectedContractGuid;
                db.SendQuery(db.ServiceName, "I", "template_name=" + _selectedTemplate + ";output=docx;link_table=crt;link_guid=" + _selectedContractGuid + ";staff_guid=" + HdxAddInConfig.StaffGUID + ";record_type_guid=" + _selectedTemplateType, "",
                    db.CallbackMethod, false, 500);

            }

        }
        /// <summary>
        /// Handles the merge response: it takes the generated file name, builds _generatedFile,
        /// finds its attachment guid, then downloads and opens it. If ErrorMsg is set, only a
        /// message is shown.
        /// </summary>
        private void processTemplateMergeResp(object databus)
        {
            string outputDoc = null;
            if (((HdxDataBus2)databus).ErrorMsg != null)
            {
                MessageBox.Show(((HdxDataBus2)databus).ErrorMsg);
                return;
            }

            System.Collections.Hashtable[] resultSet = ((HdxDataBus2)databus).HdxRecordSet;
            // When several rows come back, the last row's file_name wins.
            for (int i = 0; i < resultSet.Length; i++)
            {
                outputDoc = (String)resultSet[i]["file_name"];
            }
            if (outputDoc != null)
            {
                // Only the part after the last '/' is kept. For example, "/files/123~Letter.docx"
                // gives HdxFilename "123~Letter.docx".
                int pos = outputDoc.LastIndexOf("/");
                _generatedFile = new HdxFile();
                _generatedFile.IsTemplate = false;
                _generatedFile.HdxFilename = outputDoc.Substring(pos + 1);
                // The display name is the text between the first and second '~'. "123~Letter.docx"
                // gives Filename "Letter.docx".
                string[] parts = _generatedFile.HdxFilename.Split('~');
                _generatedFile.Filename=parts[1];
                _generatedFile.StaffGuid = HdxAddInConfig.StaffGUID;
                // For form and contract merges this holds the form or contract guid, even though
                // the property name says matter.
                _generatedFile.AssociatedMatterGuid = _selectedLinkGuid;
                _generatedFile.AssociatedMatterName = _selectedMatterLabel;
                _generatedFile.AssociatedLinkTable = _selectedLinkTable;
                if (_generatedFile.AssociatedLinkTable == null) _generatedFile.AssociatedLinkTable = "mat";
                // The lookup runs before OpenGeneratedFile, which may append "~.odt" to
                // HdxFilename, so the search uses the name the server returned.
                getAttachmentGuid();
                OpenGeneratedFile(_generatedFile);

            }
            else
                MessageBox.Show("No file generated");

        }

        /// <summary>
        /// Get attachment guid so it can be used for attaching the saved file later.
        /// After generating the document, it is written to the repository, but it does not have an entry 
        /// in the database table. To get the guid, do a search using matter guid.
        /// </summary>
        private void getAttachmentGuid()
        {
            // Queries esq.AttachmentTable for the row matching the generated file's link guid,
            // link table and file name. The callback stores that row's guid on _generatedFile.
            HdxDataBus2 db = new HdxDataBus2();
            db.ServiceName = "esq.AttachmentTable";
            db.CallbackMethod = new HdxDataBus2.ResponseHandler(processGetAttachmentResp);


            // link_guid is written unquoted, while link_table and file_name are quoted in the
            // where clause.
            db.SendQuery(db.ServiceName, "R", "where=esq.attachment.link_guid=" + _generatedFile.AssociatedMatterGuid 
                +" and esq.attachment.link_table='" + _generatedFile.AssociatedLinkTable
                +"' and esq.attachment.file_name='"+_generatedFile.HdxFilename + "'", "",
                db.CallbackMethod, false, 5);


        }

        /// <summary>
        /// Callback method for getting the generated attachment's guid
        /// </summary>
        private void processGetAttachmentResp(object databus)
        {

            // On error only a message is shown, and AttachmentGUID stays as it was.
            if (((HdxDataBus2)databus).ErrorMsg != null)
            {
                MessageBox.Show(((HdxDataBus2)databus).ErrorMsg);
                return;
            }

            System.Collections.Hashtable[] resultSet = ((HdxDataBus2)databus).HdxRecordSet;

            // Only the first matching row is used; when nothing matches, AttachmentGUID is left
            // unset.
            for (int i = 0; i < resultSet.Length; i++)
            {
                _generatedFile.AttachmentGUID = (String)resultSet[i]["esq.attachment.guid"];
                break;
            }
        }

        /// <summary>
        /// Opens the just saved document into MS Word
        /// </summary>
        /// <param name="file"></param>
        private void OpenGeneratedFile(HdxFile file)
        {
            // Downloads the file from the server repository into a local folder, opens it in the
            // running Word instance and adds it to ThisAddIn's active file list. A null file does
            // nothing.
            string downloadPath = null;
            string localPath = null;
            if (file != null)
            {
                WebClient myWebClient = new WebClient();
                // The password is read from the irisPassword app setting and passed through
                // Utils.Unprotect before it becomes the WebClient's network credential.
                string pwd = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);
                myWebClient.Credentials = new NetworkCredential("iris", pwd);
                // The repository file URL is the server URL with "/SRB" replaced by
                // "/esb/ext/repository/files/". The file name is appended at download time.
                string hdx_url = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/repository/files/");
                
                //check if file name extension exists or not. If not, assume .odt

                if (file.HdxFilename.IndexOf("~.") < 0)
                {
                    // Runs only for names without the exact sequence "~.". When the name has at
                    // least one '~', "~.odt" is appended, so "123~Letter" becomes
                    // "123~Letter~.odt". The new name is used both for the download URL and for
                    // the local file.
                    var myFilenamePartList = file.HdxFilename.Split('~');
                    if (myFilenamePartList.Count() > 1)
                    {
                        string partFilename = myFilenamePartList[1];
                        int pos = partFilename.LastIndexOf(".");
                        string extension = pos >= 0 ? partFilename.Substring(pos) : "";
                        file.HdxFilename = file.HdxFilename+"~.odt";
                    }
                }

              
                try
                {
                 
                    // Saves to the user's Downloads folder, falls back to the profile folder if
                    // that is missing, and falls back to "C:\" if the profile folder is missing
                    // too.
                    downloadPath = System.Environment.ExpandEnvironmentVariables("%userprofile%\\downloads\\");   
                    if (!Directory.Exists(downloadPath))
                    {
                        downloadPath = System.Environment.ExpandEnvironmentVariables("%userprofile%");
                    }
                    if (!Directory.Exists(downloadPath))
                    {
                        downloadPath = "C:\\";
                    }
                    // GetDownloadFilePath throws for a name that resolves outside downloadPath.
                    // The catch below reports that like any other download failure.
                    localPath = GetDownloadFilePath(downloadPath, file.HdxFilename);
                    // DownloadFile overwrites any local file that already has this name.
                    myWebClient.DownloadFile(hdx_url + file.HdxFilename, localPath);

                    // StartTime is set only after a successful download.
                    file.StartTime = System.DateTime.Now;

                }
                catch (Exception ex)
                {
                    // The message shows the combined folder and name, and the stack trace; the
                    // inner exception, if any, gets a second message box.
                    MessageBox.Show("Error downloading file: " + file.Filename + "\n\nDownload location:  " + System.IO.Path.Combine(downloadPath, file.HdxFilename) + "\n\nCheck download location permissions or your template probably has an error and it failed to generate, please check permissions and your template and try again.\n\n" + ex.Message + "\n" + ex.StackTrace);
                    if (ex.InnerException != null) MessageBox.Show("Inner Exception:" + ex.InnerException.Message + "\n" + ex.InnerException.StackTrace);
                    localPath = null;
                }
                // localPath is null when the download failed, so Word is not asked to open
                // anything and the file does not join the active list.
                if (localPath == null) return;
                object filename = localPath;
                // Word's Documents.Open takes every argument by ref. Missing.Value leaves each
                // optional one at Word's default.
                object nullobject = System.Reflection.Missing.Value;

                Globals.ThisAddIn.Application.Documents.Open(
                    ref filename,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject,
                    ref nullobject);
                //add this to active hdx file list
                ThisAddIn.AddActiveHdxFile(file);


            }

        }


        /// <summary>
        /// Resolves fileName inside folder and throws InvalidOperationException if the result
        /// leaves it. For example, folder "C:\Users\me\downloads" with "a~B.docx" gives
        /// "C:\Users\me\downloads\a~B.docx", while "..\B.docx" resolves to "C:\Users\me\B.docx" and
        /// throws.
        /// </summary>
        private static string GetDownloadFilePath(string folder, string fileName)
        {
            string baseFolder = Path.GetFullPath(folder);
            // The trailing separator matters: without it, a path under "C:\Users\me\downloadsX\"
            // would also start with the base "C:\Users\me\downloads".
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString())) baseFolder += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Invalid file name: " + fileName);
            return fullPath;
        }

        /// <summary>
        /// Copies ThisAddIn.MatterList (label to guid) into _matterList and puts each label in the
        /// box. The source is itself a Hashtable, so its keys are distinct and Add does not meet a
        /// duplicate.
        /// </summary>
        private void PopulateMatterList()
        {
            _matterList.Clear();
            cbMatterList.Items.Clear();
            foreach (string key in ThisAddIn.MatterList.Keys)
            {
                _matterList.Add(key, ThisAddIn.MatterList[key]);

                cbMatterList.Items.Add(key);

            }
            // Opening the drop-down shows the freshly loaded or searched matters at once.
            // Autocomplete then suggests from these items.
            cbMatterList.DroppedDown = true;
            cbMatterList.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbMatterList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// When the picked label is a known matter, this records its guid and label, then refreshes
        /// the party types, contacts, forms and contracts in that order. Each fetch's callback
        /// fills the list that is counted right after it. An unknown label disables Generate and
        /// the info button.
        /// </summary>
        private void cbMatterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_matterList.Count > 0)
            {
                //check to see if it exists in the hashtable
                if (_matterList.ContainsKey(cbMatterList.SelectedItem))
                {
                    _selectedMatterGuid = (String)_matterList[cbMatterList.SelectedItem];
                    _selectedMatterLabel = (String)cbMatterList.SelectedItem;

                    // With no related party types, the party-type controls are hidden.
                    if (ThisAddIn.RelatedPartyTypeList.Count > 0)
                    {
                        PopulateRelatedPartyTypeList();
                    }
                    else
                    {
                        lblContactType.Visible = false;
                        cmbPartyTypes.Visible = false;
                    }

                    // GetContactList clears _contactList and _selectedContactGuid first, so a
                    // failed connection check leaves the count at zero and the contact controls
                    // hidden.
                    GetContactList();
                    if (_contactList.Count > 0)
                    {
                        PopulateContactList();
                    }
                    else
                    {
                        lblContact.Visible = false;
                        cmbContactList.Visible = false;
                    }
                    GetFormList();
                    if (_formList.Count > 0)
                    {
                        PopulateFormList();
                    }
                    else
                    {
                        lblForm.Visible = false;
                        cmbFormList.Visible = false;
                    }

                    GetContractList();
                    if (_contractList.Count > 0)
                    {
                        PopulateContractList();
                    }
                    else
                    {
                        lblContract.Visible = false;
                        cmbContractList.Visible = false;
                    }
                    // The optional-selection note is hidden when no forms or contracts exist and
                    // there is at most one contact. This matches PopulateContactList, which shows
                    // the contact controls only for two or more contacts.
                    if (_contractList.Count == 0 && _formList.Count == 0 && _contactList.Count <= 1) lblOption.Visible = false;
                    // Generate is enabled as soon as a matter is known, since the forms, contracts
                    // and contacts are all optional.
                    btnGenerate.Enabled = true;
                    btnMatterInfo.Enabled = true;
                }
                else
                {
                    btnGenerate.Enabled = false;
                    btnMatterInfo.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Populate the combobox with the list of forms associated with the selected matter
        /// </summary>
        private void PopulateFormList()
        {
            // Shows each form name with its guid as Value and makes the form controls and the
            // optional note visible. Clearing Text leaves no form shown as chosen.
            cmbFormList.Items.Clear();
            foreach (string key in _formList.Keys)
            {
                NameValuePair pair = new NameValuePair();
                pair.Name = (String)_formList[key];
                pair.Value = key;
                cmbFormList.Items.Add(pair);

            }
            cmbFormList.DisplayMember = "Name";
            cmbFormList.ValueMember = "Value";
            cmbFormList.Sorted = true;
            cmbFormList.Text = "";
            lblForm.Visible = true;
            cmbFormList.Visible = true;

            lblOption.Visible = true;

        }
        /// <summary>
        /// Populate the combobox with the list of contracts  associated with the selected matter
        /// </summary>
        private void PopulateContractList()
        {
            cmbContractList.Items.Clear();
            foreach (string key in _contractList.Keys)
            {
                NameValuePair pair = new NameValuePair();
                pair.Name = (String)_contractList[key];
                // Contracts with an empty contract number are listed as "Agreement No - N/A".
                if (pair.Name == "") pair.Name = "Agreement No - N/A";
                pair.Value = key;
                cmbContractList.Items.Add(pair);

            }
            cmbContractList.DisplayMember = "Name";
            cmbContractList.ValueMember = "Value";
            cmbContractList.Sorted = true;
            cmbContractList.Text = "";
            lblContract.Visible = true;
            cmbContractList.Visible = true;
            lblOption.Visible = true;

        }

        /// <summary>
        /// Fills cmbPartyTypes from ThisAddIn.RelatedPartyTypeList, with the type name shown and
        /// its guid as Value. It leaves the box's visibility to PopulateContactList.
        /// </summary>
        private void PopulateRelatedPartyTypeList()
        {
            cmbPartyTypes.Items.Clear();
            if (ThisAddIn.RelatedPartyTypeList != null)
            {
                foreach (string key in ThisAddIn.RelatedPartyTypeList.Keys)
                {
                    NameValuePair pair = new NameValuePair();
                    pair.Name = (String)ThisAddIn.RelatedPartyTypeList[key];
                    pair.Value = key;
                    cmbPartyTypes.Items.Add(pair);

                }
                cmbPartyTypes.DisplayMember = "Name";
                cmbPartyTypes.ValueMember = "Value";
                cmbPartyTypes.Sorted = true;
                cmbPartyTypes.Text = "";
                // Clears the party-type pick so a type chosen for an earlier matter is not sent
                // with the new one.
                _selectedContactTypeGuid = null;
            }

        }


        /// <summary>
        /// Populate the combobox with the list of contacts associated with the selected matter
        /// </summary>
        private void PopulateContactList()
        {
            cmbContactList.Items.Clear();
            foreach (string key in _contactList.Keys)
            {
                NameValuePair pair = new NameValuePair();
                pair.Name = (String)_contactList[key];
                pair.Value = key;
                cmbContactList.Items.Add(pair);

            }
            cmbContactList.DisplayMember = "Name";
            cmbContactList.ValueMember = "Value";
            cmbContactList.Sorted = true;
            cmbContactList.Text = "";
            // With a single contact there is nothing to choose between, so the party-type and
            // contact controls stay as they were and are not shown.
            if (_contactList.Count > 1)
            {
                lblContactType.Visible = true;
                cmbPartyTypes.Visible = true;
                lblContact.Visible = true;
                cmbContactList.Visible = true;
                lblOption.Visible = true;
            }

        }


        /// <summary>
        /// Return or Tab either selects the typed matter or starts a keyword search. Tab reaches
        /// here only because cbMatterList_PreviewKeyDown marks it as an input key.
        /// </summary>
        private void cbMatterList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                // The text is trimmed before matching, so " Smith v Jones " matches the label
                // "Smith v Jones".
                _inputText = cbMatterList.Text.Trim();
                if (_matterList.Count > 0)
                {
                    //check to see if it exists in the hashtable
                    if (_matterList.ContainsKey(_inputText))
                    {
                        // The typed matter is selected as a pick would be, which also reloads its
                        // party types and contacts.
                        cbMatterList.SelectedItem = _inputText;
                        _selectedMatterLabel = _inputText;
                        _selectedMatterGuid = (String)_matterList[_inputText];
                        GetFormList();
                        if (_formList.Count > 0)
                        {
                            PopulateFormList();

                        }
                        else
                        {
                            lblForm.Visible = false;
                            cmbFormList.Visible = false;
                        }

                        GetContractList();
                        if (_contractList.Count > 0)
                        {
                            PopulateContractList();

                        }
                        else
                        {
                            lblContract.Visible = false;
                            cmbContractList.Visible = false;
                        }
                        btnGenerate.Enabled = true;
                        btnMatterInfo.Enabled = true;

                    }
                    else
                    {
                        // Text that is not an exact label is used as a keyword for
                        // Utils.GetMatterList, and the box is rebuilt from the resulting shared
                        // list. The info button stays off until a listed matter is chosen.
                        Utils.GetMatterList(_inputText);
                        PopulateMatterList();
                        btnMatterInfo.Enabled = false;
                    }
                }
                else
                {
                    Utils.GetMatterList(_inputText);
                    PopulateMatterList();
                    btnMatterInfo.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Maps the chosen type name back to its DocumentTypeList key, comparing
        /// case-insensitively, and shows only that type's templates. The placeholder, or any name
        /// without a key, shows all templates.
        /// </summary>
        private void cbDocTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any text highlighted in the template box before the list is rebuilt.
            cbTemplateList.SelectedText = "";
            string documentTypeName = (String)cbDocTypeList.SelectedItem;
            //get the listHashtable key for this value
            foreach (string key in HdxAddInConfig.DocumentTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentTypeList[key], documentTypeName, true) == 0)
                {
                    //found it
                    HdxAddInConfig.DocumentSubTypeList = null;
                    cbTemplateList.Items.Clear();
                    PopulateTemplateList(key);
                    return;
                }
            }
            // Reached for the placeholder or for any name that has no matching key.
            PopulateTemplateList();
        }


        /// <summary>
        /// Without this, Tab would move focus before KeyUp fires, and cbMatterList_KeyUp would not
        /// see it.
        /// </summary>
        private void cbMatterList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Shows the chosen matter's details in a modal MatterDetail dialog owned by this form and
        /// disposes it on close. With no matter chosen, a prompt is shown instead.
        /// </summary>
        private void btnMatterInfo_Click(object sender, EventArgs e)
        {
            if (_selectedMatterGuid != null && _selectedMatterGuid.Length > 0)
            {
                MatterDetail md = new MatterDetail(_selectedMatterGuid, _selectedMatterLabel);
                md.ShowDialog(this);
                md.Dispose();
            }
            else
            {
                MessageBox.Show("Please search and select a matter first.");
            }
        }

        /// <summary>
        /// Get Contact List
        /// </summary>
        private void GetContactList()
        {
            // Clears the contact list and the contact pick before the connection check, so both
            // are empty even if no query is sent.
            _contactList.Clear();
            _selectedContactGuid = null;
            HdxDataBus2 dataBus2 = new HdxDataBus2();
            dataBus2.ServiceName = "esq.SQL";

            dataBus2.CallbackMethod = new HdxDataBus2.ResponseHandler(processContactList);
            // When the add-in is not set up, CheckSetup gets one retry; if it still fails, a
            // message is shown and no query runs.
            if (!ThisAddIn.bSetup)
            {
                ThisAddIn.CheckSetup();
                if (!ThisAddIn.bSetup)
                {
                    MessageBox.Show("Cannot connect to MilaNix server successfully. \n Make sure you have Internet connection and try again in 30 seconds.", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            // Joins contacts, their matter links and record types, keeping links whose link_table
            // is 'mat' and whose link_guid is the selected matter. contacttype carries the party
            // type name used in the label.
            dataBus2.SendQuery(dataBus2.ServiceName, "R",
               "sql=select esq.contact.guid as contact_guid, esq.contact.first_name as first_name, esq.contact.last_name as last_name, esq.contact.middle_name as middle_name, esq.contact.invoice_name as invoice_name, esq.record_type.name as contacttype " +
               "from esq.contact, esq.contact_list,esq.record_type  where esq.contact_list.contact_guid=esq.contact.guid and esq.record_type.guid= esq.contact_list.record_type_guid and esq.contact_list.link_table='mat' and esq.contact_list.link_guid=" + _selectedMatterGuid, "",
                dataBus2.CallbackMethod, false, 200);
        }


        /// <summary>
        /// Callback method for getting the list of contacts of the selected matter, and store it in "_contactList".
        /// </summary>
        /// <param name="databus"></param>
        private void processContactList(object databus)
        {
            // On error, bSetup is set to false, so the next fetch runs CheckSetup again before
            // querying. The list stays as cleared by GetContactList.
            if (((HdxDataBus2)databus).ErrorMsg != null)
            {
                ThisAddIn.bSetup = false;
                return;
            }

            Hashtable[] resultSet = ((HdxDataBus2)databus).HdxRecordSet;
            _contactList.Clear();
            _selectedContactGuid = null;

            for (int i = 0; i < resultSet.Length; i++)
            {
                string contact_key = null;
                string list_key = null;
                if (resultSet[i]["contact_guid"] != null)
                {
                    contact_key = (String)resultSet[i]["contact_guid"];
                    string firstName = (String)resultSet[i]["first_name"];
                    string lastName = (String)resultSet[i]["last_name"];
                    string invoiceName = (String)resultSet[i]["invoice_name"];
                    string contacttype = (String)resultSet[i]["contacttype"];
                    // The label is "first last (type)", with "|invoice name" appended when one is
                    // present. For first "A", last "B", type "T" and invoice "I", it reads "A B
                    // (T)|I".
                    list_key = firstName + " " + lastName + " (" + contacttype + ")";
                    if (invoiceName.Length > 0) list_key = list_key + "|" + invoiceName;
                    // A contact linked to the matter under two party types is returned twice; it
                    // is listed once, under the last of them.
                    _contactList[contact_key] = list_key;
                }
            }

        }

        /// <summary>
        /// Get form List
        /// </summary>
        private void GetFormList()
        {
            // Same pattern as GetContactList: clear the list and the pick, check the connection,
            // then query esq.FormTable through processFormList.
            _formList.Clear();
            _selectedFormGuid = null;
            HdxDataBus2 dataBus2 = new HdxDataBus2();
            dataBus2.ServiceName = "esq.FormTable";

            dataBus2.CallbackMethod = new HdxDataBus2.ResponseHandler(processFormList);
            if (!ThisAddIn.bSetup)
            {
                ThisAddIn.CheckSetup();
                if (!ThisAddIn.bSetup)
                {
                    MessageBox.Show("Cannot connect to MilaNix server successfully. \n Make sure you have Internet connection and try again in 30 seconds.", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Only forms linked to the selected matter (link_table 'mat') are requested.
            dataBus2.SendQuery(dataBus2.ServiceName, "R", "where=esq.form.link_table='mat' and esq.form.link_guid=" + _selectedMatterGuid, "",
                dataBus2.CallbackMethod, false, 200);
        }


        /// <summary>
        /// Callback method for getting the list of forms, and store it in "_formList".
        /// </summary>
        /// <param name="databus"></param>
        private void processFormList(object databus)
        {
            // On error, bSetup is cleared and the form list stays empty. Otherwise each row with a
            // form guid is stored as guid to form name.
            if (((HdxDataBus2)databus).ErrorMsg != null)
            {
                ThisAddIn.bSetup = false;
                return;
            }

            Hashtable[] resultSet = ((HdxDataBus2)databus).HdxRecordSet;
            _formList.Clear();
            _selectedFormGuid = null;

            for (int i = 0; i < resultSet.Length; i++)
            {
                string key = null;
                string list_key = null;
                if (resultSet[i]["esq.form.guid"] != null)
                {
                    key = (String)resultSet[i]["esq.form.guid"];
                    list_key = (String)resultSet[i]["esq.form.name"];
                    // Hashtable.Add throws ArgumentException if the same form guid comes back
                    // twice, unlike the indexer assignment used for contacts.
                    _formList.Add(key, list_key);
                }
            }
        }

        private void cmbFormList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value is the form guid. btnGenerate_Click refuses to go on if a contract is also
            // chosen.
            _selectedFormGuid = ((NameValuePair)cmbFormList.SelectedItem).Value;
        }

        /// <summary>
        /// Get Contract List
        /// </summary>
        private void GetContractList()
        {
            // Clears the contract list and pick, checks the connection, then queries
            // esq.ContractTable through processContractList.
            _contractList.Clear();
            _selectedContractGuid = null;
            HdxDataBus2 dataBus2 = new HdxDataBus2();
            dataBus2.ServiceName = "esq.ContractTable";

            dataBus2.CallbackMethod = new HdxDataBus2.ResponseHandler(processContractList);
            if (!ThisAddIn.bSetup)
            {
                ThisAddIn.CheckSetup();
                if (!ThisAddIn.bSetup)
                {
                    MessageBox.Show("Cannot connect to MilaNix server successfully. \n Make sure you have Internet connection and try again in 30 seconds.", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }


            // Contracts are matched on their matter_guid column rather than on a link table and
            // link guid.
            dataBus2.SendQuery(dataBus2.ServiceName, "R", "where=esq.contract.matter_guid=" + _selectedMatterGuid, "",
                dataBus2.CallbackMethod, false, 200);
        }


        /// <summary>
        /// Callback method for getting the list of Contract, and store it in "_contractList";
        /// </summary>
        /// <param name="databus"></param>
        private void processContractList(object databus)
        {

            // On error, bSetup is cleared and the contract list stays empty. Otherwise each row
            // with a contract guid is stored as guid to contract number.
            if (((HdxDataBus2)databus).ErrorMsg != null)
            {
                ThisAddIn.bSetup = false;
                return;
            }

            Hashtable[] resultSet = ((HdxDataBus2)databus).HdxRecordSet;

            _contractList.Clear();
            _selectedContractGuid = null;

            for (int i = 0; i < resultSet.Length; i++)
            {
                string key = null;
                string list_key = null;
                if (resultSet[i]["esq.contract.guid"] != null)
                {
                    key = (String)resultSet[i]["esq.contract.guid"];
                    // An empty contract number is kept here; PopulateContractList replaces it with
                    // "Agreement No - N/A" for display.
                    list_key = (String)resultSet[i]["esq.contract.contract_number"];
                    _contractList.Add(key, list_key);
                }
            }
        }
        private void cmbContractList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the contract guid that GenerateDocument sends as link_guid with
            // link_table=crt.
            _selectedContractGuid = ((NameValuePair)cmbContractList.SelectedItem).Value;
        }

        private void cmbContactList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the contact guid that matter merges send as limit_to_contact_guid.
            _selectedContactGuid = ((NameValuePair)cmbContactList.SelectedItem).Value;
        }

        private void cmbPartyTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the party type guid that matter merges send as limit_to_record_type_guid.
            _selectedContactTypeGuid = ((NameValuePair)cmbPartyTypes.SelectedItem).Value;
        }

    }
}
