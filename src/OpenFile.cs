/*
 * Lets the user pick a matter, optionally narrow it by document type, subtype or contract, then
 * choose a file and, when it has revisions, one revision of it, and returns that choice through
 * SelectedFile. Matter names come from ThisAddIn.MatterList and are copied into _matterList, keyed
 * by display name with the GUID as value. Type and subtype names come from HdxAddInConfig.
 * Selecting a matter fetches its contracts. Entering the file combo queries attachments through
 * HdxDataBus2, and selecting a file queries its revisions into a grid. The type, subtype and
 * contract handlers only set fields, which are read when the file combo gets focus. Open and
 * Cancel close and dispose the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;


namespace QuateVo
{
    public partial class OpenFile : Form
    {
        /// <summary>
        /// GUID of the chosen matter, looked up in _matterList by display name and spliced into the
        /// attachment, contract and form queries.
        /// </summary>
        private String _selectedMatterGuid;
        /// <summary>
        /// Display name of the chosen matter, copied into AssociatedMatterName on every HdxFile
        /// built from query results.
        /// </summary>
        private String _selectedMatterLabel;
        private String _selectedFormGuid;
        /// <summary>
        /// Set only by the contract combo and reset to null whenever a contract query starts or
        /// returns. When non-null, GetFilesByMatterGUID lists that contract's files instead of the
        /// matter's, and the type and subtype filters no longer apply.
        /// </summary>
        private String _selectedContractGuid;
        /// <summary>
        /// Trimmed text of the matter combo when Return or Tab was released.
        /// </summary>
        private String _inputText;

        private HdxFile _selectedFile;
        /// <summary>
        /// File chosen in cmbFileList. btnOpen_Click replaces it with the selected grid row's
        /// revision when the revision grid is visible.
        /// </summary>
        private HdxFile _selectedMatterFile;

        /// <summary>
        /// Display name to matter GUID. Every key is also an item of cbMatterList, because
        /// PopulateMatterList fills both together.
        /// </summary>
        private Hashtable _matterList = new Hashtable();
        /// <summary>
        /// Form GUID to form name, filled by processFormList.
        /// </summary>
        private Hashtable _formList = new Hashtable();
        /// <summary>
        /// Contract GUID to contract number, filled by processContractList.
        /// </summary>
        private Hashtable _contractList = new Hashtable();

        /// <summary>
        /// Key in HdxAddInConfig.DocumentTypeList whose name matches the chosen type; empty means
        /// no type filter.
        /// </summary>
        private String _selectedDocType = "";
        /// <summary>
        /// Key in HdxAddInConfig.DocumentSubTypeList for the chosen subtype; empty means no subtype
        /// filter.
        /// </summary>
        private String _selectedDocSubType = "";

        /// <summary>
        /// Revisions of the selected file, in query order. It is the grid's DataSource, so a grid
        /// row index is also an index into this list.
        /// </summary>
        ArrayList _selectedVersionList;

        /// <summary>
        /// Result read by the caller after the form closes: null after Cancel, otherwise the chosen
        /// file or revision.
        /// </summary>
        public HdxFile SelectedFile
        {
            get { return _selectedFile; }
            set { _selectedFile = value; }
        }

    
        public OpenFile()
        {
            InitializeComponent();
        }

        private void OpenFile_Load(object sender, EventArgs e)
        {
            // The designer declares the columns with DataPropertyName set, so turning off
            // auto-generation stops the grid from adding a column for every other HdxFile property
            // when _selectedVersionList is bound.
            gridRevisionList.AutoGenerateColumns = false;

            // The full list (null keyword) is fetched only when no matters are cached; otherwise
            // the cached list is reused.
            if(ThisAddIn.MatterList==null || ThisAddIn.MatterList.Count==0)
            {
                Utils.GetMatterList(null);
            }

            // PopulateMatterList replaces both of these settings with ListItems and SuggestAppend
            // once the items are in place.
            cbMatterList.AutoCompleteMode = AutoCompleteMode.Suggest;
            cbMatterList.AutoCompleteSource = AutoCompleteSource.CustomSource;
            PopulateMatterList();

            //get type and subtype setting
            if (HdxAddInConfig.DocumentTypeList == null || HdxAddInConfig.DocumentTypeList.Count == 0)
            {//don't show if none found
                lblType.Visible = false;
                lblSubtype.Visible = false;
                cbDocTypeList.Visible =false;
                cbDocSubTypeList.Visible = false;
            }
            else
            {
                // The subtype controls stay hidden until a type is picked, because the subtype
                // list is loaded per type.
                lblType.Visible = true;
                lblSubtype.Visible = false;
                cbDocTypeList.Visible = true;
                cbDocSubTypeList.Visible = false;
                PopulateDocumentTypeList();
            }
        }

        /// <summary>
        /// Index 0 holds a prompt. Setting SelectedIndex to 0 fires
        /// cbDocTypeList_SelectedIndexChanged, and because no type name matches the prompt,
        /// _selectedDocType stays empty.
        /// </summary>
        private void PopulateDocumentTypeList()
        {
            cbDocTypeList.Items.Clear();

            if(HdxAddInConfig.DocumentTypeList!=null)
            {
                cbDocTypeList.Items.Add("--- select type ---");

                foreach (String keyString in HdxAddInConfig.DocumentTypeNameList)
                {
                    cbDocTypeList.Items.Add(keyString);
                }
            }
            cbDocTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// The document sub type list should not be called, unless the document type is selected.
        /// </summary>
        private void PopulateDocumentSubTypeList()
        {
            lblSubtype.Visible = true;
            cbDocSubTypeList.Visible = true;

            cbDocSubTypeList.Items.Clear();

            // The prompt at index 0 goes through the same path: the SelectedIndex assignment below
            // fires cbDocSubTypeList_SelectedIndexChanged, which finds no key for it and leaves
            // _selectedDocSubType empty.
            cbDocSubTypeList.Items.Add("--- select subtype ---");

            foreach(String keyString in HdxAddInConfig.DocumentSubTypeNameList)
            {
                cbDocSubTypeList.Items.Add(keyString);
            }
            cbDocSubTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the lookup table and the combo items from ThisAddIn.MatterList in one pass, so
        /// both hold exactly the same names, in the order the source's keys enumerate.
        /// </summary>
        private void PopulateMatterList()
        {
            _matterList.Clear();
            cbMatterList.Items.Clear();

            foreach(String key in ThisAddIn.MatterList.Keys)
            {
                _matterList.Add(key, ThisAddIn.MatterList[key]);
                cbMatterList.Items.Add(key);
            }

            // Opening the drop-down shows the result of a keyword search immediately.
            cbMatterList.DroppedDown = true;
            cbMatterList.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbMatterList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// With the grid visible, exactly one full row must be selected, and its index picks the
        /// HdxFile out of _selectedVersionList. With the grid hidden, the file had fewer than two
        /// records, so the combo choice is returned unchanged. Any exception is shown and reported
        /// through Utils.SendErrorEmail, and the form stays open.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if(gridRevisionList.Visible )
                {
                    // MultiSelect is off, so the count is 0 or 1. It is 0 when only a cell, not a
                    // whole row, is highlighted.
                    if(gridRevisionList.SelectedRows.Count !=1)
                    {
                        MessageBox.Show("Please select a file revision by selecting the entire row",
                                        "Select a file revision", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else if(gridRevisionList.SelectedRows.Count == 1)
                    {
                        _selectedMatterFile = (HdxFile)_selectedVersionList[gridRevisionList.SelectedRows[0].Index];
                    }
                }
                SelectedFile = _selectedMatterFile;

                Close();
                Dispose();
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error: "+ex.Message);
                Utils.SendErrorEmail("Exception caught in Open file:", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared so the caller can tell a cancel from a pick.
            SelectedFile = null;
            Close();
            Dispose();
        }

        /// <summary>
        /// Builds the attachment where clause. For a matter it keeps top-level records only
        /// (revision_attachment_guid null or 0) that are not draft copies, plus optional type and
        /// subtype filters, ordered by file_index_name. For example, type key 12 with no subtype
        /// appends " and esq.attachment.record_type_guid=12". When a contract is selected, the
        /// clause is replaced by one on the contract GUID with link_table 'crt'.
        /// </summary>
        private void GetFilesByMatterGUID()
        {
            HdxDataBus2 databux = new HdxDataBus2();

            databux.ServiceName = "esq.AttachmentTable";
			string rt="";
            if(_selectedDocType!=null && _selectedDocType.Length>0)
            {
				rt = " and esq.attachment.record_type_guid=" + _selectedDocType;
            }

            if(_selectedDocSubType!=null && _selectedDocSubType.Length>0)
            {
				rt = rt + " and esq.attachment.record_subtype_guid=" + _selectedDocSubType;
            }
			
			string strQ="where=esq.attachment.link_guid=" + _selectedMatterGuid + " and esq.attachment.link_table='mat' and (esq.attachment.revision_attachment_guid is null or esq.attachment.revision_attachment_guid=0) and esq.attachment.draft_copy is null " + rt + " order by esq.attachment.file_index_name";

			if (_selectedContractGuid != null)
			{
				//contract dropdown is selected
				strQ = "where=esq.attachment.link_guid=" + _selectedContractGuid + " and esq.attachment.link_table='crt' and (esq.attachment.revision_attachment_guid is null or esq.attachment.revision_attachment_guid=0) and esq.attachment.draft_copy is null  order by esq.attachment.file_index_name";
			}
		
			// The old list and revision view are cleared before the query, so entries from an
			// earlier matter or filter never remain while processFileList refills the combo.
			cmbFileList.Items.Clear();
            lblVersion.Visible = false;
            gridRevisionList.Visible = false;
            cmbFileList.SelectedText = "";

            databux.CallbackMethod = new HdxDataBus2.ResponseHandler(processFileList);
            databux.SendQuery(databux.ServiceName, "R", strQ, "", databux.CallbackMethod,false, 5000);
        }

        /// <summary>
        /// Callback for the file query. On error it shows the message and leaves the combo empty,
        /// since it was cleared before sending. Rows with an empty file_index_name are skipped, and
        /// so is anything Utils.IsEmailAttachment flags, matching the wording of label1. dtg goes
        /// through Int64.Parse, so a null or non-numeric value throws. checkin_dtg is parsed only
        /// when present and non-empty; otherwise CheckinTimestamp keeps its default.
        /// </summary>
        private void processFileList(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
                return;
            }
            cmbFileList.Items.Clear();
            Hashtable[] recList = databus.HdxRecordSet;

            for (int i = 0; i < recList.Length; i++)
            {
                if (!String.IsNullOrEmpty((String)recList[i]["esq.attachment.file_index_name"]))
                {
                    HdxFile hdxFile = new HdxFile();
                    hdxFile.IsTemplate = false;
                    hdxFile.Filename = (String)recList[i]["esq.attachment.file_index_name"];
                    hdxFile.HdxFilename = (String)recList[i]["esq.attachment.file_name"];
                    if(!Utils.IsEmailAttachment(hdxFile.HdxFilename))
                    {
                        hdxFile.StaffGuid = (String)recList[i]["esq.attachment.staff_guid"];
                        hdxFile.IsPrivate = (String)recList[i]["esq.attachment.private"];
                        hdxFile.AttachmentGUID = (String)recList[i]["esq.attachment.guid"];
                        hdxFile.LastUpdateTimestamp = Int64.Parse((String)recList[i]["esq.attachment.dtg"]);
                        hdxFile.FileDescription = (String)recList[i]["esq.attachment.description"];
                        hdxFile.DocTypeGUID = (String)recList[i]["esq.attachment.record_type_guid"];
                        hdxFile.DocSubtypeGUID = (String)recList[i]["esq.attachment.record_subtype_guid"];
                        hdxFile.BatesStamp = (String)recList[i]["esq.attachment.bates_stamp"];

                        if ((String)recList[i]["esq.attachment.checkin_dtg"] != null
                            && ((String)recList[i]["esq.attachment.checkin_dtg"]).Length > 0)
                        {
                            hdxFile.CheckinTimestamp = Int64.Parse((String)recList[i]["esq.attachment.checkin_dtg"]);
                        }
                        hdxFile.RevisionAttachemntName = (String)recList[i]["esq.attachment.revision_attachment_name"];
                        hdxFile.RevisionAttachmentGuid = (String)recList[i]["esq.attachment.revision_attachment_guid"];
                        hdxFile.AssociatedMatterGuid = (String)recList[i]["esq.attachment.link_guid"];
                        hdxFile.AssociatedMatterName = _selectedMatterLabel;
                        hdxFile.AssociatedLinkTable = (String)recList[i]["esq.attachment.link_table"];

                        // Whole HdxFile objects are stored as items. With no DisplayMember set,
                        // the combo shows each item's ToString result.
                        cmbFileList.Items.Add(hdxFile);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the file's own record plus every record whose revision_attachment_guid points to
        /// it, newest dtg first, so the original is always part of the result.
        /// </summary>
        private void GetRevisionFiles(String revsionGuid)
        {
            HdxDataBus2 databux = new HdxDataBus2();
            databux.ServiceName = "esq.AttachmentTable";
            gridRevisionList.Visible = false;
            lblVersion.Visible = false;

            databux.CallbackMethod = new HdxDataBus2.ResponseHandler(processGetRevisionFilesResp);
            databux.SendQuery(databux.ServiceName, "R",
                               "where=esq.attachment.revision_attachment_guid=" + revsionGuid +
                               " or esq.attachment.guid=" + revsionGuid + " order by esq.attachment.dtg desc",
                               "", databux.CallbackMethod, false, 200);
        }

        /// <summary>
        /// The grid appears only when at least two records come back, meaning the file has one or
        /// more revisions besides itself. For example, an original with two revisions returns 3
        /// records and shows 3 rows, newest first. With a single record the grid stays hidden and
        /// btnOpen_Click returns the combo choice. Rows are filtered as in processFileList, so
        /// _selectedVersionList can be shorter than recList.
        /// </summary>
        private void processGetRevisionFilesResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
                return;
            }

            cbDocSubTypeList.DataSource = null;

            Hashtable[] recList = databus.HdxRecordSet;

            if (recList.Length >= 2)
            {
                lblVersion.Visible = true;
                gridRevisionList.Visible = true;
                gridRevisionList.Enabled = true;

                _selectedVersionList = new ArrayList();
                for (int i = 0; i < recList.Length; i++)
                {
                    if (!String.IsNullOrEmpty((String)recList[i]["esq.attachment.file_index_name"]))
                    {
                        HdxFile hdxFile = new HdxFile();
                        hdxFile.IsTemplate = false;
                        hdxFile.Filename = (String)recList[i]["esq.attachment.file_index_name"];
                        hdxFile.HdxFilename = (String)recList[i]["esq.attachment.file_name"];

                        if(!Utils.IsEmailAttachment(hdxFile.HdxFilename))
                        {
                            hdxFile.StaffGuid = (String)recList[i]["esq.attachment.staff_guid"];
                            hdxFile.IsPrivate = (String)recList[i]["esq.attachment.private"];
                            hdxFile.AttachmentGUID = (String)recList[i]["esq.attachment.guid"];
                            hdxFile.LastUpdateTimestamp = Int64.Parse((String)recList[i]["esq.attachment.dtg"]);
                            hdxFile.FileDescription = (String)recList[i]["esq.attachment.description"];

                            hdxFile.DocTypeGUID = (String)recList[i]["esq.attachment.record_type_guid"];
                            hdxFile.DocSubtypeGUID = (String)recList[i]["esq.attachment.record_subtype_guid"];
                            hdxFile.BatesStamp = (String)recList[i]["esq.attachment.bates_stamp"];

                            if ((String)recList[i]["esq.attachment.checkin_dtg"] != null
                                && ((String)recList[i]["esq.attachment.checkin_dtg"]).Length > 0)
                            {
                                hdxFile.CheckinTimestamp = Int64.Parse((String)recList[i]["esq.attachment.checkin_dtg"]);
                            }
                            hdxFile.RevisionAttachemntName = (String)recList[i]["esq.attachment.revision_attachment_name"];
                            hdxFile.RevisionAttachmentGuid = (String)recList[i]["esq.attachment.revision_attachment_guid"];
                            hdxFile.AssociatedMatterGuid = (String)recList[i]["esq.attachment.link_guid"];
                            hdxFile.AssociatedMatterName = _selectedMatterLabel;
                            hdxFile.AssociatedLinkTable = (String)recList[i]["esq.attachment.link_table"];

                            _selectedVersionList.Add(hdxFile);
                        }
                    }
                }
                gridRevisionList.Visible = true;
                gridRevisionList.Enabled = true;

                // Each designer column reads its HdxFile property through DataPropertyName; for
                // example, Memo shows FileDescription and CheckinDate shows
                // CheckinTimeStampString.
                gridRevisionList.DataSource = _selectedVersionList;
            }

        }


        /// <summary>
        /// The revision view is hidden until the new file's revision query answers. A null
        /// selection, such as after Items.Clear, sends no query.
        /// </summary>
        private void cmbFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedMatterFile = (HdxFile)cmbFileList.SelectedItem;
            lblVersion.Visible = false;
            gridRevisionList.Visible = false;
            gridRevisionList.Enabled = false;

            if (_selectedMatterFile != null)
            {
                GetRevisionFiles(_selectedMatterFile.AttachmentGUID);
            }
        }

        /// <summary>
        /// Acts only on items that are keys of _matterList; anything else disables the file combo
        /// and the info button. A valid pick loads its contracts, shows the contract picker if
        /// there are any, and clears the file list and revisions so files from the previous matter
        /// cannot be opened.
        /// </summary>
        private void cbMatterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(_matterList.Count>0)
            {
                if (cbMatterList.SelectedItem != null && _matterList.ContainsKey(cbMatterList.SelectedItem))
                {
                    _selectedMatterGuid = (String)_matterList[cbMatterList.SelectedItem];
                    _selectedMatterLabel = (String)cbMatterList.SelectedItem;
                    GetContractList();

                    // The count is whatever processContractList stored by the time GetContractList
                    // returned.
                    if (_contractList.Count > 0)
                    {
                        PopulateContractList();
                    }
                    else
                    {
                        lblContract.Visible = false;
                        cmbContractList.Visible = false;
                    }

                    cmbFileList.Enabled = true;
                    btnMatterInfo.Enabled = true;
                    cmbFileList.Items.Clear();
                    lblVersion.Visible = false;
                    gridRevisionList.Visible = false;
                }
                else
                {
                    cmbFileList.Enabled = false;
                    btnMatterInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Wraps each contract as a NameValuePair: the number is displayed and the GUID is the
        /// value, and an empty number is shown as "Agreement No - N/A". Sorted orders the items by
        /// displayed text. Clearing Text leaves nothing selected, so _selectedContractGuid stays
        /// null until the user picks a contract.
        /// </summary>
        private void PopulateContractList()
        {
            cmbContractList.Items.Clear();

            foreach (String key in _contractList.Keys)
            {
                NameValuePair nvp = new NameValuePair();
                nvp.Name = (String)_contractList[key];
                
				if (nvp.Name == "")
				{
					nvp.Name = "Agreement No - N/A";
				}
				nvp.Value = key;
		
                cmbContractList.Items.Add(nvp);
            }
            cmbContractList.DisplayMember = "Name";
            cmbContractList.ValueMember = "Value";
            cmbContractList.Sorted = true;
            cmbContractList.Text = "";

            lblContract.Visible = true;
            cmbContractList.Visible = true;
        }

        private void cbMatterList_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab reaches this handler only because cbMatterList_PreviewKeyDown marks it as an
            // input key.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                //Filter the values
                _inputText = cbMatterList.Text.Trim();

                if (_matterList.Count > 0)
                {
                    // Matching is on the exact trimmed display text, which is the Hashtable key,
                    // so a partial name triggers a new search instead. An exact name is selected
                    // as a pick would be, which loads that matter's contracts.
                    if(_matterList.ContainsKey(_inputText)==true)
                    {
                        cbMatterList.SelectedItem = _inputText;
                        _selectedMatterLabel = _inputText;
                        _selectedMatterGuid = (String)_matterList[_inputText];
                        cmbFileList.Enabled = true;
                        btnMatterInfo.Enabled = true;
                        cmbFileList.Items.Clear();
                        lblVersion.Visible = false;
                        gridRevisionList.Visible = false;
                    }
                    else
                    {
                        // The text is sent as a search keyword, and the combo is rebuilt and
                        // dropped down with the results. The info button stays off until a matter
                        // is picked from them.
                        Utils.GetMatterList(_inputText);
                        PopulateMatterList();
                        btnMatterInfo.Enabled = false;
                    }
                }
                else
                {
                    // With no matters loaded yet, any text, even a complete name, is treated as a
                    // search keyword.
                    Utils.GetMatterList(_inputText);
                    PopulateMatterList();
                    btnMatterInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Widens the drop-down to the widest VersionDetail plus 100 pixels, plus the scrollbar
        /// width when there are more items than MaxDropDownItems. It never narrows below the
        /// current DropDownWidth. For example, starting at 200 with text measuring 250, 10 items,
        /// MaxDropDownItems 8 and a 17-pixel scrollbar gives 250+17+100 = 367. Every item must be
        /// an HdxFile, or the cast in the loop throws.
        /// </summary>
        private void cbVersionList_AdjustWidthComboBox(object sender, EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;
            int width = senderComboBox.DropDownWidth;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            //checks if a scrollbar will be displayed. 
            int vertScrollBarWidth =
                (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;

            foreach (HdxFile hdxFile in ((ComboBox)sender).Items)
            {
                newWidth = (int)g.MeasureString(hdxFile.VersionDetail, font).Width
                    + vertScrollBarWidth + 100;

                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            g.Dispose();
            senderComboBox.DropDownWidth = width;
        }

        /// <summary>
        /// Maps the displayed name back to its key by a case-insensitive match on DocumentTypeList
        /// values. Both filters are reset first, so choosing the prompt clears the type filter. On
        /// a match, the file list is cleared and the subtypes for that key are fetched; the subtype
        /// picker is shown only if some come back.
        /// </summary>
        private void cbDocTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String item = (String)cbDocTypeList.SelectedItem;
            _selectedDocType = "";
            _selectedDocSubType = "";
            lblSubtype.Visible = false;
            cbDocSubTypeList.Visible = false;

            foreach (String key in HdxAddInConfig.DocumentTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentTypeList[key], item, true)==0)
                {
                    _selectedDocType = key;

                    // Set to null before the fetch, so the check below sees only subtypes loaded
                    // for this type.
                    HdxAddInConfig.DocumentSubTypeList = null;
                    cmbFileList.Items.Clear();
                    lblVersion.Visible = false;
                    gridRevisionList.Visible = false;

                    HdxAddInConfig.GetSystemDocumentSubType(key);

                    if(HdxAddInConfig.DocumentSubTypeList!=null && HdxAddInConfig.DocumentSubTypeList.Count>0)
                    {
                        PopulateDocumentSubTypeList();
                    }
                    else
                    {
                        _selectedDocSubType = "";
                        lblSubtype.Visible = false;
                        cbDocSubTypeList.Visible = false;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Performs the same reverse lookup against DocumentSubTypeList. The file list is cleared
        /// only on a match, so choosing the prompt removes the subtype filter but keeps the current
        /// list.
        /// </summary>
        private void cbDocSubTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String item = (String)cbDocSubTypeList.SelectedItem;
            _selectedDocSubType = "";

            foreach (String key in HdxAddInConfig.DocumentSubTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentSubTypeList[key],item,true)==0)
                {
                    _selectedDocSubType = key;
                    cmbFileList.Items.Clear();
                    lblVersion.Visible = false;
                    gridRevisionList.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// The file list is queried again every time the combo gets focus, so filter or contract
        /// changes made in other controls take effect when the user returns to it. The wait cursor
        /// covers the query call.
        /// </summary>
        private void cmbFileList_Enter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            GetFilesByMatterGUID();
            cmbFileList.Focus();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Without this, Tab would move focus before KeyUp, and cbMatterList_KeyUp could not treat
        /// Tab like Return.
        /// </summary>
        private void cbMatterList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode==Keys.Tab)
            {
                e.IsInputKey = true;
            }
        }

        private void cnMatterList_ShowList(object sender, EventArgs e)
        {
            cbMatterList.DroppedDown = true;
        }

        /// <summary>
        /// Opens MatterDetail modally for the chosen matter and disposes it after it closes. The
        /// guard covers the case where no matter GUID has been set yet.
        /// </summary>
        private void btnMatterInfo_Click(object sender, EventArgs e)
        {
            if (_selectedMatterGuid != null && _selectedMatterGuid.Length > 0)
            {
                MatterDetail viewer = new MatterDetail(_selectedMatterGuid, _selectedMatterLabel);
                viewer.ShowDialog(this);
                viewer.Dispose();
            }
            else
            {
                MessageBox.Show("Please search and select a matter first.");
            }
        }

        /// <summary>
        /// Clears earlier forms and, when bSetup is false, rechecks the connection through
        /// ThisAddIn.CheckSetup. If setup still fails, it shows an error and sends nothing.
        /// Otherwise it asks for forms linked to the matter, and processFormList handles the reply.
        /// </summary>
        private void GetFormList()
        {
            _formList.Clear();
            _selectedFormGuid = null;

            HdxDataBus2 databux = new HdxDataBus2();
            databux.ServiceName = "esq.FormTable";

            databux.CallbackMethod = new HdxDataBus2.ResponseHandler(processFormList);

            if (!ThisAddIn.bSetup)
            {
                ThisAddIn.CheckSetup();
                if (!ThisAddIn.bSetup)
                {
                    MessageBox.Show("Cannot connect to MilaNix server successfully. \n Make sure you have Internet connection and try again in 30 seconds." , "Connection Failure" , MessageBoxButtons.OK , MessageBoxIcon.Stop);
                    return;
                }
            }
			databux.SendQuery(databux.ServiceName, "R", "where=esq.form.link_table='mat' and esq.form.link_guid=" + _selectedMatterGuid, "",
                                databux.CallbackMethod, false, 200);
        }

        /// <summary>
        /// On error, bSetup is set to false so the next query rechecks the connection first. Rows
        /// without a guid are skipped, and Hashtable.Add throws if a GUID repeats.
        /// </summary>
        private void processFormList(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                ThisAddIn.bSetup = false;
                return;
            }

            Hashtable[] recList = databus.HdxRecordSet;
            _formList.Clear();
            _selectedFormGuid = null;

            for (int i = 0; i < recList.Length; i++)
            {
                if (recList[i]["esq.form.guid"] != null)
                {
                    String formGUID = (String)recList[i]["esq.form.guid"];
                    String formName = (String)recList[i]["esq.form.name"];
                    _formList.Add(formGUID, formName);
                }
            }
        }

        /// <summary>
        /// Uses the same connection guard as GetFormList. Resetting _selectedContractGuid here
        /// means a contract chosen for one matter never filters the files of the next.
        /// </summary>
        private void GetContractList()
        {
            _contractList.Clear();
            _selectedContractGuid = null;

            HdxDataBus2 databux = new HdxDataBus2();
            databux.ServiceName = "esq.ContractTable";

            databux.CallbackMethod = new HdxDataBus2.ResponseHandler(processContractList);

            if (!ThisAddIn.bSetup)
            {
                ThisAddIn.CheckSetup();
                if (!ThisAddIn.bSetup)
                {
                    MessageBox.Show("Cannot connect to MilaNix server successfully. \n Make sure you have Internet connection and try again in 30 seconds." , "Connection Failure" , MessageBoxButtons.OK , MessageBoxIcon.Stop);
                    return;
                }
            }
            databux.SendQuery(databux.ServiceName, "R", "where=esq.contract.matter_guid=" + _selectedMatterGuid, "",
                                databux.CallbackMethod, false, 200);
        }

        /// <summary>
        /// Maps each contract GUID to its number. Rows without a guid are skipped. An empty number
        /// is relabelled later by PopulateContractList.
        /// </summary>
        private void processContractList(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                ThisAddIn.bSetup = false;
                return;
            }
            Hashtable[] recList = databus.HdxRecordSet;
            _contractList.Clear();
            _selectedContractGuid = null;

            for (int i = 0; i < recList.Length; i++)
            {
                if (recList[i]["esq.contract.guid"] != null)
                {
                    String contractGuid = (String)recList[i]["esq.contract.guid"];
                    String contractNo = (String)recList[i]["esq.contract.contract_number"];

                    _contractList.Add(contractGuid, contractNo);
                }
            }
        }

        private void cmbContractList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection clears the contract filter, so GetFilesByMatterGUID goes back to
            // the matter query.
            NameValuePair nvp = (NameValuePair)cmbContractList.SelectedItem;
            _selectedContractGuid = nvp != null ? nvp.Value : null;
        }
    }
}
