/*
 * Gathers where and how the active document is stored, then sends it to the server. The Load
 * handler shapes the form by IsNewFile: a searchable matter box plus optional type and subtype
 * lists for a new file, or read-only fields taken from HDXFile for a revision. The combo-box
 * handlers turn the picked names into guids held in _selectedDocType and _selectedDocSubType.
 * btnSave_Click saves the document, PUTs its bytes, inserts the attachment row, copies a new
 * file's choices back into HDXFile and logs the editing time. HDXFile and IsNewFile must be set
 * before the form loads, because Load reads both.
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
    /// Saves the active document to the server: as a new revision of the file it was opened from
    /// (IsNewFile false), or as a new file of a matter the user picks (IsNewFile true). The file
    /// goes to the repository, its attachment row is inserted, and the editing time since the file
    /// was opened or last saved is recorded as an event of the matter.
    /// </summary>
    public partial class UploadFileSetting : Form
    {
        private bool _isNewFile;
        /// <summary>
        /// Must be set before Load runs, which reads its Filename at once. Save reads its revision
        /// fields, writes a new file's matter, description and types back into it, and moves its
        /// StartTime and EndTime.
        /// </summary>
        private HdxFile _hdxFile;

        /// <summary>
        /// Guids of the picked type and subtype, or "" when none is picked. Only the combo-box
        /// handlers set them, and only the new-file save reads them; "" leaves the matching
        /// parameter out of the insert.
        /// </summary>
        private String _selectedDocType = "";
        private String _selectedDocSubType = "";

        /// <summary>
        /// Set by processInsertAttachmentResp to the bus error; null means the insert went through.
        /// </summary>
        private String _lastErrorMsg;
        /// <summary>
        /// Guid of the inserted attachment row, read from the first returned record; null after an
        /// error or an empty record set.
        /// </summary>
        private String _newAttachmentGuid;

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

        public UploadFileSetting()
        {
            InitializeComponent();
        }

        private void UploadFileSetting_Load(object sender, EventArgs e)
        {
            try
            {
                txtFilename.Text = _hdxFile.Filename;

                if (_isNewFile)
                {
                    this.Text = "Save New Document to MilaNix Server";
                    lblTitle.Text = "Type keyword and hit \"Enter\" key to search for matter";
                    cbMatterList.Enabled = true;
                    txtDescription.ReadOnly = false;

                    // The matter list is shared on ThisAddIn. It is fetched with null, which means
                    // every matter, only when it is missing or empty, so a list left by an earlier
                    // search is shown as it stands.
                    if (ThisAddIn.MatterList == null || ThisAddIn.MatterList.Count == 0)
                    {
                        Utils.GetMatterList(null);
                    }
                    PopulateMatterList();

                    // The subtype controls stay hidden until a type is picked;
                    // cbDocTypeList_SelectedIndexChanged shows them when that type has subtypes.
                    lblSubtype.Visible = false;
                    cbDocSubTypeList.Visible = false;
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
                else
                {
                    // A revision keeps the matter, description and types of the original file.
                    this.Text = "Save Revision to MilaNix Server";
                    lblTitle.Text = "Matter";
                    cbMatterList.Items.Clear();
                    // A revision may carry no matter name, in which case the box shows "".
                    cbMatterList.Text = _hdxFile.AssociatedMatterName ?? "";
                    cbMatterList.Enabled = false;
                    txtDescription.Text = UnescapeDescription(_hdxFile.FileDescription);
                    txtDescription.ReadOnly = true;

                    lblType.Visible = false;
                    cbDocTypeList.Visible = false;
                    lblSubtype.Visible = false;
                    cbDocSubTypeList.Visible = false;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Upload file setting:", exp);
            }
        }

        /// <summary>
        /// HdxFile.FileDescription returns the text with each single quote doubled; this turns
        /// them back.
        /// </summary>
        private static string UnescapeDescription(string description)
        {
            if (description == null)
            {
                return "";
            }
            // Example: a stored "Smith''s draft" is shown as "Smith's draft".
            return description.Replace("''", "'");
        }

        private void PopulateMatterList()
        {
            cbMatterList.Items.Clear();

            if (ThisAddIn.MatterList == null)
            {
                return;
            }

            // The labels are the table's keys, in the form "name (number)", sorted so they appear
            // in alphabetical order.
            ArrayList labels = new ArrayList(ThisAddIn.MatterList.Keys);
            labels.Sort();
            foreach (String label in labels)
            {
                cbMatterList.Items.Add(label);
            }

            // The list drops open only while the box has focus, as it does after an Enter search
            // typed into it.
            if (cbMatterList.Items.Count > 0 && cbMatterList.Focused)
            {
                cbMatterList.DroppedDown = true;
            }
        }

        private void PopulateDocumentTypeList()
        {
            cbDocTypeList.Items.Clear();
            cbDocTypeList.Items.Add("--- select type ---");

            foreach (String name in HdxAddInConfig.DocumentTypeNameList)
            {
                cbDocTypeList.Items.Add(name);
            }
            // Index 0 is the placeholder, so no type counts as picked until the user chooses one.
            cbDocTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// Called only after a document type is picked; lists that type's subtypes.
        /// </summary>
        private void PopulateDocumentSubTypeList()
        {
            lblSubtype.Visible = true;
            cbDocSubTypeList.Visible = true;

            cbDocSubTypeList.Items.Clear();
            cbDocSubTypeList.Items.Add("--- select subtype ---");

            foreach (String name in HdxAddInConfig.DocumentSubTypeNameList)
            {
                cbDocSubTypeList.Items.Add(name);
            }
            cbDocSubTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// Enter runs a server search with the typed text, unless the text already is one of the
        /// listed matters.
        /// </summary>
        private void cbMatterList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The trimmed text must match a label exactly, because the Hashtable compares keys
                // case-sensitively.
                String inputText = cbMatterList.Text.Trim();

                if (ThisAddIn.MatterList != null && ThisAddIn.MatterList.ContainsKey(inputText))
                {
                    cbMatterList.SelectedItem = inputText;
                }
                else
                {
                    // The search replaces ThisAddIn.MatterList with only the matches, and the box
                    // is then refilled from that list.
                    Utils.GetMatterList(inputText);
                    PopulateMatterList();
                }
            }
        }

        /// <summary>
        /// Maps the picked type name back to its guid and loads that type's subtypes. The
        /// placeholder entry matches nothing and clears the type.
        /// </summary>
        private void cbDocTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String item = (String)cbDocTypeList.SelectedItem;
            // Both guids are reset first, so changing the type never leaves the previous type's
            // subtype picked.
            _selectedDocType = "";
            _selectedDocSubType = "";
            lblSubtype.Visible = false;
            cbDocSubTypeList.Visible = false;
            cbDocSubTypeList.Items.Clear();

            if (HdxAddInConfig.DocumentTypeList == null)
            {
                return;
            }

            foreach (String key in HdxAddInConfig.DocumentTypeList.Keys)
            {
                // Names are compared case-insensitively, and the first matching key wins when two
                // types share a name.
                if (String.Compare((String)HdxAddInConfig.DocumentTypeList[key], item, true) == 0)
                {
                    _selectedDocType = key;

                    // The subtype list is cleared before the fetch, so the previous type's
                    // subtypes are never shown when the fetch fills nothing; the Count check then
                    // keeps the controls hidden.
                    HdxAddInConfig.DocumentSubTypeList = null;
                    HdxAddInConfig.GetSystemDocumentSubType(key);

                    if (HdxAddInConfig.DocumentSubTypeList != null && HdxAddInConfig.DocumentSubTypeList.Count > 0)
                    {
                        PopulateDocumentSubTypeList();
                    }
                    break;
                }
            }
        }

        private void cbDocSubTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String item = (String)cbDocSubTypeList.SelectedItem;
            _selectedDocSubType = "";

            if (HdxAddInConfig.DocumentSubTypeList == null)
            {
                return;
            }

            // Picking the placeholder matches no name and leaves _selectedDocSubType as "".
            foreach (String key in HdxAddInConfig.DocumentSubTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentSubTypeList[key], item, true) == 0)
                {
                    _selectedDocSubType = key;
                    break;
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                String linkTable;
                String linkGuid;
                String matterLabel = null;
                String description;
                String docType;
                String docSubType;
                String isPrivate;
                String revisionGuid = null;
                String revisionName = null;

                if (_isNewFile)
                {
                    // A picked item is preferred; otherwise the typed text is used, and it must
                    // still be a key of the matter list.
                    matterLabel = (cbMatterList.SelectedItem != null) ? (String)cbMatterList.SelectedItem : cbMatterList.Text.Trim();
                    if (ThisAddIn.MatterList == null || !ThisAddIn.MatterList.ContainsKey(matterLabel))
                    {
                        MessageBox.Show("Please search and select a matter.");
                        return;
                    }
                    description = txtDescription.Text.Trim();
                    // A description is required only for a new file; a revision reuses the stored
                    // one.
                    if (description.Length == 0)
                    {
                        MessageBox.Show("Please enter a description.");
                        return;
                    }
                    // New files are always linked to the matter table, which is also the only link
                    // that RecordEditingTime logs time for.
                    linkTable = "mat";
                    linkGuid = (String)ThisAddIn.MatterList[matterLabel];
                    docType = _selectedDocType;
                    docSubType = _selectedDocSubType;
                    isPrivate = "N";
                }
                else
                {
                    linkTable = _hdxFile.AssociatedLinkTable;
                    linkGuid = _hdxFile.AssociatedMatterGuid;
                    description = UnescapeDescription(_hdxFile.FileDescription);
                    docType = _hdxFile.DocTypeGUID;
                    docSubType = _hdxFile.DocSubtypeGUID;
                    // A null or empty private flag is sent as "N".
                    isPrivate = String.IsNullOrEmpty(_hdxFile.IsPrivate) ? "N" : _hdxFile.IsPrivate;

                    // Every revision points at the original file, also when the file opened was
                    // itself a revision.
                    if (!String.IsNullOrEmpty(_hdxFile.RevisionAttachmentGuid) && _hdxFile.RevisionAttachmentGuid != "0")
                    {
                        // "0" counts as no original. Example: a revision opened with
                        // RevisionAttachmentGuid "G1" gets its new row pointed at G1, while a file
                        // opened with "0" gets its own AttachmentGUID.
                        revisionGuid = _hdxFile.RevisionAttachmentGuid;
                    }
                    else
                    {
                        revisionGuid = _hdxFile.AttachmentGUID;
                    }
                    revisionName = _hdxFile.Filename;
                }

                // Word writes the document to disk first, so the bytes that UploadToRepository
                // reads from FullPath hold the current edits.
                Globals.ThisAddIn.Application.ActiveDocument.Save();

                // The repository name is built once and used for both the upload and file_name, so
                // the row points at the stored file.
                String repositoryName = GetRepositoryFilename(_hdxFile.Filename);
                // The upload comes before the insert; if it throws, the catch below reports it and
                // no row is inserted.
                UploadToRepository(repositoryName);

                // One timestamp serves as both the creation time and the check-in time.
                String now = Utils.GetMilSecondsFromLocalDateTime(DateTime.Now);
                HdxDataBus2 db = new HdxDataBus2();
                db.ServiceName = "esq.AttachmentTable";
                db.Parameters["link_table"] = linkTable;
                db.Parameters["link_guid"] = linkGuid;
                db.Parameters["file_name"] = repositoryName;
                db.Parameters["file_index_name"] = _hdxFile.Filename;
                db.Parameters["description"] = description;
                db.Parameters["staff_guid"] = HdxAddInConfig.StaffGUID;
                db.Parameters["private"] = isPrivate;
                db.Parameters["dtg"] = now;
                db.Parameters["checkin_dtg"] = now;
                if (!String.IsNullOrEmpty(docType))
                {
                    db.Parameters["record_type_guid"] = docType;
                }
                if (!String.IsNullOrEmpty(docSubType))
                {
                    db.Parameters["record_subtype_guid"] = docSubType;
                }
                // Only a revision carries the link back to its original, under the original's
                // display name.
                if (revisionGuid != null)
                {
                    db.Parameters["revision_attachment_guid"] = revisionGuid;
                    db.Parameters["revision_attachment_name"] = revisionName;
                }
                db.CallbackMethod = new HdxDataBus2.ResponseHandler(processInsertAttachmentResp);
                db.SendQuery(db.ServiceName, "I", "", "", db.CallbackMethod, false, 1);

                // This is read right after SendQuery returns, so processInsertAttachmentResp must
                // have set it by then; an error keeps the form open.
                if (_lastErrorMsg != null)
                {
                    MessageBox.Show(_lastErrorMsg);
                    return;
                }

                // The choices are copied only after a successful insert. RecordEditingTime needs
                // AssociatedLinkTable "mat" and the matter guid to log anything.
                if (_isNewFile)
                {
                    _hdxFile.AssociatedLinkTable = "mat";
                    _hdxFile.AssociatedMatterGuid = linkGuid;
                    _hdxFile.AssociatedMatterName = matterLabel;
                    _hdxFile.FileDescription = description;
                    _hdxFile.DocTypeGUID = docType;
                    _hdxFile.DocSubtypeGUID = docSubType;
                }

                // The time is logged after the row exists; a failure there is only reported and
                // does not undo the save.
                RecordEditingTime();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error saving file: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Upload file setting:", exp);
            }
        }

        private void processInsertAttachmentResp(HdxDataBus2 databus)
        {
            _lastErrorMsg = databus.ErrorMsg;
            _newAttachmentGuid = null;
            // A guid is read only when there is no error and at least one record came back.
            if (databus.ErrorMsg == null && databus.HdxRecordSet.Length > 0)
            {
                _newAttachmentGuid = (String)databus.HdxRecordSet[0]["esq.attachment.guid"];
            }
        }

        /// <summary>
        /// Records the time since the file was opened or last saved as an event of its matter
        /// (files linked to a contract get none), then starts the next span.
        /// </summary>
        private void RecordEditingTime()
        {
            // MinValue means no start time was recorded, so nothing is logged and the times are
            // left untouched.
            if (_hdxFile.StartTime == DateTime.MinValue)
            {
                return;
            }
            _hdxFile.EndTime = DateTime.Now;

            // Only a matter link with a guid gets an event; EndTime is still set and the span is
            // still restarted.
            if (_hdxFile.AssociatedLinkTable == "mat" && !String.IsNullOrEmpty(_hdxFile.AssociatedMatterGuid))
            {
                HdxDataBus2 db = new HdxDataBus2();
                db.ServiceName = "esq.EventTable";
                if (HdxAddInConfig.StaffCalendarGUID != null)
                {
                    db.Parameters["staff_calendar_guid"] = HdxAddInConfig.StaffCalendarGUID;
                }
                db.Parameters["staff_guid"] = HdxAddInConfig.StaffGUID;
                db.Parameters["link_table"] = "mat";
                db.Parameters["link_guid"] = _hdxFile.AssociatedMatterGuid;
                db.Parameters["subject"] = "Edited " + _hdxFile.Filename;
                // Both ends are sent as milliseconds since 1970 UTC.
                db.Parameters["start_dtg"] = Utils.GetMilSecondsFromLocalDateTime(_hdxFile.StartTime);
                db.Parameters["end_dtg"] = Utils.GetMilSecondsFromLocalDateTime(_hdxFile.EndTime);
                db.CallbackMethod = new HdxDataBus2.ResponseHandler(processInsertEventResp);
                db.SendQuery(db.ServiceName, "I", "", "", db.CallbackMethod, false, 1);
            }

            // The next span starts where this one ended, even when no event was sent. Example:
            // open at 10:00 and save at 10:30 logs 10:00–10:30; a save at 10:45 then logs
            // 10:30–10:45.
            _hdxFile.StartTime = _hdxFile.EndTime;
        }

        /// <summary>
        /// The file is stored by now, so a failure here is only reported.
        /// </summary>
        private void processInsertEventResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show("The file was saved, but the editing time could not be recorded:\n" + databus.ErrorMsg);
            }
        }

        /// <summary>
        /// Builds the repository name &lt;stamp&gt;~&lt;display name&gt;~&lt;template&gt;~&lt;staff profile id&gt;~.&lt;ext&gt;,
        /// with no template for an uploaded file.
        /// </summary>
        private static String GetRepositoryFilename(String displayName)
        {
            // The extension is taken from the cleaned name, and the cleaned name keeps its
            // extension, so the extension appears twice in the result.
            String name = Utils.ParseFilename(displayName);
            String extension = Path.GetExtension(name);
            // Path.GetExtension returns the dot, or "" for a name without one.
            if (extension.StartsWith("."))
            {
                extension = extension.Substring(1);
            }
            // Example: "Letter.docx" for user "u1" gives "<17-digit local
            // stamp>~Letter.docx~~u1~.docx"; the stamp has millisecond precision.
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + "~" + name + "~~" + HdxAddInConfig.UserName + "~." + extension;
        }

        private void UploadToRepository(String repositoryName)
        {
            WebClient webClient = new WebClient();
            webClient.Credentials = new NetworkCredential("iris", Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]));
            // The "/SRB" part of the server URL is swapped for the repository files path, then the
            // name is appended.
            String uploadURL = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/repository/files/") + repositoryName;
            // The whole file is read into memory and sent in a single PUT.
            webClient.UploadData(uploadURL, "PUT", File.ReadAllBytes(_hdxFile.FullPath));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
