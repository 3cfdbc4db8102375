/*
 * Lets a user build a Word merge template by picking a record category, viewing the merge fields
 * the server offers for it, and typing a chosen field token at the current Word selection, either
 * alone or wrapped in a conditional block. Choosing a category shows the one secondary selector
 * that applies, then either lists cached fields or calls GetMergeFields. GetMergeFields sends an
 * HdxDataBus2 query and stores the table code and role or type guid in _lastMergeTable and
 * _lastMergeTableOption. processMergeFieldsResp reads those to pick a cache before
 * ProcessMergeFields fills the list. Double-click or the Insert button passes the selected token
 * to InsertField.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace QuateVo
{
    public partial class DocumentTemplate : Form
    {
        /// <summary>
        /// Per-category caches each hold one merge-field record, in which every key is a server
        /// field name and every value is the merge token to type, as ProcessMergeFields reads them.
        /// Each cache stays null until processMergeFieldsResp fills it.
        /// </summary>
        Hashtable _matterMergeFields;
        Hashtable _eventMergeFields;
        Hashtable _orgMergeFields;
        Hashtable _staffMergeFields;
        Hashtable _divisionMergeFields;
        /// <summary>
        /// Contact fields vary by relationship, so this maps a relationship type guid, or "" for
        /// the generic entry, to that relationship's field record instead of holding a single
        /// record.
        /// </summary>
        Hashtable _contactMergeFields;
        Hashtable _formMergeFields;
        /// <summary>
        /// Maps a contract type guid to that type's contract detail field record, filled in the
        /// "ctd" branch of processMergeFieldsResp.
        /// </summary>
        Hashtable _contractDetailMergeFields;
        Hashtable _contractMergeFields;

        /// <summary>
        /// Context of the outstanding merge-field request. GetMergeFields sets the table code and
        /// the role or type guid here, and processMergeFieldsResp reads them to pick the cache slot
        /// and then clears them. A request sent before an earlier answer arrives replaces this
        /// context.
        /// </summary>
        private string _lastMergeTable;
        private string _lastMergeTableOption;
        /// <summary>
        /// Guid of the matter type chosen in cbMatterType; null means matter fields are requested
        /// without a type filter. It is reset to null whenever the Matter category is picked.
        /// </summary>
        private string _selectedMatterTypeGuid;
        /// <summary>
        /// Set by the Conditional Statement checkbox. When true, InsertField wraps the token in a
        /// cs_/es_ block instead of typing it alone.
        /// </summary>
        private bool _bConditionalStmt;
        /// <summary>
        /// Operator last picked in cmConditions. It stays "" until one is picked, so a conditional
        /// block carries only the typed value after the field name until then.
        /// </summary>
        private string condition = "";
        private string conditionValue = "";

        public DocumentTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the Name strings reach cbTableList, so cbTableList_SelectedIndexChanged matches
        /// categories by their display text, not by the esq.* values. The blank first entry matches
        /// no case there, so choosing it changes nothing.
        /// </summary>
        private void DocumentTemplate_Load(object sender, EventArgs e)
        {
            List<NameValuePair> comboBoxItems = new List<NameValuePair>();
            NameValuePair blankItem = new NameValuePair();
            blankItem.Name = "";
            blankItem.Value = "";

            NameValuePair item1 = new NameValuePair();
            item1.Name = "Contact";
            item1.Value = "esq.contact";

            NameValuePair item2 = new NameValuePair();
            item2.Name = "Matter";
            item2.Value = "esq.matter";

            NameValuePair item3 = new NameValuePair();
            item3.Name = "Event";
            item3.Value = "esq.event";

            NameValuePair item4 = new NameValuePair();
            item4.Name = "Form";
            item4.Value = "esq.form";

            NameValuePair item9 = new NameValuePair();
            item9.Name = "Contract";
            item9.Value = "esq.contract";

            NameValuePair item5 = new NameValuePair();
            item5.Name = "Division";
            item5.Value = "esq.division";

            NameValuePair item6 = new NameValuePair();
            item6.Name = "Organization";
            item6.Value = "esq.organization";

            NameValuePair item7 = new NameValuePair();
            item7.Name = "Staff";
            item7.Value = "esq.staff";

            NameValuePair item8 = new NameValuePair();
            item8.Name = "System";
            item8.Value = "";

            comboBoxItems.Add(blankItem);
            comboBoxItems.Add(item1);
            comboBoxItems.Add(item2);
            comboBoxItems.Add(item3);
            comboBoxItems.Add(item4);

            // The Contract category is offered only when HdxAddInConfig.IsVersion191Later is true.
            if (HdxAddInConfig.IsVersion191Later)
            {
                comboBoxItems.Add(item9);    
            }
            
            // Organization is added before Division, so the combo order does not follow the item
            // numbering.
            comboBoxItems.Add(item6);
            comboBoxItems.Add(item5);
            comboBoxItems.Add(item7);
            comboBoxItems.Add(item8);

            cbTableList.Items.Add(blankItem.Name);
            cbTableList.Items.Add(item1.Name);
            cbTableList.Items.Add(item2.Name);
            cbTableList.Items.Add(item3.Name);
            cbTableList.Items.Add(item4.Name);

            if (HdxAddInConfig.IsVersion191Later)
            {
                cbTableList.Items.Add(item9.Name);
            }
            
            cbTableList.Items.Add(item6.Name);
            cbTableList.Items.Add(item5.Name);
            cbTableList.Items.Add(item7.Name);
            cbTableList.Items.Add(item8.Name);
        }

        private void cbTableList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The upper-cased display name selects the case. Renaming an entry in
                // DocumentTemplate_Load therefore requires changing the matching case label here.
                switch (this.cbTableList.SelectedItem.ToString().ToUpper())
                {
                    // The Relationship, Matter Type and Contract Type selectors share one row in
                    // the designer layout, so every case shows at most one of them and hides the
                    // others.
                    case "CONTACT":
                        this.lblRole.Visible = true;
                        this.cbRoles.Visible = true;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;
                        // The relationship list is fetched only while cbRoles is empty. Contact
                        // fields are listed only after a relationship is chosen, through
                        // cbRoles_SelectedIndexChanged.
                        if (this.cbRoles.Items.Count == 0)
                        {
                            GetRelationshipTypeList();
                        }

                        break;
                    case "MATTER":
                        // Clearing the type guid and the cached record makes the check below take
                        // the else branch, so picking Matter always requests the untyped matter
                        // fields.
                        _selectedMatterTypeGuid = null;
                        _matterMergeFields = null;
                        // PopulateMatterTypeList makes the Matter Type selector visible only when
                        // a matter type list is available.
                        PopulateMatterTypeList();
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        // The other server-backed categories follow the same pattern: a non-empty
                        // cached record is listed directly, and otherwise GetMergeFields asks the
                        // server and the list fills when processMergeFieldsResp runs.
                        if (_matterMergeFields != null && _matterMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_matterMergeFields);
                        }
                        else
                        {
                            GetMergeFields("mat", "");
                        }

                        break;
                    case "EVENT":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        if (_eventMergeFields != null && _eventMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_eventMergeFields);
                        }
                        else
                        {
                            GetMergeFields("evt", "");
                        }

                        break;
                    case "FORM":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        if (_formMergeFields != null && _formMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_formMergeFields);
                        }
                        else
                        {
                            GetMergeFields("frm", "");
                        }

                        break;
                    case "CONTRACT":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = true;
                        this.lblContractType.Visible = true;

                        // Contract lists the general contract fields first. Choosing a contract
                        // type in cbContractType then swaps in that type's detail fields.
                        if (_contractMergeFields != null && _contractMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_contractMergeFields);
                        }
                        else
                        {
                            GetMergeFields("crt", "");
                        }

                        // Once processContractTypeResp binds the list, Items.Count is non-zero, so
                        // later visits to this category do not fetch the contract types again.
                        if (this.cbContractType.Items.Count == 0)
                        {
                            GetContractTypeList();
                        }

                        break;
                    case "ORGANIZATION":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        if (_orgMergeFields != null && _orgMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_orgMergeFields);
                        }
                        else
                        {
                            GetMergeFields("org", "");
                        }

                        break;
                    case "DIVISION":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        if (_divisionMergeFields != null && _divisionMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_divisionMergeFields);
                        }
                        else
                        {
                            GetMergeFields("div", "");
                        }

                        break;
                    case "STAFF":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        if (_staffMergeFields != null && _staffMergeFields.Count > 0)
                        {
                            ProcessMergeFields(_staffMergeFields);
                        }
                        else
                        {
                            GetMergeFields("sta", "");
                        }

                        break;
                    case "SYSTEM":
                        this.lblRole.Visible = false;
                        this.cbRoles.Visible = false;
                        this.cbMatterType.Visible = false;
                        this.lblMatterType.Visible = false;
                        this.cbContractType.Visible = false;
                        this.lblContractType.Visible = false;

                        // System fields are a fixed local list, so no server request is made.
                        ProcessSystemFields();

                        break;
                }
            }
            catch (Exception exp)
            {
                // Any exception from the switch, such as one raised on a null SelectedItem, is
                // shown in a message box and the form stays open.
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Double-click and the Insert button share one path: the selected NameValuePair's Value is
        /// the token passed to InsertField. With nothing selected the cast yields null, the
        /// dereference throws, and the catch shows the message.
        /// </summary>
        private void lstFields_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                NameValuePair item = (NameValuePair)this.lstFields.SelectedItem;
                string token = item.Value;

                InsertField(token);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Rebuilds the Matter Type selector from ThisAddIn.MatterTypeList after
        /// Utils.GetMatterTypeList runs. Each key becomes the item Value, which
        /// cbMatterType_SelectedIndexChanged uses as the matter type guid, and the mapped string
        /// becomes the label.
        /// </summary>
        private void PopulateMatterTypeList()
        {
            this.cbMatterType.Items.Clear();

            //Get matter type list
            Utils.GetMatterTypeList();

            // When the list is null, the combo is left empty and its visibility is not changed
            // here.
            if (ThisAddIn.MatterTypeList != null)
            {
                this.cbMatterType.Items.Clear();

                foreach (string key in ThisAddIn.MatterTypeList.Keys)
                {
                    NameValuePair item = new NameValuePair();
                    item.Name = (string)ThisAddIn.MatterTypeList[key];
                    item.Value = key;

                    this.cbMatterType.Items.Add(item);
                }

                this.cbMatterType.DisplayMember = "Name";
                this.cbMatterType.ValueMember = "Value";
                this.cbMatterType.Sorted = true;
                // Clearing Text leaves no type shown as chosen, in line with the caller having
                // just reset _selectedMatterTypeGuid.
                this.cbMatterType.Text = "";
                this.cbMatterType.Visible = true;
                this.lblMatterType.Visible = true;
            }
        }

        /// <summary>
        /// Lists the chosen relationship's record from _contactMergeFields, or requests contact
        /// fields for that role on a miss. The generic entry has Value "", which GetMergeFields
        /// sends without a role filter, and its answer is cached under the key "".
        /// </summary>
        private void cbRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string role = ((NameValuePair)this.cbRoles.SelectedItem).Value;

            if (_contactMergeFields == null)
            {
                GetMergeFields("con", role);
            }
            else
            {
                // The key scan has the same effect as a ContainsKey check. A hit returns early, so
                // no request is sent.
                foreach (string selectedRole in _contactMergeFields.Keys)
                {
                    if (selectedRole.Equals(role))
                    {
                        Hashtable result = (Hashtable)_contactMergeFields[role];
                        ProcessMergeFields(result);
                        return;
                    }
                }

                // On a miss, processMergeFieldsResp later adds the answer under this role, so the
                // next pick of the same role is served from the cache.
                GetMergeFields("con", role);
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                NameValuePair item = (NameValuePair)this.lstFields.SelectedItem;
                string token = item.Value;

                InsertField(token);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Types a token at the Word selection, either alone or as a conditional block: a
        /// &lt;&lt;cs_{...}&gt;&gt; opening line, a placeholder line and a matching
        /// &lt;&lt;es_{...}&gt;&gt; closing line. For example, token "&lt;&lt;date&gt;&gt;" with
        /// operator "!=" and value "0" gives &lt;&lt;cs_{date!=0}&gt;&gt; and
        /// &lt;&lt;es_{date!=0}&gt;&gt;. Without the checkbox, the text typed is
        /// "&lt;&lt;date&gt;&gt; ".
        /// </summary>
        private void InsertField(string token)
        {
            token = token + " ";
            //Add space to token to separate from ending ">>"
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            // Overtype is switched off while typing so TypeText inserts text rather than
            // overwriting what follows. The saved mode is restored at the end.
            var overTypeMode = Globals.ThisAddIn.Application.Options.Overtype;
            if (Globals.ThisAddIn.Application.Options.Overtype)
            {
                Globals.ThisAddIn.Application.Options.Overtype = false;
            }
            // Only an insertion point or a normal selection receives text. For any other selection
            // type nothing is typed, but overtype is still restored.
            if (selection.Type == WdSelectionType.wdSelectionIP)
            {
                if (_bConditionalStmt)
                {
                    selection.TypeText("<<cs_{");
                    // The angle brackets and the trailing space are stripped so that the bare
                    // field name sits inside the braces. The operator and the text box value are
                    // read at insert time.
                    selection.TypeText(token.Replace("<<", "").Replace(">>", "").Trim());
                    selection.TypeText(condition.Trim() + txtConditionValue.Text.Trim() + "}>>");
                    selection.TypeText(System.Environment.NewLine);
                    // The placeholder line sits between the two markers and marks where the user
                    // writes the conditional text.
                    selection.TypeText("Please add your conditional text here ...");
                    selection.TypeText(System.Environment.NewLine);
                    // The closing marker repeats the same field, operator and value as the opening
                    // marker.
                    selection.TypeText("<<es_{" + token.Replace("<<", "").Replace(">>", "").Trim() + condition.Trim() + txtConditionValue.Text.Trim() + "}>>");
                }
                else
                {
                    selection.TypeText(token);
                }
            }
            else if (selection.Type == WdSelectionType.wdSelectionNormal)
            {
                // Types the same text as the insertion-point branch.
                if (_bConditionalStmt)
                {
                    selection.TypeText("<<cs_{");
                    selection.TypeText(token.Replace("<<", "").Replace(">>", "").Trim());
                    selection.TypeText(condition.Trim() + txtConditionValue.Text.Trim() + "}>>");
                    selection.TypeText(System.Environment.NewLine);
                    selection.TypeText("Please add your conditional text here ...");
                    selection.TypeText(System.Environment.NewLine);
                    selection.TypeText("<<es_{" + token.Replace("<<", "").Replace(">>", "").Trim() + condition.Trim() + txtConditionValue.Text.Trim() + "}>>");
                }
                else
                {
                    selection.TypeText(token);
                }
            }

            Globals.ThisAddIn.Application.Options.Overtype = overTypeMode;
        }

        /// <summary>
        /// Requests relationship record types (link_table 'rct') from esq.RecordTypeTable. The
        /// answer reaches processRelationshipTypeResp through the callback.
        /// </summary>
        private void GetRelationshipTypeList()
        {
            HdxDataBus2 databus = new HdxDataBus2();

            databus.ServiceName = "esq.RecordTypeTable";
            databus.CallbackMethod = processRelationshipTypeResp;
            databus.SendQuery(databus.ServiceName, "R", "where=esq.record_type.link_table='rct'", "", databus.CallbackMethod, false, 100);
        }

        /// <summary>
        /// Binds cbRoles to a list whose first entry is the generic party with an empty Value,
        /// followed by one entry per returned record type, labelled by name and valued by guid.
        /// </summary>
        private void processRelationshipTypeResp(HdxDataBus2 databus)
        {
            // On a service error the message is shown and cbRoles is left unbound. A later Contact
            // pick therefore fetches again while the combo is still empty.
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
            }
            else
            {
                Hashtable[] hdxRecordSet = databus.HdxRecordSet;
                List<NameValuePair> comboBoxItems = new List<NameValuePair>();
                NameValuePair blankItem = new NameValuePair();
                blankItem.Name = "Generic - select specific party when document is generated";
                blankItem.Value = "";

                comboBoxItems.Add(blankItem);
                for (int i = 0; i < hdxRecordSet.Length; i++)
                {
                    NameValuePair item = new NameValuePair();
                    item.Name = (string)hdxRecordSet[i]["esq.record_type.name"];
                    item.Value = (string)hdxRecordSet[i]["esq.record_type.guid"];

                    comboBoxItems.Add(item);
                }

                cbRoles.DisplayMember = "Name";
                cbRoles.ValueMember = "Value";
                // DisplayMember and ValueMember are set before DataSource so the bound items
                // appear by Name.
                cbRoles.DataSource = comboBoxItems;
            }
        }

        /// <summary>
        /// Makes the same request as GetRelationshipTypeList, but for contract detail record types
        /// (link_table 'ctd'), answered through processContractTypeResp.
        /// </summary>
        private void GetContractTypeList()
        {
            HdxDataBus2 databus = new HdxDataBus2();

            databus.ServiceName = "esq.RecordTypeTable";
            databus.CallbackMethod = processContractTypeResp;
            databus.SendQuery(databus.ServiceName, "R", "where=esq.record_type.link_table='ctd'", "", databus.CallbackMethod, false, 100);
        }

        /// <summary>
        /// Binds cbContractType the same way processRelationshipTypeResp binds cbRoles, with a
        /// one-space blank entry first.
        /// </summary>
        private void processContractTypeResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
            }
            else
            {
                Hashtable[] hdxRecordSet = databus.HdxRecordSet;
                List<NameValuePair> comboBoxItems = new List<NameValuePair>();
                NameValuePair blankItem = new NameValuePair();
                // A single space gives the blank entry a visible row. Its empty Value makes
                // cbContractType_SelectedIndexChanged show the contract fields.
                blankItem.Name = " ";
                blankItem.Value = "";

                comboBoxItems.Add(blankItem);
                for (int i = 0; i < hdxRecordSet.Length; i++)
                {
                    NameValuePair item = new NameValuePair();
                    item.Name = (string)hdxRecordSet[i]["esq.record_type.name"];
                    item.Value = (string)hdxRecordSet[i]["esq.record_type.guid"];

                    comboBoxItems.Add(item);
                }

                cbContractType.DisplayMember = "Name";
                cbContractType.ValueMember = "Value";
                cbContractType.DataSource = comboBoxItems;
            }
        }

        /// <summary>
        /// Picks the merge-column service and query text for a table code and an optional role or
        /// type guid, records that context for processMergeFieldsResp, and sends the query. Without
        /// HdxAddInConfig.IsVersion191Later every branch uses esq.TemplateMergeColumns; with it,
        /// most table codes switch to their own service.
        /// </summary>
        private void GetMergeFields(string tableName, string selectedRole)
        {
            HdxDataBus2 databus = new HdxDataBus2();

            databus.ServiceName = "esq.TemplateMergeColumns";
            databus.CallbackMethod = processMergeFieldsResp;

            // These must be set before SendQuery, because the callback reads them to decide which
            // cache the answer belongs to.
            _lastMergeTable = tableName;
            _lastMergeTableOption = selectedRole;

            // Contact fields are filtered by relationship only when a role guid is given. "con"
            // with an empty role falls through to the final branch and asks for link_table=con on
            // the base service.
            if (selectedRole.Length > 0 && tableName.Equals("con"))
            {
                if(HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsContact";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=con;con_type_guid=" + selectedRole, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("mat"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsMatter";
                }
                // With type guid G the query is link_table=mat;type_guid=G. With no type chosen it
                // is link_table=mat; with the trailing separator.
                string queryArgs = "link_table=mat;";

                if (_selectedMatterTypeGuid != null)
                {
                    queryArgs = queryArgs + "type_guid=" + _selectedMatterTypeGuid;
                }

                databus.SendQuery(databus.ServiceName, "R", queryArgs, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("crt"))
            {
                
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsContract";
                }

                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (selectedRole.Length > 0 && tableName.Equals("ctd"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsContractDetail";
                }
               
                databus.SendQuery(databus.ServiceName, "R", "link_table=ctd;con_type_guid=" + selectedRole, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("evt"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsEvent";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("sta"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsStaff";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("div"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsDivision";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("org"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsOrganization";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (tableName.Equals("frm"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsForms";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
            else if (selectedRole.Length > 0 && tableName.Equals("ctd"))
            {
                if (HdxAddInConfig.IsVersion191Later)
                {
                    databus.ServiceName = "esq.TemplateMergeColumnsContractDetail";
                }
                databus.SendQuery(databus.ServiceName, "R", "link_table=ctd;con_type_guid=" + selectedRole, "", databus.CallbackMethod, false, 500);
            }
            else
            {
                // Any other code, and contact with no role, is sent as link_table followed by the
                // code to the service named above.
                databus.SendQuery(databus.ServiceName, "R", "link_table=" + tableName, "", databus.CallbackMethod, false, 500);
            }
        }

        /// <summary>
        /// Handles every merge-column answer. Only the first returned record is used: it is cached
        /// according to _lastMergeTable and then listed.
        /// </summary>
        private void processMergeFieldsResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
            }
            else
            {
                Hashtable[] hdxRecordSet = databus.HdxRecordSet;
                List<NameValuePair> comboBoxItems = new List<NameValuePair>();

                // An empty answer caches nothing, leaves the list unchanged, and keeps the request
                // context set.
                if (hdxRecordSet.Length >= 1)
                {
                    switch (_lastMergeTable)
                    {
                        // Contact and contract detail records are keyed by the role or type guid
                        // from _lastMergeTableOption. Hashtable.Add throws if that key is already
                        // present, so the handlers check the cache before requesting.
                        case "con":
                            if (_contactMergeFields == null)
                            {
                                _contactMergeFields = new Hashtable();
                            }
                            _contactMergeFields.Add(_lastMergeTableOption, hdxRecordSet[0]);
                            break;
                        // Single-record categories overwrite their cache. For matter, this means
                        // the last answer, typed or untyped, becomes the cached record.
                        case "mat":
                            _matterMergeFields = hdxRecordSet[0];
                            break;
                        case "crt":
                            _contractMergeFields = hdxRecordSet[0];
                            break;
                        case "ctd":
                            if (_contractDetailMergeFields == null)
                            {
                                _contractDetailMergeFields = new Hashtable();
                            }
                            _contractDetailMergeFields.Add(_lastMergeTableOption, hdxRecordSet[0]);
                            break;
                        case "evt":
                            _eventMergeFields = hdxRecordSet[0];
                            break;
                        case "frm":
                            _formMergeFields = hdxRecordSet[0];
                            break;
                        case "org":
                            _orgMergeFields = hdxRecordSet[0];
                            break;
                        case "sta":
                            _staffMergeFields = hdxRecordSet[0];
                            break;
                        case "div":
                            _divisionMergeFields = hdxRecordSet[0];
                            break;
                    }

                    _lastMergeTable = null;
                    _lastMergeTableOption = null;
                    ProcessMergeFields(hdxRecordSet[0]);
                }
            }
        }

        /// <summary>
        /// Replaces lstFields with one entry per field of recs, labelled with a readable name and
        /// valued with the merge token. Tokens containing .notify, .color, import_ccode or .private
        /// are skipped.
        /// </summary>
        private void ProcessMergeFields(Hashtable recs)
        {
            this.lstFields.Items.Clear();
            this.lstFields.DisplayMember = "Name";
            this.lstFields.ValueMember = "Value";

            foreach (string field in recs.Keys)
            {
                string mergeField = (string)recs[field];
                string fieldName = field;

                if (!mergeField.Contains(".notify")
                    && !mergeField.Contains(".color")
                    && !mergeField.Contains("import_ccode")
                    && !mergeField.Contains(".private"))
                {
                    // Labels are made readable: "_dtg" becomes "_date time" before underscores
                    // turn into spaces, so "created_dtg" shows as "created date time". The whole
                    // names dtg, dob and invoice name are renamed afterwards, so "invoice_name"
                    // shows as "company name".
                    fieldName = fieldName.Replace("_dtg", "_date time");
                    fieldName = fieldName.Replace("_", " ");

                    if (fieldName.Equals("dtg"))
                    {
                        fieldName = "date time";
                    }
                    if (fieldName.Equals("dob"))
                    {
                        fieldName = "birth date";
                    }
                    if (fieldName.Equals("invoice name"))
                    {
                        fieldName = "company name";
                    }

                    NameValuePair item = new NameValuePair();
                    item.Name = fieldName;
                    item.Value = mergeField;
                    lstFields.Items.Add(item);
                }
            }

            // Sorting is turned on after all items are added, so the shown order does not depend
            // on the Hashtable's key order.
            this.lstFields.Sorted = true;
        }

        /// <summary>
        /// Fills lstFields with fixed system tokens that already carry their &lt;&lt; &gt;&gt;
        /// brackets, so InsertField types them as they are.
        /// </summary>
        private void ProcessSystemFields()
        {
            this.lstFields.Items.Clear();
            this.lstFields.DisplayMember = "Name";
            this.lstFields.ValueMember = "Value";

            NameValuePair item0 = new NameValuePair();
            item0.Name = "Date";
            item0.Value = "<<date>>";
            this.lstFields.Items.Add(item0);

            NameValuePair item1 = new NameValuePair();
            item1.Name = "Time";
            item1.Value = "<<time>>";
            this.lstFields.Items.Add(item1);

            NameValuePair item2 = new NameValuePair();
            item2.Name = "Date and Time";
            item2.Value = "<<datetime>>";
            this.lstFields.Items.Add(item2);

            NameValuePair item3 = new NameValuePair();
            item3.Name = "Page Break";
            item3.Value = "<<pageBreak>>";
            this.lstFields.Items.Add(item3);

            NameValuePair item4 = new NameValuePair();
            item4.Name = "Page Break Not Last";
            item4.Value = "<<pageBreakNotLast>>";
            this.lstFields.Items.Add(item4);

            NameValuePair item5 = new NameValuePair();
            item5.Name = "Column Break";
            item5.Value = "<<columnBreak>>";
            this.lstFields.Items.Add(item5);

            NameValuePair item6 = new NameValuePair();
            item6.Name = "Column Break Not Last";
            item6.Value = "<<columnBreakNotLast>>";
            this.lstFields.Items.Add(item6);

            NameValuePair item7 = new NameValuePair();
            item7.Name = "User ID";
            item7.Value = "<<userid>>";
            this.lstFields.Items.Add(item7);

            NameValuePair item8 = new NameValuePair();
            item8.Name = "User Name";
            item8.Value = "<<username>>";
            this.lstFields.Items.Add(item8);

            NameValuePair item9 = new NameValuePair();
            item9.Name = "Use Phone Number";
            item9.Value = "<<userphone>>";
            this.lstFields.Items.Add(item9);

            NameValuePair item10 = new NameValuePair();
            item10.Name = "User Cell Phone";
            item10.Value = "<<usercell>>";
            this.lstFields.Items.Add(item10);

            NameValuePair item11 = new NameValuePair();
            item11.Name = "User Email";
            item11.Value = "<<useremail>>";
            this.lstFields.Items.Add(item11);

            NameValuePair item12 = new NameValuePair();
            item12.Name = "User State Bar Number";
            item12.Value = "<<userstatebar>>";
            this.lstFields.Items.Add(item12);

            NameValuePair item13 = new NameValuePair();
            item13.Name = "User Address: Line1";
            item13.Value = "<<useraddress>>";
            this.lstFields.Items.Add(item13);

            NameValuePair item14 = new NameValuePair();
            item14.Name = "User Address: Line2";
            item14.Value = "<<useraddress2>>";
            this.lstFields.Items.Add(item14);

            NameValuePair item15 = new NameValuePair();
            item15.Name = "User Address: City";
            item15.Value = "<<usercity>>";
            this.lstFields.Items.Add(item15);

            NameValuePair item16 = new NameValuePair();
            item16.Name = "User Address: State";
            item16.Value = "<<userstate>>";
            this.lstFields.Items.Add(item16);

            NameValuePair item17 = new NameValuePair();
            item17.Name = "User Address: Zip";
            item17.Value = "<<userzip>>";
            this.lstFields.Items.Add(item17);

            NameValuePair item18 = new NameValuePair();
            item18.Name = "User Employee Number";
            item18.Value = "<<useremployeenumber>>";
            this.lstFields.Items.Add(item18);

            NameValuePair item19 = new NameValuePair();
            item19.Name = "User Title";
            item19.Value = "<<usertitle>>";
            this.lstFields.Items.Add(item19);

            this.lstFields.Sorted = true;
        }

        /// <summary>
        /// Each matter type pick sets the guid and requests that type's matter fields. The answer
        /// replaces _matterMergeFields, so matter fields are not cached per type.
        /// </summary>
        private void cbMatterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedMatterTypeGuid = ((NameValuePair)this.cbMatterType.SelectedItem).Value;
            GetMergeFields("mat", "");
        }

        /// <summary>
        /// Only toggles the flag and the operator and value controls. The chosen operator and the
        /// typed value are kept while the box is unchecked and are reused when it is checked again.
        /// </summary>
        private void cbCondition_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbCondition.Checked)
            {
                _bConditionalStmt = true;
                this.lblConditionValue.Visible = true;
                this.txtConditionValue.Visible = true;
                this.cmConditions.Visible = true;
            }
            else
            {
                _bConditionalStmt = false;
                this.lblConditionValue.Visible = false;
                this.txtConditionValue.Visible = false;
                this.cmConditions.Visible = false;
            }
        }

        private void cmConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the operator text for InsertField to place between the field name and the
            // value.
            condition = cmConditions.SelectedItem.ToString();
        }

        /// <summary>
        /// A chosen contract type shows that type's contract detail fields, fetched once per type
        /// guid. The blank entry shows the contract fields again.
        /// </summary>
        private void cbContractType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string contractType = ((NameValuePair)this.cbContractType.SelectedItem).Value;

            // An empty Value means the blank entry was picked.
            if(contractType.Length > 0)
            {
                if (_contractDetailMergeFields == null)
                {
                    GetMergeFields("ctd", contractType);
                }
                else
                {
                    // A cache hit lists the stored detail record and returns without sending a
                    // request.
                    foreach (string selectedType in _contractDetailMergeFields.Keys)
                    {
                        if (selectedType.Equals(contractType))
                        {
                            Hashtable result = (Hashtable)_contractDetailMergeFields[contractType];
                            ProcessMergeFields(result);
                            return;
                        }
                    }

                    GetMergeFields("ctd", contractType);
                }
            }
            else
            {
                // Falls back to the general contract fields, from the cache when present or else
                // fetched.
                if (_contractMergeFields != null && _contractMergeFields.Count > 0)
                {
                    ProcessMergeFields(_contractMergeFields);
                }
                else
                {
                    GetMergeFields("crt", "");
                }
            }
        }
    }
}
