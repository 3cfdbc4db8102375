namespace QuateVo
{
    partial class OpenFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenFile));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmbFileList = new System.Windows.Forms.ComboBox();
            this.gridRevisionList = new System.Windows.Forms.DataGridView();
            this.Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Memo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bates = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Owner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckinDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbContractList = new System.Windows.Forms.ComboBox();
            this.lblContract = new System.Windows.Forms.Label();
            this.lblSubtype = new System.Windows.Forms.Label();
            this.cbDocSubTypeList = new System.Windows.Forms.ComboBox();
            this.cbDocTypeList = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.btnMatterInfo = new System.Windows.Forms.Button();
            this.cbMatterList = new System.Windows.Forms.ComboBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRevisionList)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblVersion);
            this.groupBox1.Controls.Add(this.cmbFileList);
            this.groupBox1.Controls.Add(this.gridRevisionList);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbContractList);
            this.groupBox1.Controls.Add(this.lblContract);
            this.groupBox1.Controls.Add(this.lblSubtype);
            this.groupBox1.Controls.Add(this.cbDocSubTypeList);
            this.groupBox1.Controls.Add(this.cbDocTypeList);
            this.groupBox1.Controls.Add(this.lblType);
            this.groupBox1.Controls.Add(this.btnMatterInfo);
            this.groupBox1.Controls.Add(this.cbMatterList);
            this.groupBox1.Controls.Add(this.lblTitle);
            this.groupBox1.Controls.Add(this.btnOpen);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(674, 419);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Open Files Related to Matter";
            // 
            // lblVersion
            // 
            this.lblVersion.AllowDrop = true;
            this.lblVersion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(8, 231);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblVersion.Size = new System.Drawing.Size(107, 13);
            this.lblVersion.TabIndex = 10;
            this.lblVersion.Text = "Select a Revision";
            this.lblVersion.Visible = false;
            // 
            // cmbFileList
            // 
            this.cmbFileList.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbFileList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            this.cmbFileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileList.Enabled = false;
            this.cmbFileList.FormattingEnabled = true;
            this.cmbFileList.Location = new System.Drawing.Point(8, 192);
            this.cmbFileList.Margin = new System.Windows.Forms.Padding(5, 5, 3, 5);
            this.cmbFileList.Name = "cmbFileList";
            this.cmbFileList.Size = new System.Drawing.Size(647, 21);
            this.cmbFileList.TabIndex = 7;
            this.cmbFileList.SelectedIndexChanged += new System.EventHandler(this.cmbFileList_SelectedIndexChanged);
            this.cmbFileList.Enter += new System.EventHandler(this.cmbFileList_Enter);
            // 
            // gridRevisionList
            // 
            this.gridRevisionList.AllowUserToAddRows = false;
            this.gridRevisionList.AllowUserToDeleteRows = false;
            this.gridRevisionList.AllowUserToOrderColumns = true;
            this.gridRevisionList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRevisionList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filename,
            this.Memo,
            this.Bates,
            this.Owner,
            this.CheckinDate,
            this.FileDate});
            this.gridRevisionList.Enabled = false;
            this.gridRevisionList.Location = new System.Drawing.Point(9, 254);
            this.gridRevisionList.Margin = new System.Windows.Forms.Padding(5, 5, 3, 5);
            this.gridRevisionList.MultiSelect = false;
            this.gridRevisionList.Name = "gridRevisionList";
            this.gridRevisionList.ReadOnly = true;
            this.gridRevisionList.RowTemplate.Height = 24;
            this.gridRevisionList.RowTemplate.ReadOnly = true;
            this.gridRevisionList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRevisionList.Size = new System.Drawing.Size(646, 109);
            this.gridRevisionList.TabIndex = 25;
            this.gridRevisionList.Visible = false;
            // 
            // Filename
            // 
            this.Filename.DataPropertyName = "Filename";
            this.Filename.HeaderText = "Filename";
            this.Filename.Name = "Filename";
            this.Filename.ReadOnly = true;
            this.Filename.Width = 82;
            // 
            // Memo
            // 
            this.Memo.DataPropertyName = "FileDescription";
            this.Memo.HeaderText = "Memo";
            this.Memo.Name = "Memo";
            this.Memo.ReadOnly = true;
            this.Memo.Width = 65;
            // 
            // Bates
            // 
            this.Bates.DataPropertyName = "BatesStamp";
            this.Bates.HeaderText = "Bates";
            this.Bates.Name = "Bates";
            this.Bates.ReadOnly = true;
            this.Bates.Width = 64;
            // 
            // Owner
            // 
            this.Owner.DataPropertyName = "StaffName";
            this.Owner.HeaderText = "Owner";
            this.Owner.Name = "Owner";
            this.Owner.ReadOnly = true;
            this.Owner.Width = 68;
            // 
            // CheckinDate
            // 
            this.CheckinDate.DataPropertyName = "CheckinTimeStampString";
            this.CheckinDate.HeaderText = "CheckInDate";
            this.CheckinDate.Name = "CheckinDate";
            this.CheckinDate.ReadOnly = true;
            this.CheckinDate.Width = 106;
            // 
            // FileDate
            // 
            this.FileDate.DataPropertyName = "LastUpdateTimestampString";
            this.FileDate.HeaderText = "FileDate";
            this.FileDate.Name = "FileDate";
            this.FileDate.ReadOnly = true;
            this.FileDate.Width = 79;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 169);
            this.label1.Margin = new System.Windows.Forms.Padding(5);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(328, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select File (email attachments are excluded from the list)";
            // 
            // cmbContractList
            // 
            this.cmbContractList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbContractList.DisplayMember = "\"\"";
            this.cmbContractList.FormattingEnabled = true;
            this.cmbContractList.Location = new System.Drawing.Point(76, 124);
            this.cmbContractList.Name = "cmbContractList";
            this.cmbContractList.Size = new System.Drawing.Size(579, 21);
            this.cmbContractList.TabIndex = 6;
            this.toolTip1.SetToolTip(this.cmbContractList, "Filter matter documents to the selected contract only");
            this.cmbContractList.Visible = false;
            this.cmbContractList.SelectedIndexChanged += new System.EventHandler(this.cmbContractList_SelectedIndexChanged);
            // 
            // lblContract
            // 
            this.lblContract.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblContract.AutoSize = true;
            this.lblContract.Location = new System.Drawing.Point(8, 119);
            this.lblContract.Margin = new System.Windows.Forms.Padding(5);
            this.lblContract.Name = "lblContract";
            this.lblContract.Size = new System.Drawing.Size(55, 26);
            this.lblContract.TabIndex = 0;
            this.lblContract.Text = "Select \r\nContract";
            this.lblContract.Visible = false;
            // 
            // lblSubtype
            // 
            this.lblSubtype.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSubtype.AutoSize = true;
            this.lblSubtype.Location = new System.Drawing.Point(334, 80);
            this.lblSubtype.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblSubtype.Name = "lblSubtype";
            this.lblSubtype.Size = new System.Drawing.Size(64, 26);
            this.lblSubtype.TabIndex = 0;
            this.lblSubtype.Text = "Document\r\nSubtype";
            this.lblSubtype.Visible = false;
            // 
            // cbDocSubTypeList
            // 
            this.cbDocSubTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocSubTypeList.Location = new System.Drawing.Point(401, 82);
            this.cbDocSubTypeList.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.cbDocSubTypeList.Name = "cbDocSubTypeList";
            this.cbDocSubTypeList.Size = new System.Drawing.Size(254, 21);
            this.cbDocSubTypeList.TabIndex = 4;
            this.cbDocSubTypeList.Visible = false;
            this.cbDocSubTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocSubTypeList_SelectedIndexChanged);
            // 
            // cbDocTypeList
            // 
            this.cbDocTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocTypeList.Location = new System.Drawing.Point(78, 82);
            this.cbDocTypeList.Name = "cbDocTypeList";
            this.cbDocTypeList.Size = new System.Drawing.Size(246, 21);
            this.cbDocTypeList.TabIndex = 3;
            this.cbDocTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocTypeList_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(8, 77);
            this.lblType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblType.MaximumSize = new System.Drawing.Size(200, 30);
            this.lblType.MinimumSize = new System.Drawing.Size(50, 20);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(64, 26);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Document\r\nType";
            // 
            // btnMatterInfo
            // 
            this.btnMatterInfo.AutoEllipsis = true;
            this.btnMatterInfo.Enabled = false;
            this.btnMatterInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnMatterInfo.Image")));
            this.btnMatterInfo.Location = new System.Drawing.Point(631, 43);
            this.btnMatterInfo.Name = "btnMatterInfo";
            this.btnMatterInfo.Size = new System.Drawing.Size(24, 23);
            this.btnMatterInfo.TabIndex = 2;
            this.btnMatterInfo.UseVisualStyleBackColor = true;
            this.btnMatterInfo.Click += new System.EventHandler(this.btnMatterInfo_Click);
            // 
            // cbMatterList
            // 
            this.cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbMatterList.Location = new System.Drawing.Point(11, 42);
            this.cbMatterList.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.cbMatterList.Name = "cbMatterList";
            this.cbMatterList.Size = new System.Drawing.Size(614, 21);
            this.cbMatterList.TabIndex = 1;
            this.cbMatterList.SelectedIndexChanged += new System.EventHandler(this.cbMatterList_SelectedIndexChanged);
            this.cbMatterList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.cbMatterList_PreviewKeyDown);
            this.cbMatterList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbMatterList_KeyUp);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(8, 21);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(314, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Type keyword and hit \"Enter\" key to search for matter";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(116, 384);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(131, 23);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(403, 383);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(131, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // OpenFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(698, 445);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OpenFile";
            this.Text = "Open File From MilaNix Server";
            this.Load += new System.EventHandler(this.OpenFile_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRevisionList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbContractList;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ComboBox cbMatterList;
        private System.Windows.Forms.Button btnMatterInfo;
        public System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbDocTypeList;
        public System.Windows.Forms.Label lblSubtype;
        private System.Windows.Forms.ComboBox cbDocSubTypeList;
        private System.Windows.Forms.Label lblContract;
        private System.Windows.Forms.Label lblVersion;
        public System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.DataGridView gridRevisionList;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn Memo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Bates;
        private System.Windows.Forms.DataGridViewTextBoxColumn Owner;
        private System.Windows.Forms.DataGridViewTextBoxColumn CheckinDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileDate;
        private System.Windows.Forms.ComboBox cmbFileList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
    }
}
