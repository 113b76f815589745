namespace AlbeZo.WelteDor.Manager
{
    partial class ManualNewGame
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cboRating = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkManualOnly = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtProductName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtInternalName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtGamePath = new System.Windows.Forms.TextBox();
            this.btnPathSearch = new System.Windows.Forms.Button();
            this.m_bannerImage = new System.Windows.Forms.PictureBox();
            this.m_lblSeparator = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.rdoSelectByGameFile = new System.Windows.Forms.RadioButton();
            this.rdoSelectByGameDirectory = new System.Windows.Forms.RadioButton();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bannerImage)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(278, 349);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 33;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(359, 349);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cboRating);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.chkManualOnly);
            this.groupBox3.Location = new System.Drawing.Point(12, 271);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(422, 50);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Supply a Rating";
            // 
            // cboRating
            // 
            this.cboRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRating.FormattingEnabled = true;
            this.cboRating.Items.AddRange(new object[] {
            "Early Childhood (EC)",
            "Everyone (E)",
            "Everyone 10+ (E10+)",
            "Teen (T)",
            "Mature (M)",
            "Adults Only (AO)"});
            this.cboRating.Location = new System.Drawing.Point(150, 19);
            this.cboRating.Name = "cboRating";
            this.cboRating.Size = new System.Drawing.Size(121, 21);
            this.cboRating.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "ESRB Rating for the game?";
            // 
            // chkManualOnly
            // 
            this.chkManualOnly.AutoSize = true;
            this.chkManualOnly.Location = new System.Drawing.Point(291, 21);
            this.chkManualOnly.Name = "chkManualOnly";
            this.chkManualOnly.Size = new System.Drawing.Size(119, 17);
            this.chkManualOnly.TabIndex = 3;
            this.chkManualOnly.Text = "Manual Rating Only";
            this.chkManualOnly.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtCompany);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txtFileName);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtProductName);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.txtInternalName);
            this.groupBox2.Location = new System.Drawing.Point(12, 139);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(422, 128);
            this.groupBox2.TabIndex = 35;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "File Data";
            // 
            // txtCompany
            // 
            this.txtCompany.Enabled = false;
            this.txtCompany.Location = new System.Drawing.Point(116, 69);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(289, 20);
            this.txtCompany.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(59, 72);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "Company:";
            // 
            // txtFileName
            // 
            this.txtFileName.Enabled = false;
            this.txtFileName.Location = new System.Drawing.Point(116, 43);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(289, 20);
            this.txtFileName.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(35, 98);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 27;
            this.label11.Text = "Product Name:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(53, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 13);
            this.label8.TabIndex = 23;
            this.label8.Text = "File Name:";
            // 
            // txtProductName
            // 
            this.txtProductName.Enabled = false;
            this.txtProductName.Location = new System.Drawing.Point(116, 95);
            this.txtProductName.Name = "txtProductName";
            this.txtProductName.Size = new System.Drawing.Size(289, 20);
            this.txtProductName.TabIndex = 26;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(34, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(76, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "Internal Name:";
            // 
            // txtInternalName
            // 
            this.txtInternalName.Enabled = false;
            this.txtInternalName.Location = new System.Drawing.Point(116, 17);
            this.txtInternalName.Name = "txtInternalName";
            this.txtInternalName.Size = new System.Drawing.Size(289, 20);
            this.txtInternalName.TabIndex = 25;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoSelectByGameDirectory);
            this.groupBox1.Controls.Add(this.rdoSelectByGameFile);
            this.groupBox1.Controls.Add(this.txtGamePath);
            this.groupBox1.Controls.Add(this.btnPathSearch);
            this.groupBox1.Location = new System.Drawing.Point(12, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 77);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Path to Game File or Directory";
            // 
            // txtGamePath
            // 
            this.txtGamePath.Location = new System.Drawing.Point(5, 21);
            this.txtGamePath.Name = "txtGamePath";
            this.txtGamePath.Size = new System.Drawing.Size(411, 20);
            this.txtGamePath.TabIndex = 1;
            // 
            // btnPathSearch
            // 
            this.btnPathSearch.Location = new System.Drawing.Point(352, 47);
            this.btnPathSearch.Name = "btnPathSearch";
            this.btnPathSearch.Size = new System.Drawing.Size(64, 23);
            this.btnPathSearch.TabIndex = 0;
            this.btnPathSearch.Text = "Browse...";
            this.btnPathSearch.UseVisualStyleBackColor = true;
            this.btnPathSearch.Click += new System.EventHandler(this.btnPathSearch_Click);
            // 
            // m_bannerImage
            // 
            this.m_bannerImage.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_bannerImage.Location = new System.Drawing.Point(0, 0);
            this.m_bannerImage.Name = "m_bannerImage";
            this.m_bannerImage.Size = new System.Drawing.Size(446, 50);
            this.m_bannerImage.TabIndex = 37;
            this.m_bannerImage.TabStop = false;
            // 
            // m_lblSeparator
            // 
            this.m_lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lblSeparator.Location = new System.Drawing.Point(-92, 335);
            this.m_lblSeparator.Name = "m_lblSeparator";
            this.m_lblSeparator.Size = new System.Drawing.Size(630, 2);
            this.m_lblSeparator.TabIndex = 38;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 349);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 39;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // rdoSelectByGameFile
            // 
            this.rdoSelectByGameFile.AutoSize = true;
            this.rdoSelectByGameFile.Checked = true;
            this.rdoSelectByGameFile.Location = new System.Drawing.Point(9, 50);
            this.rdoSelectByGameFile.Name = "rdoSelectByGameFile";
            this.rdoSelectByGameFile.Size = new System.Drawing.Size(119, 17);
            this.rdoSelectByGameFile.TabIndex = 2;
            this.rdoSelectByGameFile.Text = "Select by Game File";
            this.rdoSelectByGameFile.UseVisualStyleBackColor = true;
            this.rdoSelectByGameFile.CheckedChanged += new System.EventHandler(this.rdoSelectByGameFile_CheckedChanged);
            // 
            // rdoSelectByGameDirectory
            // 
            this.rdoSelectByGameDirectory.AutoSize = true;
            this.rdoSelectByGameDirectory.Location = new System.Drawing.Point(134, 50);
            this.rdoSelectByGameDirectory.Name = "rdoSelectByGameDirectory";
            this.rdoSelectByGameDirectory.Size = new System.Drawing.Size(145, 17);
            this.rdoSelectByGameDirectory.TabIndex = 3;
            this.rdoSelectByGameDirectory.Text = "Select by Game Directory";
            this.rdoSelectByGameDirectory.UseVisualStyleBackColor = true;
            this.rdoSelectByGameDirectory.CheckedChanged += new System.EventHandler(this.rdoSelectByGameDirectory_CheckedChanged);
            // 
            // ManualNewGame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 384);
            this.ControlBox = false;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.m_lblSeparator);
            this.Controls.Add(this.m_bannerImage);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ManualNewGame";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manually Add New Game";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ManualNewGame_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bannerImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cboRating;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtProductName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtInternalName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtGamePath;
        private System.Windows.Forms.Button btnPathSearch;
        private System.Windows.Forms.PictureBox m_bannerImage;
        private System.Windows.Forms.Label m_lblSeparator;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.CheckBox chkManualOnly;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RadioButton rdoSelectByGameDirectory;
        private System.Windows.Forms.RadioButton rdoSelectByGameFile;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
