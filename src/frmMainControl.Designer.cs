namespace Nsf2Pst
{
    partial class frmMainControl
    {
        private System.Windows.Forms.Button btnbrowsefiles;
        private System.Windows.Forms.Button btnDefaultNotesSite;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkLabel3;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.rdoPST = new System.Windows.Forms.RadioButton();
            this.rdoPstAndNSF = new System.Windows.Forms.RadioButton();
            this.rdoMbox = new System.Windows.Forms.RadioButton();
            this.rdoNSF = new System.Windows.Forms.RadioButton();
            this.rdoOther = new System.Windows.Forms.RadioButton();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.txtSourceFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.btnbrowsefiles = new System.Windows.Forms.Button();
            this.gridBox = new System.Windows.Forms.DataGridView();
            this.lblFileCount = new System.Windows.Forms.Label();
            this.lblOutput = new System.Windows.Forms.Label();
            this.txtRuleName = new System.Windows.Forms.TextBox();
            this.btnOutputPath = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBarFiles = new System.Windows.Forms.ProgressBar();
            this.lblCurrentFile = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBarItems = new System.Windows.Forms.ProgressBar();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnBuy = new System.Windows.Forms.Button();
            this.btnRegistered = new System.Windows.Forms.Button();
            this.picUpgrade = new System.Windows.Forms.PictureBox();
            this.picFooter = new System.Windows.Forms.PictureBox();
            this.btnDefaultNotesSite = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.openFile_dialog = new System.Windows.Forms.OpenFileDialog();
            this.openIdFile_dialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFile_dialog = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowse_dialog = new System.Windows.Forms.FolderBrowserDialog();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBox)).BeginInit();
            this.SuspendLayout();
            // picHeader
            this.picHeader.Location = new System.Drawing.Point(0, 0);
            this.picHeader.Size = new System.Drawing.Size(760, 60);
            this.picHeader.TabStop = false;
            this.picHeader.Name = "picHeader";
            // picLogo
            this.picLogo.Location = new System.Drawing.Point(12, 6);
            this.picLogo.Size = new System.Drawing.Size(48, 48);
            this.picLogo.TabStop = false;
            this.picLogo.Name = "picLogo";
            // rdoPST
            this.rdoPST.Location = new System.Drawing.Point(15, 20);
            this.rdoPST.Size = new System.Drawing.Size(150, 22);
            this.rdoPST.Text = "NSF to PST";
            this.rdoPST.Name = "rdoPST";
            // rdoPstAndNSF
            this.rdoPstAndNSF.Location = new System.Drawing.Point(170, 20);
            this.rdoPstAndNSF.Size = new System.Drawing.Size(180, 22);
            this.rdoPstAndNSF.Text = "NSF to PST and NSF";
            this.rdoPstAndNSF.Name = "rdoPstAndNSF";
            // rdoMbox
            this.rdoMbox.Location = new System.Drawing.Point(360, 20);
            this.rdoMbox.Size = new System.Drawing.Size(150, 22);
            this.rdoMbox.Text = "NSF to MBOX";
            this.rdoMbox.Name = "rdoMbox";
            // rdoNSF
            this.rdoNSF.Location = new System.Drawing.Point(15, 45);
            this.rdoNSF.Size = new System.Drawing.Size(150, 22);
            this.rdoNSF.Text = "EML/MSG to NSF";
            this.rdoNSF.Name = "rdoNSF";
            // rdoOther
            this.rdoOther.Location = new System.Drawing.Point(170, 45);
            this.rdoOther.Size = new System.Drawing.Size(180, 22);
            this.rdoOther.Text = "NSF or EML/MSG to PST";
            this.rdoOther.Name = "rdoOther";
            // lblVersion
            this.lblVersion.Location = new System.Drawing.Point(520, 23);
            this.lblVersion.Size = new System.Drawing.Size(80, 20);
            this.lblVersion.Text = "PST format:";
            this.lblVersion.Name = "lblVersion";
            // cmbVersion
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.Items.AddRange(new object[] { "Unicode" });
            this.cmbVersion.Location = new System.Drawing.Point(600, 20);
            this.cmbVersion.Size = new System.Drawing.Size(120, 21);
            this.cmbVersion.Name = "cmbVersion";
            // grpOptions
            this.grpOptions.Location = new System.Drawing.Point(12, 70);
            this.grpOptions.Size = new System.Drawing.Size(736, 75);
            this.grpOptions.Text = "Convert";
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Controls.Add(this.rdoPST);
            this.grpOptions.Controls.Add(this.rdoPstAndNSF);
            this.grpOptions.Controls.Add(this.rdoMbox);
            this.grpOptions.Controls.Add(this.rdoNSF);
            this.grpOptions.Controls.Add(this.rdoOther);
            this.grpOptions.Controls.Add(this.lblVersion);
            this.grpOptions.Controls.Add(this.cmbVersion);
            // txtSourceFolder
            this.txtSourceFolder.Location = new System.Drawing.Point(12, 158);
            this.txtSourceFolder.ReadOnly = true;
            this.txtSourceFolder.Size = new System.Drawing.Size(470, 20);
            this.txtSourceFolder.Name = "txtSourceFolder";
            // btnBrowseFolder
            this.btnBrowseFolder.Location = new System.Drawing.Point(490, 156);
            this.btnBrowseFolder.Size = new System.Drawing.Size(125, 24);
            this.btnBrowseFolder.Text = "Browse folder...";
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            // btnbrowsefiles
            this.btnbrowsefiles.Location = new System.Drawing.Point(623, 156);
            this.btnbrowsefiles.Size = new System.Drawing.Size(125, 24);
            this.btnbrowsefiles.Text = "Browse files...";
            this.btnbrowsefiles.Click += new System.EventHandler(this.btnbrowsefiles_Click);
            this.btnbrowsefiles.Name = "btnbrowsefiles";
            // gridBox
            this.gridBox.AllowUserToAddRows = false;
            this.gridBox.Location = new System.Drawing.Point(12, 190);
            this.gridBox.ReadOnly = true;
            this.gridBox.RowHeadersVisible = false;
            this.gridBox.Size = new System.Drawing.Size(736, 200);
            this.gridBox.Name = "gridBox";
            // lblFileCount
            this.lblFileCount.Location = new System.Drawing.Point(12, 395);
            this.lblFileCount.Size = new System.Drawing.Size(300, 20);
            this.lblFileCount.Name = "lblFileCount";
            // lblOutput
            this.lblOutput.Location = new System.Drawing.Point(12, 425);
            this.lblOutput.Size = new System.Drawing.Size(65, 20);
            this.lblOutput.Text = "Output:";
            this.lblOutput.Name = "lblOutput";
            // txtRuleName
            this.txtRuleName.Location = new System.Drawing.Point(80, 422);
            this.txtRuleName.Size = new System.Drawing.Size(560, 20);
            this.txtRuleName.Name = "txtRuleName";
            // btnOutputPath
            this.btnOutputPath.Location = new System.Drawing.Point(648, 420);
            this.btnOutputPath.Size = new System.Drawing.Size(100, 24);
            this.btnOutputPath.Text = "Browse...";
            this.btnOutputPath.Click += new System.EventHandler(this.btnOutputBrowse_Click);
            this.btnOutputPath.Name = "btnOutputPath";
            // lblProgress
            this.lblProgress.Location = new System.Drawing.Point(12, 460);
            this.lblProgress.Size = new System.Drawing.Size(65, 20);
            this.lblProgress.Text = "Progress:";
            this.lblProgress.Name = "lblProgress";
            // progressBarFiles
            this.progressBarFiles.Location = new System.Drawing.Point(80, 458);
            this.progressBarFiles.Size = new System.Drawing.Size(668, 20);
            this.progressBarFiles.Name = "progressBarFiles";
            // lblCurrentFile
            this.lblCurrentFile.Location = new System.Drawing.Point(12, 484);
            this.lblCurrentFile.Size = new System.Drawing.Size(400, 20);
            this.lblCurrentFile.Name = "lblCurrentFile";
            // lblStatus
            this.lblStatus.Location = new System.Drawing.Point(420, 484);
            this.lblStatus.Size = new System.Drawing.Size(328, 20);
            this.lblStatus.Name = "lblStatus";
            // progressBarItems
            this.progressBarItems.Location = new System.Drawing.Point(80, 506);
            this.progressBarItems.Size = new System.Drawing.Size(668, 12);
            this.progressBarItems.Name = "progressBarItems";
            // btnStart
            this.btnStart.Location = new System.Drawing.Point(12, 530);
            this.btnStart.Size = new System.Drawing.Size(100, 28);
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.Name = "btnStart";
            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(120, 530);
            this.btnCancel.Size = new System.Drawing.Size(100, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Name = "btnCancel";
            // btnActivate
            this.btnActivate.Location = new System.Drawing.Point(400, 530);
            this.btnActivate.Size = new System.Drawing.Size(100, 28);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Name = "btnActivate";
            // btnBuy
            this.btnBuy.Location = new System.Drawing.Point(508, 530);
            this.btnBuy.Size = new System.Drawing.Size(100, 28);
            this.btnBuy.Text = "Buy";
            this.btnBuy.Name = "btnBuy";
            // btnRegistered
            this.btnRegistered.Location = new System.Drawing.Point(508, 530);
            this.btnRegistered.Size = new System.Drawing.Size(100, 28);
            this.btnRegistered.Text = "Registered";
            this.btnRegistered.Name = "btnRegistered";
            // picUpgrade
            this.picUpgrade.Location = new System.Drawing.Point(616, 530);
            this.picUpgrade.Size = new System.Drawing.Size(132, 28);
            this.picUpgrade.TabStop = false;
            this.picUpgrade.Name = "picUpgrade";
            // picFooter
            this.picFooter.Location = new System.Drawing.Point(0, 568);
            this.picFooter.Size = new System.Drawing.Size(760, 32);
            this.picFooter.TabStop = false;
            this.picFooter.Name = "picFooter";
            // btnDefaultNotesSite
            this.btnDefaultNotesSite.Location = new System.Drawing.Point(12, 572);
            this.btnDefaultNotesSite.Size = new System.Drawing.Size(120, 24);
            this.btnDefaultNotesSite.Text = "Notes site";
            this.btnDefaultNotesSite.Click += new System.EventHandler(this.btnDefaultNotesSite_Click);
            this.btnDefaultNotesSite.Name = "btnDefaultNotesSite";
            // linkLabel2
            this.linkLabel2.Location = new System.Drawing.Point(150, 577);
            this.linkLabel2.Size = new System.Drawing.Size(120, 20);
            this.linkLabel2.Text = "Knowledge center";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            this.linkLabel2.Name = "linkLabel2";
            // linkLabel3
            this.linkLabel3.Location = new System.Drawing.Point(280, 577);
            this.linkLabel3.Size = new System.Drawing.Size(120, 20);
            this.linkLabel3.Text = "Forum";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            this.linkLabel3.Name = "linkLabel3";
            this.openFile_dialog.Multiselect = true;
            // frmMainControl
            this.ClientSize = new System.Drawing.Size(760, 600);
            this.Controls.Add(this.linkLabel3);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.btnDefaultNotesSite);
            this.Controls.Add(this.picFooter);
            this.Controls.Add(this.picUpgrade);
            this.Controls.Add(this.btnRegistered);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.progressBarItems);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCurrentFile);
            this.Controls.Add(this.progressBarFiles);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnOutputPath);
            this.Controls.Add(this.txtRuleName);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.lblFileCount);
            this.Controls.Add(this.gridBox);
            this.Controls.Add(this.btnbrowsefiles);
            this.Controls.Add(this.btnBrowseFolder);
            this.Controls.Add(this.txtSourceFolder);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.picHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMainControl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmMainControl_Load);
            this.Shown += new System.EventHandler(this.frmMainControl_Shown);
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
