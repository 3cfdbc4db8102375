namespace QuateVo
{
    partial class DocumentTemplate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTemplate));
            this.lblTable = new System.Windows.Forms.Label();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.cbTableList = new System.Windows.Forms.ComboBox();
            this.lblField = new System.Windows.Forms.Label();
            this.lstFields = new System.Windows.Forms.ListBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lblRole = new System.Windows.Forms.Label();
            this.cbRoles = new System.Windows.Forms.ComboBox();
            this.lblMatterType = new System.Windows.Forms.Label();
            this.cbMatterType = new System.Windows.Forms.ComboBox();
            this.cbCondition = new System.Windows.Forms.CheckBox();
            this.cmConditions = new System.Windows.Forms.ComboBox();
            this.txtConditionValue = new System.Windows.Forms.TextBox();
            this.lblConditionValue = new System.Windows.Forms.Label();
            this.cbContractType = new System.Windows.Forms.ComboBox();
            this.lblContractType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTable.Location = new System.Drawing.Point(5, 36);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(57, 13);
            this.lblTable.TabIndex = 0;
            this.lblTable.Text = "Category";
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstruction.Location = new System.Drawing.Point(5, 9);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(218, 13);
            this.lblInstruction.TabIndex = 1;
            this.lblInstruction.Text = "Select fields to  merge into document";
            this.lblInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbTableList
            // 
            this.cbTableList.DisplayMember = "\"\"";
            this.cbTableList.FormattingEnabled = true;
            this.cbTableList.Location = new System.Drawing.Point(103, 33);
            this.cbTableList.Name = "cbTableList";
            this.cbTableList.Size = new System.Drawing.Size(307, 21);
            this.cbTableList.TabIndex = 2;
            this.cbTableList.SelectedIndexChanged += new System.EventHandler(this.cbTableList_SelectedIndexChanged);
            // 
            // lblField
            // 
            this.lblField.AutoSize = true;
            this.lblField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblField.Location = new System.Drawing.Point(5, 101);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(40, 13);
            this.lblField.TabIndex = 3;
            this.lblField.Text = "Fields";
            // 
            // lstFields
            // 
            this.lstFields.DisplayMember = "\"\"";
            this.lstFields.FormattingEnabled = true;
            this.lstFields.Location = new System.Drawing.Point(103, 101);
            this.lstFields.Name = "lstFields";
            this.lstFields.Size = new System.Drawing.Size(307, 238);
            this.lstFields.TabIndex = 4;
            this.lstFields.DoubleClick += new System.EventHandler(this.lstFields_DoubleClick);
            // 
            // btnInsert
            // 
            this.btnInsert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInsert.Location = new System.Drawing.Point(136, 386);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(122, 23);
            this.btnInsert.TabIndex = 5;
            this.btnInsert.Text = "Insert Field";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // lblRole
            // 
            this.lblRole.AutoSize = true;
            this.lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRole.Location = new System.Drawing.Point(5, 60);
            this.lblRole.Name = "lblRole";
            this.lblRole.Size = new System.Drawing.Size(77, 13);
            this.lblRole.TabIndex = 6;
            this.lblRole.Text = "Relationship";
            this.lblRole.Visible = false;
            // 
            // cbRoles
            // 
            this.cbRoles.DisplayMember = "\"\"";
            this.cbRoles.FormattingEnabled = true;
            this.cbRoles.Location = new System.Drawing.Point(103, 60);
            this.cbRoles.Name = "cbRoles";
            this.cbRoles.Size = new System.Drawing.Size(307, 21);
            this.cbRoles.TabIndex = 7;
            this.cbRoles.Visible = false;
            this.cbRoles.SelectedIndexChanged += new System.EventHandler(this.cbRoles_SelectedIndexChanged);
            // 
            // lblMatterType
            // 
            this.lblMatterType.AutoSize = true;
            this.lblMatterType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMatterType.Location = new System.Drawing.Point(7, 60);
            this.lblMatterType.Name = "lblMatterType";
            this.lblMatterType.Size = new System.Drawing.Size(75, 13);
            this.lblMatterType.TabIndex = 8;
            this.lblMatterType.Text = "Matter Type";
            this.lblMatterType.Visible = false;
            // 
            // cbMatterType
            // 
            this.cbMatterType.DisplayMember = "\"\"";
            this.cbMatterType.FormattingEnabled = true;
            this.cbMatterType.Location = new System.Drawing.Point(103, 60);
            this.cbMatterType.Name = "cbMatterType";
            this.cbMatterType.Size = new System.Drawing.Size(307, 21);
            this.cbMatterType.TabIndex = 9;
            this.cbMatterType.Visible = false;
            this.cbMatterType.SelectedIndexChanged += new System.EventHandler(this.cbMatterType_SelectedIndexChanged);
            // 
            // cbCondition
            // 
            this.cbCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCondition.Location = new System.Drawing.Point(8, 349);
            this.cbCondition.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbCondition.Name = "cbCondition";
            this.cbCondition.Size = new System.Drawing.Size(140, 20);
            this.cbCondition.TabIndex = 10;
            this.cbCondition.Text = "Conditionl Statement";
            this.cbCondition.UseVisualStyleBackColor = true;
            this.cbCondition.CheckedChanged += new System.EventHandler(this.cbCondition_CheckedChanged);
            // 
            // cmConditions
            // 
            this.cmConditions.FormattingEnabled = true;
            this.cmConditions.Items.AddRange(new object[] {
            ">",
            ">=",
            "=",
            "<=",
            "<",
            "!="});
            this.cmConditions.Location = new System.Drawing.Point(141, 348);
            this.cmConditions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmConditions.Name = "cmConditions";
            this.cmConditions.Size = new System.Drawing.Size(82, 21);
            this.cmConditions.TabIndex = 11;
            this.cmConditions.Visible = false;
            this.cmConditions.SelectedIndexChanged += new System.EventHandler(this.cmConditions_SelectedIndexChanged);
            // 
            // txtConditionValue
            // 
            this.txtConditionValue.Location = new System.Drawing.Point(304, 352);
            this.txtConditionValue.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtConditionValue.Name = "txtConditionValue";
            this.txtConditionValue.Size = new System.Drawing.Size(90, 20);
            this.txtConditionValue.TabIndex = 12;
            this.txtConditionValue.Visible = false;
            // 
            // lblConditionValue
            // 
            this.lblConditionValue.AutoSize = true;
            this.lblConditionValue.Location = new System.Drawing.Point(240, 352);
            this.lblConditionValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblConditionValue.Name = "lblConditionValue";
            this.lblConditionValue.Size = new System.Drawing.Size(60, 13);
            this.lblConditionValue.TabIndex = 13;
            this.lblConditionValue.Text = "enter value";
            this.lblConditionValue.Visible = false;
            // 
            // cbContractType
            // 
            this.cbContractType.DisplayMember = "\"\"";
            this.cbContractType.FormattingEnabled = true;
            this.cbContractType.Location = new System.Drawing.Point(103, 60);
            this.cbContractType.Name = "cbContractType";
            this.cbContractType.Size = new System.Drawing.Size(307, 21);
            this.cbContractType.TabIndex = 14;
            this.cbContractType.Visible = false;
            this.cbContractType.SelectedIndexChanged += new System.EventHandler(this.cbContractType_SelectedIndexChanged);
            // 
            // lblContractType
            // 
            this.lblContractType.AutoSize = true;
            this.lblContractType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContractType.Location = new System.Drawing.Point(5, 60);
            this.lblContractType.Name = "lblContractType";
            this.lblContractType.Size = new System.Drawing.Size(87, 13);
            this.lblContractType.TabIndex = 15;
            this.lblContractType.Text = "Contract Type";
            this.lblContractType.Visible = false;
            // 
            // DocumentTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 424);
            this.Controls.Add(this.lblContractType);
            this.Controls.Add(this.cbContractType);
            this.Controls.Add(this.lblConditionValue);
            this.Controls.Add(this.txtConditionValue);
            this.Controls.Add(this.cmConditions);
            this.Controls.Add(this.cbCondition);
            this.Controls.Add(this.cbMatterType);
            this.Controls.Add(this.lblMatterType);
            this.Controls.Add(this.cbRoles);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.cbTableList);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.lblTable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DocumentTemplate";
            this.Text = "MilaNix Document Assembly";
            this.Load += new System.EventHandler(this.DocumentTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.ComboBox cbTableList;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.ListBox lstFields;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.ComboBox cbRoles;
        private System.Windows.Forms.Label lblMatterType;
        private System.Windows.Forms.ComboBox cbMatterType;
        private System.Windows.Forms.CheckBox cbCondition;
        private System.Windows.Forms.ComboBox cmConditions;
        private System.Windows.Forms.TextBox txtConditionValue;
        private System.Windows.Forms.Label lblConditionValue;
        private System.Windows.Forms.ComboBox cbContractType;
        private System.Windows.Forms.Label lblContractType;
    }
}
