namespace QuateVo
{
    partial class UploadFileSetting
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
            this.lblFilename = new System.Windows.Forms.Label();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cbMatterList = new System.Windows.Forms.ComboBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbDocTypeList = new System.Windows.Forms.ComboBox();
            this.lblSubtype = new System.Windows.Forms.Label();
            this.cbDocSubTypeList = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Location = new System.Drawing.Point(12, 15);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(23, 13);
            this.lblFilename.TabIndex = 0;
            this.lblFilename.Text = "File";
            // 
            // txtFilename
            // 
            this.txtFilename.Location = new System.Drawing.Point(90, 12);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(480, 20);
            this.txtFilename.TabIndex = 0;
            this.txtFilename.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 45);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(268, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Type keyword and hit \"Enter\" key to search for matter";
            // 
            // cbMatterList
            // 
            this.cbMatterList.Location = new System.Drawing.Point(15, 64);
            this.cbMatterList.Name = "cbMatterList";
            this.cbMatterList.Size = new System.Drawing.Size(555, 21);
            this.cbMatterList.TabIndex = 1;
            this.cbMatterList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbMatterList_KeyUp);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 100);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(90, 97);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(480, 20);
            this.txtDescription.TabIndex = 2;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 132);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(56, 26);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Document\r\nType";
            // 
            // cbDocTypeList
            // 
            this.cbDocTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocTypeList.Location = new System.Drawing.Point(90, 135);
            this.cbDocTypeList.Name = "cbDocTypeList";
            this.cbDocTypeList.Size = new System.Drawing.Size(200, 21);
            this.cbDocTypeList.TabIndex = 3;
            this.cbDocTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocTypeList_SelectedIndexChanged);
            // 
            // lblSubtype
            // 
            this.lblSubtype.AutoSize = true;
            this.lblSubtype.Location = new System.Drawing.Point(300, 132);
            this.lblSubtype.Name = "lblSubtype";
            this.lblSubtype.Size = new System.Drawing.Size(56, 26);
            this.lblSubtype.TabIndex = 0;
            this.lblSubtype.Text = "Document\r\nSubtype";
            this.lblSubtype.Visible = false;
            // 
            // cbDocSubTypeList
            // 
            this.cbDocSubTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocSubTypeList.Location = new System.Drawing.Point(370, 135);
            this.cbDocSubTypeList.Name = "cbDocSubTypeList";
            this.cbDocSubTypeList.Size = new System.Drawing.Size(200, 21);
            this.cbDocSubTypeList.TabIndex = 4;
            this.cbDocSubTypeList.Visible = false;
            this.cbDocSubTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocSubTypeList_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(150, 180);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(330, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UploadFileSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 217);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbDocSubTypeList);
            this.Controls.Add(this.lblSubtype);
            this.Controls.Add(this.cbDocTypeList);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cbMatterList);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtFilename);
            this.Controls.Add(this.lblFilename);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadFileSetting";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save File to MilaNix Server";
            this.Load += new System.EventHandler(this.UploadFileSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ComboBox cbMatterList;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbDocTypeList;
        private System.Windows.Forms.Label lblSubtype;
        private System.Windows.Forms.ComboBox cbDocSubTypeList;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
