using System.Drawing;
using System.Windows.Forms;

namespace Nsf2Pst
{
    partial class frmMainControl
    {
        private Button btnbrowsefiles;
        private Button btnDefaultNotesSite;
        private LinkLabel lnkKnowledgeCenter;
        private LinkLabel lnkForum;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picHeader = new PictureBox();
            this.picLogo = new PictureBox();
            this.rdoPST = new RadioButton();
            this.rdoPstAndNSF = new RadioButton();
            this.rdoMbox = new RadioButton();
            this.rdoNSF = new RadioButton();
            this.rdoOther = new RadioButton();
            this.lblVersion = new Label();
            this.cmbVersion = new ComboBox();
            this.grpOptions = new GroupBox();
            this.txtSourceFolder = new TextBox();
            this.btnBrowseFolder = new Button();
            this.btnbrowsefiles = new Button();
            this.gridBox = new DataGridView();
            this.lblFileCount = new Label();
            this.lblOutput = new Label();
            this.txtRuleName = new TextBox();
            this.btnOutputPath = new Button();
            this.lblProgress = new Label();
            this.progressBarFiles = new ProgressBar();
            this.lblCurrentFile = new Label();
            this.lblStatus = new Label();
            this.progressBarItems = new ProgressBar();
            this.btnStart = new Button();
            this.btnCancel = new Button();
            this.btnActivate = new Button();
            this.btnBuy = new Button();
            this.btnRegistered = new Button();
            this.picUpgrade = new PictureBox();
            this.picFooter = new PictureBox();
            this.btnDefaultNotesSite = new Button();
            this.lnkKnowledgeCenter = new LinkLabel();
            this.lnkForum = new LinkLabel();
            this.openFile_dialog = new OpenFileDialog();
            this.openIdFile_dialog = new OpenFileDialog();
            this.saveFile_dialog = new SaveFileDialog();
            this.folderBrowse_dialog = new FolderBrowserDialog();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBox)).BeginInit();
            this.SuspendLayout();
            // picHeader
            this.picHeader.Location = new Point(0, 0);
            this.picHeader.Size = new Size(760, 60);
            this.picHeader.TabStop = false;
            this.picHeader.Name = "picHeader";
            // picLogo
            this.picLogo.Location = new Point(12, 6);
            this.picLogo.Size = new Size(48, 48);
            this.picLogo.TabStop = false;
            this.picLogo.Name = "picLogo";
            // rdoPST
            this.rdoPST.Location = new Point(15, 20);
            this.rdoPST.Size = new Size(150, 22);
            this.rdoPST.Text = "NSF to PST";
            this.rdoPST.Name = "rdoPST";
            // rdoPstAndNSF
            this.rdoPstAndNSF.Location = new Point(170, 20);
            this.rdoPstAndNSF.Size = new Size(180, 22);
            this.rdoPstAndNSF.Text = "NSF to PST and NSF";
            this.rdoPstAndNSF.Name = "rdoPstAndNSF";
            // rdoMbox
            this.rdoMbox.Location = new Point(360, 20);
            this.rdoMbox.Size = new Size(150, 22);
            this.rdoMbox.Text = "NSF to MBOX";
            this.rdoMbox.Name = "rdoMbox";
            // rdoNSF
            this.rdoNSF.Location = new Point(15, 45);
            this.rdoNSF.Size = new Size(150, 22);
            this.rdoNSF.Text = "EML/MSG to NSF";
            this.rdoNSF.Name = "rdoNSF";
            // rdoOther
            this.rdoOther.Location = new Point(170, 45);
            this.rdoOther.Size = new Size(180, 22);
            this.rdoOther.Text = "NSF or EML/MSG to PST";
            this.rdoOther.Name = "rdoOther";
            // lblVersion
            this.lblVersion.Location = new Point(520, 23);
            this.lblVersion.Size = new Size(80, 20);
            this.lblVersion.Text = "PST format:";
            this.lblVersion.Name = "lblVersion";
            // cmbVersion
            this.cmbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVersion.Items.AddRange(new object[] { "Unicode" });
            this.cmbVersion.Location = new Point(600, 20);
            this.cmbVersion.Size = new Size(120, 21);
            this.cmbVersion.Name = "cmbVersion";
            // grpOptions
            this.grpOptions.Location = new Point(12, 70);
            this.grpOptions.Size = new Size(736, 75);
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
            this.txtSourceFolder.Location = new Point(12, 158);
            this.txtSourceFolder.ReadOnly = true;
            this.txtSourceFolder.Size = new Size(470, 20);
            this.txtSourceFolder.Name = "txtSourceFolder";
            // btnBrowseFolder
            this.btnBrowseFolder.Location = new Point(490, 156);
            this.btnBrowseFolder.Size = new Size(125, 24);
            this.btnBrowseFolder.Text = "Browse folder...";
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            // btnbrowsefiles
            this.btnbrowsefiles.Location = new Point(623, 156);
            this.btnbrowsefiles.Size = new Size(125, 24);
            this.btnbrowsefiles.Text = "Browse files...";
            this.btnbrowsefiles.Click += new System.EventHandler(this.btnbrowsefiles_Click);
            this.btnbrowsefiles.Name = "btnbrowsefiles";
            // gridBox
            this.gridBox.AllowUserToAddRows = false;
            this.gridBox.Location = new Point(12, 190);
            this.gridBox.ReadOnly = true;
            this.gridBox.RowHeadersVisible = false;
            this.gridBox.Size = new Size(736, 200);
            this.gridBox.Name = "gridBox";
            // lblFileCount
            this.lblFileCount.Location = new Point(12, 395);
            this.lblFileCount.Size = new Size(300, 20);
            this.lblFileCount.Name = "lblFileCount";
            // lblOutput
            this.lblOutput.Location = new Point(12, 425);
            this.lblOutput.Size = new Size(65, 20);
            this.lblOutput.Text = "Output:";
            this.lblOutput.Name = "lblOutput";
            // txtRuleName
            this.txtRuleName.Location = new Point(80, 422);
            this.txtRuleName.Size = new Size(560, 20);
            this.txtRuleName.Name = "txtRuleName";
            // btnOutputPath
            this.btnOutputPath.Location = new Point(648, 420);
            this.btnOutputPath.Size = new Size(100, 24);
            this.btnOutputPath.Text = "Browse...";
            this.btnOutputPath.Click += new System.EventHandler(this.btnOutputBrowse_Click);
            this.btnOutputPath.Name = "btnOutputPath";
            // lblProgress
            this.lblProgress.Location = new Point(12, 460);
            this.lblProgress.Size = new Size(65, 20);
            this.lblProgress.Text = "Progress:";
            this.lblProgress.Name = "lblProgress";
            // progressBarFiles
            this.progressBarFiles.Location = new Point(80, 458);
            this.progressBarFiles.Size = new Size(668, 20);
            this.progressBarFiles.Name = "progressBarFiles";
            // lblCurrentFile
            this.lblCurrentFile.Location = new Point(12, 484);
            this.lblCurrentFile.Size = new Size(400, 20);
            this.lblCurrentFile.Name = "lblCurrentFile";
            // lblStatus
            this.lblStatus.Location = new Point(420, 484);
            this.lblStatus.Size = new Size(328, 20);
            this.lblStatus.Name = "lblStatus";
            // progressBarItems
            this.progressBarItems.Location = new Point(80, 506);
            this.progressBarItems.Size = new Size(668, 12);
            this.progressBarItems.Name = "progressBarItems";
            // btnStart
            this.btnStart.Location = new Point(12, 530);
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.Name = "btnStart";
            // btnCancel
            this.btnCancel.Location = new Point(120, 530);
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Name = "btnCancel";
            // btnActivate
            this.btnActivate.Location = new Point(400, 530);
            this.btnActivate.Size = new Size(100, 28);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Name = "btnActivate";
            // btnBuy
            this.btnBuy.Location = new Point(508, 530);
            this.btnBuy.Size = new Size(100, 28);
            this.btnBuy.Text = "Buy";
            this.btnBuy.Name = "btnBuy";
            // btnRegistered
            this.btnRegistered.Location = new Point(508, 530);
            this.btnRegistered.Size = new Size(100, 28);
            this.btnRegistered.Text = "Registered";
            this.btnRegistered.Name = "btnRegistered";
            // picUpgrade
            this.picUpgrade.Location = new Point(616, 530);
            this.picUpgrade.Size = new Size(132, 28);
            this.picUpgrade.TabStop = false;
            this.picUpgrade.Name = "picUpgrade";
            // picFooter
            this.picFooter.Location = new Point(0, 568);
            this.picFooter.Size = new Size(760, 32);
            this.picFooter.TabStop = false;
            this.picFooter.Name = "picFooter";
            // btnDefaultNotesSite
            this.btnDefaultNotesSite.Location = new Point(12, 572);
            this.btnDefaultNotesSite.Size = new Size(120, 24);
            this.btnDefaultNotesSite.Text = "Notes site";
            this.btnDefaultNotesSite.Click += new System.EventHandler(this.btnDefaultNotesSite_Click);
            this.btnDefaultNotesSite.Name = "btnDefaultNotesSite";
            // lnkKnowledgeCenter
            this.lnkKnowledgeCenter.Location = new Point(150, 577);
            this.lnkKnowledgeCenter.Size = new Size(120, 20);
            this.lnkKnowledgeCenter.Text = "Knowledge center";
            this.lnkKnowledgeCenter.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkKnowledgeCenter_LinkClicked);
            this.lnkKnowledgeCenter.Name = "lnkKnowledgeCenter";
            // lnkForum
            this.lnkForum.Location = new Point(280, 577);
            this.lnkForum.Size = new Size(120, 20);
            this.lnkForum.Text = "Forum";
            this.lnkForum.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForum_LinkClicked);
            this.lnkForum.Name = "lnkForum";
            this.openFile_dialog.Multiselect = true;
            // frmMainControl
            this.ClientSize = new Size(760, 600);
            this.Controls.Add(this.lnkForum);
            this.Controls.Add(this.lnkKnowledgeCenter);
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
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMainControl";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmMainControl_Load);
            this.Shown += new System.EventHandler(this.frmMainControl_Shown);
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
