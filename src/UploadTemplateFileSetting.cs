/*
 * Lets the user pick a document type for the active document and stores it as a template.
 * btnSave_Click PUTs the file's bytes under its plain name, reloads the template list to find a
 * row with exactly that name, and then updates that row or inserts a new one. _lastErrorMsg is set
 * by the response handler and read right after SendQuery, so the handler must have run by then.
 * HDXFile must be set before the form loads, and it receives the picked type only after a
 * successful save.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace QuateVo
{
    /// <summary>
    /// Saves the active document as a template: the file goes to the server's doc_templates under
    /// the template's name, and the template's row is updated, or inserted when no template has
    /// that name yet.
    /// </summary>
    public partial class UploadTemplateFileSetting : Form
    {
        private bool _isNewFile;
        /// <summary>
        /// Must be set before Load, which reads Filename at once; save reads its FullPath and
        /// DocTypeGUID.
        /// </summary>
        private HdxFile _hdxFile;

        private String _lastErrorMsg;

        public bool IsNewFile
        {
            get { return _isNewFile; }
            set { _isNewFile = value; }
        }

        public HdxFile HDXFile
        {
            get { return _hdxFile; }
            set { _hdxFile = value; }
        }

        public UploadTemplateFileSetting()
        {
            InitializeComponent();
        }

        private void UploadTemplateFileSetting_Load(object sender, EventArgs e)
        {
            try
            {
                txtTemplateName.Text = _hdxFile.Filename;

                if (HdxAddInConfig.DocumentTypeList == null || HdxAddInConfig.DocumentTypeList.Count == 0)
                {
                    lblType.Visible = false;
                    cbDocTypeList.Visible = false;
                }
                else
                {
                    lblType.Visible = true;
                    cbDocTypeList.Visible = true;
                    PopulateDocumentTypeList();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Upload template file setting:", exp);
            }
        }

        /// <summary>
        /// Lists the document type names and preselects the template's current type.
        /// </summary>
        private void PopulateDocumentTypeList()
        {
            cbDocTypeList.Items.Clear();
            cbDocTypeList.Items.Add("--- select type ---");

            foreach (String name in HdxAddInConfig.DocumentTypeNameList)
            {
                cbDocTypeList.Items.Add(name);
            }
            cbDocTypeList.SelectedIndex = 0;

            // The current type is preselected only when its guid is in the list and its name is
            // found. IndexOf gives -1 for a missing name, and index 0 is the placeholder, so both
            // leave the placeholder selected.
            if (!String.IsNullOrEmpty(_hdxFile.DocTypeGUID) && HdxAddInConfig.DocumentTypeList.ContainsKey(_hdxFile.DocTypeGUID))
            {
                int index = cbDocTypeList.Items.IndexOf((String)HdxAddInConfig.DocumentTypeList[_hdxFile.DocTypeGUID]);
                if (index > 0)
                {
                    cbDocTypeList.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// The guid of the picked type name; "" for the placeholder or no type list.
        /// </summary>
        private String GetSelectedDocType()
        {
            String item = (String)cbDocTypeList.SelectedItem;

            if (item == null || HdxAddInConfig.DocumentTypeList == null)
            {
                return "";
            }

            foreach (String key in HdxAddInConfig.DocumentTypeList.Keys)
            {
                // Names are matched case-insensitively, and the first matching key wins.
                if (String.Compare((String)HdxAddInConfig.DocumentTypeList[key], item, true) == 0)
                {
                    return key;
                }
            }
            return "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                String docType = GetSelectedDocType();

                WebClient webClient = new WebClient();
                webClient.Credentials = new NetworkCredential("iris", Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]));
                // The template name is used in the URL as it stands, without the character
                // cleaning that repository names receive.
                String uploadURL = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/doc_templates/") + _hdxFile.Filename;
                // The upload happens first; if it throws, the catch reports it and no row is
                // touched.
                webClient.UploadData(uploadURL, "PUT", File.ReadAllBytes(_hdxFile.FullPath));

                // A template of the same name gets its row updated; otherwise a row is added.
                Utils.GetTemplateList();
                // The match is an exact, case-sensitive comparison of names. If the reload returns
                // an error, the handler keeps the previous TemplateList.
                String templateGuid = null;
                if (ThisAddIn.TemplateList != null)
                {
                    foreach (String guid in ThisAddIn.TemplateList.Keys)
                    {
                        if ((String)ThisAddIn.TemplateList[guid] == _hdxFile.Filename)
                        {
                            templateGuid = guid;
                            break;
                        }
                    }
                }

                HdxDataBus2 db = new HdxDataBus2();
                db.ServiceName = "esq.DocTemplateTable";
                // With no type picked, record_type_guid is left out of the request.
                if (docType.Length > 0)
                {
                    db.Parameters["record_type_guid"] = docType;
                }
                db.Parameters["staff_guid"] = HdxAddInConfig.StaffGUID;
                db.Parameters["dtg"] = Utils.GetMilSecondsFromLocalDateTime(DateTime.Now);
                db.CallbackMethod = new HdxDataBus2.ResponseHandler(processSaveTemplateResp);

                if (templateGuid != null)
                {
                    // The existing row is updated by its guid; its name is not sent.
                    db.SendQuery(db.ServiceName, "U", "guid=" + templateGuid, "", db.CallbackMethod, false, 1);
                }
                else
                {
                    db.Parameters["name"] = _hdxFile.Filename;
                    db.SendQuery(db.ServiceName, "I", "", "", db.CallbackMethod, false, 1);
                }

                if (_lastErrorMsg != null)
                {
                    MessageBox.Show(_lastErrorMsg);
                    return;
                }

                // With no type picked, the file keeps its previous DocTypeGUID.
                if (docType.Length > 0)
                {
                    _hdxFile.DocTypeGUID = docType;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error saving template: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Upload template file setting:", exp);
            }
        }

        private void processSaveTemplateResp(HdxDataBus2 databus)
        {
            _lastErrorMsg = databus.ErrorMsg;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
