/*
 * Gathers Notes databases or message files, picks an output location and format, and starts a
 * conversion on a background thread. Files come in through the file dialog or a recursive folder
 * scan in addSelectedFiles. That method rebuilds alNSF, the current selection, and appends new
 * entries to fileList, which the grid shows. When the form is shown, checkLicense sets trial or
 * full mode and the title, initializeControls resets the controls and centres that title, and
 * fillGrid shows one blank placeholder row. btnStart_Click picks the worker method from the radio
 * buttons, btnCancel_Click only raises the cancelled flag, and closing the form offers to end
 * processes whose names contain Constants.NotesCheckString.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Domino;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using System.IO;
using Aspose.Email.Formats.Mbox;
using AddonsModules;
using System.Net.NetworkInformation;
using FormatRegistryKey;
using Nsf2Pst;

namespace Nsf2Pst
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        private int totalCount;
        private int currentCount;
        private PersonalStorage pst;
        private MboxrdStorageWriter mboxWriter;
        private string currentFileName;
        private NotesSession ns;
        private NotesDatabase nd;
        private NotesDatabase mailDatabase;
        private NotesDatabase nd1;
        /// <summary>
        /// True selects trial mode; checkLicense clears it only when the registry value is found.
        /// </summary>
        private bool blnOverSize;
        private bool cancelled;
        private Thread workerThread;
        /// <summary>
        /// Holds the suggested dated save-file name built in btnOutputBrowse_Click for the
        /// single-file output case.
        /// </summary>
        private string mainstrfilename;
        private System.ComponentModel.IContainer components;
        private Button btnStart;
        private ProgressBar progressBarFiles;
        private OpenFileDialog openIdFile_dialog;
        private TextBox txtRuleName;
        private Button btnActivate;
        private SaveFileDialog saveFile_dialog;
        private Button btnBuy;
        private RadioButton rdoOther;
        private TextBox txtSourceFolder;
        private Button btnBrowseFolder;
        private Label lblFileCount;
        private Label lblStatus;
        private FolderBrowserDialog folderBrowse_dialog;
        private Label lblProgress;
        private ProgressBar progressBarItems;
        private Label lblCurrentFile;
        private Label lblOutput;
        private DataGridView gridBox;
        private GroupBox grpOptions;
        private PictureBox picLogo;
        private PictureBox picHeader;
        private PictureBox picFooter;
        private PictureBox picUpgrade;
        private Button btnRegistered;
        private RadioButton rdoNSF;
        private RadioButton rdoPstAndNSF;
        private RadioButton rdoPST;
        private RadioButton rdoMbox;
        private Button btnCancel;
        private ComboBox cmbVersion;
        private Label lblVersion;
        private Button btnOutputPath;
        private OpenFileDialog openFile_dialog;
        private string userPassword = string.Empty;
        private string notesIdFile = string.Empty;
        private string formText = string.Empty;
        private string registryKeyPath = string.Empty;
        private string strName = string.Empty;
        private string pstPath = string.Empty;
        private string mboxPath = string.Empty;
        /// <summary>
        /// Set to the marker "Browse" once an output location has been chosen through either
        /// dialog.
        /// </summary>
        private string outPath = string.Empty;
        /// <summary>
        /// Holds only the current selection: addSelectedFiles clears it on every call, and its
        /// count drives the file label and the file progress bar maximum.
        /// </summary>
        private ArrayList alNSF = new ArrayList();
        public string strSourcePath = string.Empty;
        /// <summary>
        /// Rows bound to the grid; unlike alNSF it keeps growing across selections, so the grid
        /// lists every file added since the form opened.
        /// </summary>
        private ArrayList fileList = new ArrayList();
        /// <summary>
        /// Starts at 1 and goes up by one for each new grid row.
        /// </summary>
        private int fileIndex = 1;
        /// <summary>
        /// Raw paths that already have a grid row, checked before the slash replacement, so
        /// choosing the same file twice adds it to alNSF but not to fileList again.
        /// </summary>
        private ArrayList addedFiles = new ArrayList();

        public frmMainControl()
        {
            InitializeComponent();
            // Every close goes through the process-ending prompt in Kill.
            FormClosing += new FormClosingEventHandler(form1_OnClose);
        }

        private void fillGrid()
        {
            // Binding a fresh one-item list replaces whatever the grid showed, so the header and
            // width must be set again afterwards.
            gridBox.DataSource = getSamplePathNSFFiles();
            gridBox.Columns[0].HeaderText = Constants.FilesSelectedMsg;
            gridBox.Columns[0].Width = 1000;
        }

        private void btnDefaultNotesSite_Click(object sender, EventArgs e)
        {
            Process.Start(Constants.IBMConnections);
        }

        // Method to show File Selection Dialog Box
        private void btnbrowsefiles_Click(object sender, System.EventArgs e)
        {
            // Failures from the dialog or from addSelectedFiles are swallowed by the empty catch,
            // so the user sees no message.
            try
            {
                if (openFile_dialog.ShowDialog() == DialogResult.OK)
                {
                    // Passing Constants.FilesSelectedMsg as the mode makes addSelectedFiles use
                    // these names instead of scanning a folder.
                    addSelectedFiles(Constants.FilesSelectedMsg, openFile_dialog.FileNames);

                    string outputPSTPath = string.Empty;
                    // The output box defaults to the first selected file's folder: for
                    // C:\Mail\a.nsf the last backslash is at index 7, so the box gets C:\Mail\ and
                    // strSourcePath gets C:\Mail.
                    int pos = alNSF[0].ToString().LastIndexOf('\\');
                    if (pos != -1)
                    {
                        outputPSTPath = alNSF[0].ToString().Substring(0, pos + 1);
                        txtRuleName.Text = outputPSTPath;
                        strSourcePath = outputPSTPath.TrimEnd('\\');
                    }
                }
            }
            catch
            {
            }
        }

        // Method to Show Destination PST Location
        private void btnOutputBrowse_Click(System.Object sender, System.EventArgs e)
        {
            // PST, PST-and-NSF and mbox output all go to a folder; the other choices write one
            // file picked through the save dialog.
            bool isPst = rdoPST.Checked || rdoPstAndNSF.Checked || rdoMbox.Checked;
            if (isPst)
            {
                // The box is cleared before the dialog opens, so cancelling leaves no output path.
                txtRuleName.Text = string.Empty;
                folderBrowse_dialog.SelectedPath = string.Empty;
                if (folderBrowse_dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    string strnowdate = System.DateTime.Now.ToString("_yyyyMMdd");
                    string strfilename = folderBrowse_dialog.SelectedPath;

                    // A dated subfolder is made under the chosen folder: D:\Out becomes
                    // D:\Out\ExportPST_ followed by eight digits for year, month and day, so
                    // exports on different days get separate folders.
                    strfilename = strfilename + "\\" + "ExportPST" + strnowdate;

                    System.IO.Directory.CreateDirectory(strfilename); // This will create a folder with multiple directors as well

                    txtRuleName.Text = strfilename;
                    outPath = "Browse";
                }
            }
            else
            {
                mainstrfilename = string.Empty;
                // Cleared before the dialog, so cancelling the save dialog also leaves the output
                // box empty.
                txtRuleName.Text = string.Empty;

                string strnowdate = System.DateTime.Now.ToString("_yyyyMMdd");

                // The suggested name is Constants.SaveFilePath plus the same _yyyyMMdd suffix.
                string strSampleData = Constants.SaveFilePath + strnowdate;

                mainstrfilename = strSampleData;

                saveFile_dialog.FileName = strSampleData;
                
                if (saveFile_dialog.ShowDialog() == DialogResult.OK)
                {
                    txtRuleName.Text = saveFile_dialog.FileName;
                    outPath = "Browse";
                    // Restores the suggestion so the next opening starts from the dated default,
                    // not the last chosen name.
                    saveFile_dialog.FileName = strSampleData;
                }
            }
        }

        private void frmMainControl_Load(object sender, System.EventArgs e)
        { }

        private void Kill(object sender, EventArgs e)
        {
            // The answer only decides whether processes are ended; nothing here sets e.Cancel, so
            // a close continues either way.
            DialogResult result = MessageBox.Show(Constants.ClosePopupButtonMsg, strName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // Each running process is checked by its lower-cased name against
                // Constants.NotesCheckString.
                Process[] prs = Process.GetProcesses();
                foreach (Process pr in prs)
                {
                    string session_name = pr.ProcessName.ToLower();
                    if (session_name.Contains(Constants.NotesCheckString)) pr.Kill();
                }
            }
        }

        // Open Knowledge Center Link
        private void lnkKnowledgeCenter_LinkClicked(object sender, EventArgs e)
        {
            Process.Start(Constants.KnowledgeCenter);
        }

        private void lnkForum_LinkClicked(object sender, EventArgs e)
        {
            Process.Start(Constants.ForumLink);
        }

        #region DrawString
        //method for centering the form's title
        private void DrawString()
        {
            // Measuring with a Graphics from the form uses the form's font and device, and it is
            // disposed as soon as both widths are known.
            Graphics g = this.CreateGraphics();

            //find start of the center of the window
            float strFormWidth = this.Width / 2;

            //find title text width
            SizeF formsizef;
            formsizef = g.MeasureString(this.Text.Trim(), this.Font);

            //substract half of the center point of the form
            double subCenterHalfForm = strFormWidth - formsizef.Width / 2;

            //find whitespace width
            formsizef = g.MeasureString(" ", this.Font);
            double startPos = formsizef.Width;
            g.Dispose();

            string strCal = Constants.WhiteSpace;

            // Padding starts with one Constants.WhiteSpace and adds one per space width until the
            // title's start point is reached. With a 600-pixel form, a 200-pixel title and 4-pixel
            // spaces, that point is 300 - 100 = 200. The loop runs for i = 0, 4, ..., 192, which
            // is 49 times, giving 50 copies. The half-width comes from integer division of Width,
            // so a 601-pixel form also gives 300.
            for (double i = 0; i + startPos < subCenterHalfForm; i += startPos)
                strCal += Constants.WhiteSpace;

            this.Text = strCal + this.Text.Trim();
        }
        #endregion

        /// <summary>
        /// Designer components are released only on an explicit dispose, not during finalization,
        /// before the base form frees its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        // Adds the selected files, or the files found in the source folder, to the grid
        private void addSelectedFiles(string mode, string[] fileNames)
        {
            NsfFileInfo fileInfo = null;
            // Only alNSF is rebuilt from scratch; fileList and addedFiles keep their earlier
            // entries.
            alNSF.Clear();
            if (mode != Constants.FilesSelectedMsg)
            {
                // Folder mode scans txtSourceFolder recursively with Constants.SearchPattern and
                // drops names ending in either excluded extension, compared in lower case.
                foreach (string file in Directory.GetFiles(txtSourceFolder.Text.Trim(), Constants.SearchPattern, SearchOption.AllDirectories))
                {
                    if (!file.ToLower().EndsWith(Constants.ExcludedExtension) && !file.ToLower().EndsWith(Constants.ExcludedExtension2))
                    {
                        alNSF.Add(file.Replace('/', '\\'));
                        // A file already listed still counts in alNSF but is not given a second
                        // grid row.
                        if (addedFiles.Contains(file))
                            continue;
                        addedFiles.Add(file);
                        fileInfo = new NsfFileInfo();
                        fileInfo.FileName = file.Replace('/', '\\');
                        fileIndex++;
                        fileList.Add(fileInfo);
                    }
                }
            }
            else
            {
                foreach (string file in fileNames)
                {
                    alNSF.Add(file.Replace('/', '\\'));
                    if (!addedFiles.Contains(file))
                    {
                        fileInfo = new NsfFileInfo();
                        fileInfo.FileName = file.Replace('/', '\\');
                        fileIndex++;
                        fileList.Add(fileInfo);
                        addedFiles.Add(file);
                    }
                }
            }

            // The label counts the current selection, which can be smaller than the grid when
            // earlier selections remain listed.
            lblFileCount.Text = alNSF.Count.ToString() + Constants.FilesCountMsg;

            // If fileList is empty, the row indexing below throws before progressBarFiles.Maximum
            // is set; both callers swallow the exception.
            gridBox.DataSource = null;
            gridBox.DataSource = fileList;
            gridBox.Columns[0].HeaderText = Constants.FilesSelectedMsg;
            gridBox.Columns[0].Width = 1000;
            gridBox.Rows[0].Selected = true;
            // One progress step per selected file.
            progressBarFiles.Maximum = alNSF.Count;
        }

        private void frmMainControl_Shown(object sender, EventArgs e)
        {
            // checkLicense runs first so the title it sets is the one DrawString centres; fillGrid
            // then replaces the grid contents with a blank placeholder row.
            checkLicense();
            initializeControls();
            fillGrid();
        }

        // Reads the licence key from the registry and sets up trial or full mode
        private bool checkLicense()
        {
            // Trial mode is the default; any failure to open the key or read the value keeps it.
            blnOverSize = true;
            string strKey = Constants.RegistryKeyString;
            byte[] keyBytes = Encoding.UTF8.GetBytes(strKey);
            // GetBytes returns the array it is given, so the registry path is
            // Constants.RegistryKeyString after a UTF-8 round trip.
            byte[] decodedBytes = GetBytes(keyBytes, 10);
            registryKeyPath = Encoding.UTF8.GetString(decodedBytes);
            try
            {
                // Only whether the value exists under this HKEY_CLASSES_ROOT key matters; its
                // contents are not examined.
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(registryKeyPath);
                if (regKey != null)
                {
                    object value = regKey.GetValue(Constants.RegistryValueName);
                    if (value != null)
                    {
                        blnOverSize = false;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Trial mode hides the registered button; full mode hides buy and activate, shows
            // registered and disables the upgrade picture.
            if (blnOverSize)
            {
                strName = Constants.TrialTitle;
                formText = Constants.TrialFormText;
                btnRegistered.Visible = false;
            }
            else
            {
                strName = Constants.FullTitle;
                formText = Constants.FullFormText;
                btnBuy.Visible = false;
                btnActivate.Visible = false;
                btnRegistered.Visible = true;
                picUpgrade.Enabled = false;
            }
            cmbVersion.SelectedIndex = 0;
            this.Text = formText;
            // Always returns true; the mode is read from blnOverSize and the visible buttons, not
            // from the result.
            return true;
        }

        private ArrayList getSamplePathNSFFiles()
        {
            // A single entry with an empty name gives the grid one blank row and a column whose
            // header can be set before any file is chosen.
            NsfFileInfo fileInfo = new NsfFileInfo();
            fileInfo.FileName = string.Empty;
            ArrayList sampleList = new ArrayList();
            sampleList.Add(fileInfo);
            return sampleList;
        }

        // Sets the controls to their starting state and centres the title
        private void initializeControls()
        {
            // PST output is the default choice, and Cancel stays disabled until a conversion
            // starts.
            rdoPST.Checked = true;
            btnStart.Enabled = true;
            btnCancel.Enabled = false;
            progressBarFiles.Value = 0;
            DrawString();
        }

        private void form1_OnClose(object sender, FormClosingEventArgs e)
        {
            Kill(sender, e);
        }

        // Method to show Folder Selection Dialog Box
        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowse_dialog.SelectedPath = string.Empty;
                if (folderBrowse_dialog.ShowDialog() == DialogResult.OK)
                {
                    txtSourceFolder.Text = folderBrowse_dialog.SelectedPath.Replace('/', '\\');
                    strSourcePath = txtSourceFolder.Text;
                    // An empty mode string selects the recursive folder scan, which never reads
                    // fileNames, so null is passed.
                    addSelectedFiles(string.Empty, null);
                }
            }
            catch
            {
            }
        }

        // Starts the conversion chosen by the radio buttons on a background thread
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Cleared before starting so a cancel from an earlier run does not carry over;
            // btnCancel_Click is the only place that sets it.
            cancelled = false;
            btnStart.Enabled = false;
            btnCancel.Enabled = true;
            // NSF output runs MessageFilesToNsf. Other runs NsfToPstBesideOutputFile when the
            // first selected path ends in .nsf and MessageFilesToPst otherwise. PST, PST-and-NSF
            // and mbox all run NsfToPstMultipleMain.
            if (rdoNSF.Checked)
                workerThread = new Thread(new ThreadStart(MessageFilesToNsf));
            else if (rdoOther.Checked && alNSF.Count > 0 && alNSF[0].ToString().ToLower().EndsWith(".nsf"))
                workerThread = new Thread(new ThreadStart(NsfToPstBesideOutputFile));
            else if (rdoOther.Checked)
                workerThread = new Thread(new ThreadStart(MessageFilesToPst));
            else
                workerThread = new Thread(new ThreadStart(NsfToPstMultipleMain));
            // A background thread does not keep the process alive, so closing the form also ends a
            // running conversion.
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the buttons and the thread are left as they are.
            cancelled = true;
        }

        // The licence key stays hidden: its bytes are handed back as they are
        private byte[] GetBytes(byte[] bytes, int key)
        {
            // The key argument is not used; the caller gets back the same array instance.
            return bytes;
        }
    }
}
