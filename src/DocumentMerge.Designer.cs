namespace QuateVo
{
    partial class DocumentMerge
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentMerge));
            this.lblTable = new System.Windows.Forms.Label();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.cbTemplateList = new System.Windows.Forms.ComboBox();
            this.lblField = new System.Windows.Forms.Label();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.cbMatterList = new System.Windows.Forms.ComboBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cbDocTypeList = new System.Windows.Forms.ComboBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.btnMatterInfo = new System.Windows.Forms.Button();
            this.lblForm = new System.Windows.Forms.Label();
            this.cmbFormList = new System.Windows.Forms.ComboBox();
            this.lblContract = new System.Windows.Forms.Label();
            this.cmbContractList = new System.Windows.Forms.ComboBox();
            this.lblContactType = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.cmbPartyTypes = new System.Windows.Forms.ComboBox();
            this.cmbContactList = new System.Windows.Forms.ComboBox();
            this.lblOption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(12, 68);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(84, 13);
            this.lblTable.TabIndex = 0;
            this.lblTable.Text = "Select Template";
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Location = new System.Drawing.Point(12, 9);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(424, 13);
            this.lblInstruction.TabIndex = 1;
            this.lblInstruction.Text = "Select a template, matter with optional contact, form or contract to generate a document.";
            // 
            // cbTemplateList
            // 
            this.cbTemplateList.DisplayMember = "\"\"";
            this.cbTemplateList.FormattingEnabled = true;
            this.cbTemplateList.Location = new System.Drawing.Point(115, 65);
            this.cbTemplateList.Name = "cbTemplateList";
            this.cbTemplateList.Size = new System.Drawing.Size(282, 21);
            this.cbTemplateList.TabIndex = 2;
            this.cbTemplateList.SelectedIndexChanged += new System.EventHandler(this.cbTemplateList_SelectedIndexChanged);
            // 
            // lblField
            // 
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(13, 114);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(70, 13);
            this.lblField.TabIndex = 3;
            this.lblField.Text = "Select Matter";
            // 
            // btnGenerate
            // 
            this.btnGenerate.Enabled = false;
            this.btnGenerate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGenerate.Location = new System.Drawing.Point(180, 315);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(119, 23);
            this.btnGenerate.TabIndex = 5;
            this.btnGenerate.Text = "Generate Document";
            this.btnGenerate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // cbMatterList
            // 
            this.cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cbMatterList.DisplayMember = "\"\"";
            this.cbMatterList.FormattingEnabled = true;
            this.cbMatterList.Location = new System.Drawing.Point(115, 111);
            this.cbMatterList.Name = "cbMatterList";
            this.cbMatterList.Size = new System.Drawing.Size(282, 21);
            this.cbMatterList.TabIndex = 6;
            this.cbMatterList.SelectedIndexChanged += new System.EventHandler(this.cbMatterList_SelectedIndexChanged);
            this.cbMatterList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.cbMatterList_PreviewKeyDown);
            this.cbMatterList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbMatterList_KeyUp);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(114, 95);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(261, 13);
            this.lblTitle.TabIndex = 7;
            this.lblTitle.Text = "Type keyword and hit \"Enter\" key to search for matter";
            // 
            // cbDocTypeList
            // 
            this.cbDocTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocTypeList.Location = new System.Drawing.Point(115, 33);
            this.cbDocTypeList.Name = "cbDocTypeList";
            this.cbDocTypeList.Size = new System.Drawing.Size(283, 21);
            this.cbDocTypeList.TabIndex = 9;
            this.cbDocTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocTypeList_SelectedIndexChanged);
            // 
            // lblTemplate
            // 
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(12, 36);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(64, 13);
            this.lblTemplate.TabIndex = 14;
            this.lblTemplate.Text = "Select Type";
            // 
            // btnMatterInfo
            // 
            this.btnMatterInfo.AutoEllipsis = true;
            this.btnMatterInfo.Enabled = false;
            this.btnMatterInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnMatterInfo.Image")));
            this.btnMatterInfo.Location = new System.Drawing.Point(401, 111);
            this.btnMatterInfo.Name = "btnMatterInfo";
            this.btnMatterInfo.Size = new System.Drawing.Size(24, 23);
            this.btnMatterInfo.TabIndex = 27;
            this.btnMatterInfo.UseVisualStyleBackColor = true;
            this.btnMatterInfo.Click += new System.EventHandler(this.btnMatterInfo_Click);
            // 
            // lblForm
            // 
            this.lblForm.AutoSize = true;
            this.lblForm.Location = new System.Drawing.Point(13, 255);
            this.lblForm.Name = "lblForm";
            this.lblForm.Size = new System.Drawing.Size(63, 13);
            this.lblForm.TabIndex = 28;
            this.lblForm.Text = "Select Form";
            this.lblForm.Visible = false;
            // 
            // cmbFormList
            // 
            this.cmbFormList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbFormList.DisplayMember = "\"\"";
            this.cmbFormList.FormattingEnabled = true;
            this.cmbFormList.Location = new System.Drawing.Point(114, 252);
            this.cmbFormList.Name = "cmbFormList";
            this.cmbFormList.Size = new System.Drawing.Size(282, 21);
            this.cmbFormList.TabIndex = 29;
            this.cmbFormList.Visible = false;
            this.cmbFormList.SelectedIndexChanged += new System.EventHandler(this.cmbFormList_SelectedIndexChanged);
            // 
            // lblContract
            // 
            this.lblContract.AutoSize = true;
            this.lblContract.Location = new System.Drawing.Point(12, 285);
            this.lblContract.Name = "lblContract";
            this.lblContract.Size = new System.Drawing.Size(80, 13);
            this.lblContract.TabIndex = 30;
            this.lblContract.Text = "Select Contract";
            this.lblContract.Visible = false;
            // 
            // cmbContractList
            // 
            this.cmbContractList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbContractList.DisplayMember = "\"\"";
            this.cmbContractList.FormattingEnabled = true;
            this.cmbContractList.Location = new System.Drawing.Point(114, 282);
            this.cmbContractList.Name = "cmbContractList";
            this.cmbContractList.Size = new System.Drawing.Size(283, 21);
            this.cmbContractList.TabIndex = 31;
            this.cmbContractList.Visible = false;
            this.cmbContractList.SelectedIndexChanged += new System.EventHandler(this.cmbContractList_SelectedIndexChanged);
            // 
            // lblContactType
            // 
            this.lblContactType.AutoSize = true;
            this.lblContactType.Location = new System.Drawing.Point(13, 191);
            this.lblContactType.Name = "lblContactType";
            this.lblContactType.Size = new System.Drawing.Size(72, 13);
            this.lblContactType.TabIndex = 32;
            this.lblContactType.Text = "Specific Party";
            this.lblContactType.Visible = false;
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Location = new System.Drawing.Point(12, 223);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(77, 13);
            this.lblContact.TabIndex = 33;
            this.lblContact.Text = "Select Contact";
            this.lblContact.Visible = false;
            // 
            // cmbPartyTypes
            // 
            this.cmbPartyTypes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbPartyTypes.DisplayMember = "\"\"";
            this.cmbPartyTypes.FormattingEnabled = true;
            this.cmbPartyTypes.Location = new System.Drawing.Point(115, 188);
            this.cmbPartyTypes.Name = "cmbPartyTypes";
            this.cmbPartyTypes.Size = new System.Drawing.Size(283, 21);
            this.cmbPartyTypes.TabIndex = 34;
            this.cmbPartyTypes.Visible = false;
            this.cmbPartyTypes.SelectedIndexChanged += new System.EventHandler(this.cmbPartyTypes_SelectedIndexChanged);
            // 
            // cmbContactList
            // 
            this.cmbContactList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbContactList.DisplayMember = "\"\"";
            this.cmbContactList.FormattingEnabled = true;
            this.cmbContactList.Location = new System.Drawing.Point(114, 220);
            this.cmbContactList.Name = "cmbContactList";
            this.cmbContactList.Size = new System.Drawing.Size(283, 21);
            this.cmbContactList.TabIndex = 35;
            this.cmbContactList.Visible = false;
            this.cmbContactList.SelectedIndexChanged += new System.EventHandler(this.cmbContactList_SelectedIndexChanged);
            // 
            // lblOption
            // 
            this.lblOption.AutoSize = true;
            this.lblOption.Location = new System.Drawing.Point(12, 162);
            this.lblOption.Name = "lblOption";
            this.lblOption.Size = new System.Drawing.Size(413, 13);
            this.lblOption.TabIndex = 36;
            this.lblOption.Text = "OPTIONAL: Select a specific party, contact, form or contract if the template requires it.";
            this.lblOption.Visible = false;
            // 
            // DocumentMerge
            // 
            this.AcceptButton = this.btnGenerate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 350);
            this.Controls.Add(this.lblOption);
            this.Controls.Add(this.cmbContactList);
            this.Controls.Add(this.cmbPartyTypes);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.lblContactType);
            this.Controls.Add(this.cmbContractList);
            this.Controls.Add(this.lblContract);
            this.Controls.Add(this.cmbFormList);
            this.Controls.Add(this.lblForm);
            this.Controls.Add(this.btnMatterInfo);
            this.Controls.Add(this.lblTemplate);
            this.Controls.Add(this.cbDocTypeList);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.cbMatterList);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.cbTemplateList);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.lblTable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DocumentMerge";
            this.Text = "MilaNix Document Assembly";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DocumentMerge_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.ComboBox cbTemplateList;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.ComboBox cbMatterList;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbContactList;
        private System.Windows.Forms.ComboBox cbDocTypeList;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.Button btnMatterInfo;
        private System.Windows.Forms.Label lblForm;
        private System.Windows.Forms.ComboBox cmbFormList;
        private System.Windows.Forms.Label lblContract;
        private System.Windows.Forms.ComboBox cmbContractList;
        private System.Windows.Forms.Label lblContactType;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.ComboBox cmbPartyTypes;
        private System.Windows.Forms.ComboBox cmbContactList;
        private System.Windows.Forms.Label lblOption;
    }
}
