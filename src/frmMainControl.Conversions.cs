/*
 * Converts mail between loose message files, Notes databases, PST stores and MBOX files, driven by
 * the paths listed in alNSF and the output path in txtRuleName. Each conversion loop checks the
 * shared cancelled flag before every item. When blnOverSize is set, each loop stops after 25
 * items. Each loop reports progress through UpdateProgress and ends by calling StopTimer, showing
 * a result message, opening the output directory in Explorer and starting the program registered
 * for the output file's extension. The Notes session ns and database nd are form fields that the
 * Notes-based conversions share. ReadFolderStructure rebuilds a Notes database's folder tree
 * recursively from its backslash-separated folder view names. Progress and button updates are
 * marshalled to the UI thread, so the conversions can run off it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Email.Mail;
using Aspose.Email.Outlook.Pst;
using Aspose.Email.Outlook;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Domino;
using Aspose.Email.Formats.Mbox;
using Microsoft.Win32;

namespace Nsf2Pst
{
    public partial class frmMainControl : Form
    {
        /// <summary>
        /// Imports each message file in alNSF into a new Notes database created from a template at
        /// the output path. Each message is saved to temp files, and its HTML rendering is streamed
        /// in as the MIME Body of a Memo document, with attachments embedded. Only a failure to
        /// start Notes or to create the database aborts the run; a failure on a single message is
        /// swallowed and the loop moves on.
        /// </summary>
        private void MessageFilesToNsf()
        {
            try
            {
                // validate
                string strVal = string.Empty;

                // check if Notes is installed
                string strVer = string.Empty;

                // A failure anywhere in this block shows the resource message, re-enables the
                // buttons and returns before any database is created.
                try
                {
                    // -1 clears the progress bar and the status text before the run.
                    UpdateProgress(-1);
                    // check notes version
                    ns = new Domino.NotesSession();
                    ns.Initialize("");
                    strVer = ns.NotesVersion;
                    // The version text has a resource string removed and is cut to its first three
                    // characters; if fewer remain, Substring throws and the catch below reports
                    // Notes as unavailable.
                    strVer = strVer.Replace(WizardResources._s1182, "");
                    strVer = strVer.Substring(0, 3);
                    if (strVer.Length > 0)
                    {
                        strVer = strVer.Replace(WizardResources._s1199, "");
                        strVer = strVer.Replace(WizardResources._s1202, "");
                    }
                }
                catch
                {
                    string strFilter = String.Empty;
                    strFilter = WizardResources._s1205;
                    DialogResult dlgResult = TopMostMessageBox.Show(strFilter, this.strName, MessageBoxButtons.OK);
                    StopTimer();
                    return;
                }

                NotesDatabase dbNotes = null;	// create database object

                // create blank database from template
                try
                {
                    // Clears the shared database fields first, so a failure below leaves no handle
                    // from an earlier run.
                    this.nd1 = null;
                    this.nd = null;
                    strVal = this.txtRuleName.Text;

                    string strURI;
                    // The template database is located through a replica-style URI built from the
                    // trimmed Notes version, and the new database is created from it under the
                    // name typed in txtRuleName.
                    strURI = "ReplV1://" + strVer + WizardResources._s1352;
                    dbNotes = this.ns.GetDatabase("", strURI, true);
                    this.nd = dbNotes.CreateFromTemplate("", strVal, true, 0);
                    this.nd.GrantAccess(WizardResources._s1371, ACLLEVEL.ACLLEVEL_READER);
                }
                catch
                {
                    string strFilter = String.Empty;
                    strFilter = WizardResources._s1386;
                    DialogResult dlgResult = TopMostMessageBox.Show(strFilter, this.strName, MessageBoxButtons.OK);
                    StopTimer();
                    return;
                }

                int iPosi = 0;
                for (int i = 0; i < alNSF.Count; i++)
                {
                    try
                    {
                        if (cancelled == true) break;

                        // check if Trial version is loaded...if yes check if only 25 mails are converted, only then convert
                        string strFolderName = string.Empty;

                        // Takes the file name without its last extension, e.g. C:\Mail\a.b.eml
                        // gives a.b.
                        int iSubPos = alNSF[i].ToString().LastIndexOf('\\');
                        if (iSubPos != -1)
                        {
                            strFolderName = alNSF[i].ToString().Substring(iSubPos + 1);
                            iSubPos = strFolderName.ToString().LastIndexOf('.');
                            if (iSubPos != -1)
                                strFolderName = strFolderName.ToString().Substring(0, iSubPos);
                        }

                        // for unmatched folder capability
                        iPosi = strSourcePath.LastIndexOf('\\');
                        // Keeps the path relative to the parent of strSourcePath, minus the file
                        // name. E.g. source C:\Mail\Export and file C:\Mail\Export\Work\a.eml give
                        // Export\Work. A file with no backslash after that point gives an empty
                        // folder name.
                        string strFolderFilter = alNSF[i].ToString().Substring(iPosi + 1);
                        iSubPos = strFolderFilter.LastIndexOf('\\');
                        if (iSubPos != -1)
                            strFolderFilter = strFolderFilter.Substring(0, iSubPos);
                        else
                            strFolderFilter = "";

                        try
                        {
                            // With blnOverSize set, only the first 25 files are converted;
                            // breaking here also skips the progress update for the 26th.
                            if (blnOverSize == true)
                                if (i >= 25) break;

                            // load 1 email at a time and save as EML
                            MailMessage msg = MailMessage.Load(alNSF[i].ToString());

                            // save MIME data in the temp directory
                            string strTempDir = Path.GetTempPath();
                            // Temp names carry the loop index, so each message has its own tmpN
                            // files; they are deleted only after a successful import.
                            string strpstFile = strTempDir + "\\tmp" + i.ToString() + ".eml";
                            msg.Save(strpstFile, SaveOptions.DefaultMsgUnicode);

                            NotesStream ns1 = null;
                            try
                            {
                                // The saved file is reloaded and saved as HTML to produce the
                                // rendering that feeds the Notes MIME body.
                                MailMessage msgHTML = MailMessage.Load(strpstFile);
                                string strpstFileHTML = strTempDir + "\\tmp" + i.ToString() + ".htm";
                                msgHTML.Save(strpstFileHTML, SaveOptions.DefaultHtml);
                                if (File.Exists(strpstFileHTML))
                                {
                                    string strFrom = msgHTML.From.ToString();

                                    string strSubject = msg.Subject.ToString();

                                    // create a NotesStream
                                    ns1 = ns.CreateStream();

                                    // create main document and save mime info at body section
                                    NotesDocument ndoc = this.nd.CreateDocument();
                                    // The Form item set to Memo makes Notes treat the document as
                                    // a mail memo.
                                    ndoc.ReplaceItemValue("Form", "Memo");
                                    NotesMIMEEntity nmMime = ndoc.CreateMIMEEntity("Body");
                                    nmMime.CreateHeader("Subject").SetHeaderVal(strSubject);
                                    NotesMIMEHeader nmHeader = nmMime.CreateHeader("Sendto");
                                    nmHeader.SetHeaderVal(msg.To.ToString());
                                    nmMime.CreateHeader("From").SetHeaderVal(strFrom);
                                    ndoc.ReplaceItemValue("PostedDate", msg.Date);
                                    ns1.Open(strpstFileHTML, "");
                                    // The HTML file's bytes become the content of the Body entity,
                                    // with the content type given by the decoded string and the
                                    // default MIME encoding.
                                    nmMime.SetContentFromBytes(ns1, StringDecoder.Decode(2214), default(MIME_ENCODING));
                                    ns.ConvertMime = true;

                                    // attachments support
                                    NotesRichTextItem rit = ndoc.CreateRichTextItem("Body");

                                    // Each attachment is saved to the temp directory under its
                                    // bare file name, embedded in a rich text Body item, and then
                                    // its temp copy is deleted. An attachment that has no usable
                                    // name or that fails is skipped without losing the message.
                                    foreach (Attachment att in msg.Attachments)
                                    {
                                        try
                                        {
                                            // "?" is removed before Path.GetFileName, so the name
                                            // contains no question marks when it is used as a file
                                            // name.
                                            string strAttFile = Path.GetFileName(att.Name.Replace("?", ""));
                                            if (string.IsNullOrEmpty(strAttFile))
                                                continue;
                                            string strAttPath = Path.Combine(strTempDir, strAttFile);
                                            att.Save(strAttPath);
                                            // EMBED THIS ATTACHMENT ON THE RICHTEXT FIELD ON NOTES
                                            rit.EmbedObject(
                                                 EMBED_TYPE.EMBED_ATTACHMENT, "",
                                                 strAttPath, "Body");
                                            // Delete the attachment temporary file.
                                            File.Delete(strAttPath);
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // save main document at unids folder
                                    ndoc.Save(true, true);
                                    // A second argument of true lets Notes create the folder when
                                    // it does not yet exist.
                                    ndoc.PutInFolder(strFolderFilter, true);

                                    // close Notes stream

                                    ns1.Close();

                                    // delete physical EML file
                                    File.Delete(strpstFileHTML);
                                    File.Delete(strpstFile);
                                }
                            }
                            catch
                            {
                                // Closes the stream on failure so the HTML temp file is no longer
                                // held open.
                                if (ns1 != null)
                                    ns1.Close();
                            }
                        }
                        catch
                        {
                        }

                        // Progress advances even when the message failed, so the count is files
                        // handled, not files imported.
                        UpdateProgress(i + 1);
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // Drops the session and database references; the next run builds a new
                    // session.
                    this.nd1 = null;
                    this.nd = null;
                    dbNotes = null;
                    this.ns = null;
                }
                catch
                {
                }

                string strMessage = string.Empty;

                // cancelled picks the resource text that heads the result; decoded text and the
                // output path are appended.
                if (this.cancelled == false)
                    strMessage = WizardResources._s1540;
                else
                    strMessage = WizardResources._s1567;

                strMessage += StringDecoder.Decode(2375) + this.txtRuleName.Text.Trim();

                string strPath1 = string.Empty;
                // Directory part of the output path, keeping the trailing backslash, e.g.
                // C:\Out\mail.nsf gives C:\Out\. With no backslash it stays empty and Explorer is
                // not opened.
                int iSubDir1 = this.txtRuleName.Text.LastIndexOf('\\');
                if (iSubDir1 != -1)
                {
                    strPath1 = this.txtRuleName.Text.Substring(0);
                    strPath1 = strPath1.Remove(iSubDir1 + 1);
                }
                // Buttons are reset before the blocking result box appears.
                StopTimer();
                DialogResult dlgResult1 = TopMostMessageBox.Show(strMessage, this.strName);
                // With blnOverSize set, a second message follows the result.
                if (blnOverSize)
                {
                    strMessage = WizardResources._s1644;
                    DialogResult dlgResult2 = TopMostMessageBox.Show(strMessage, this.strName);
                }

                // open notes directory
                if (Directory.Exists(strPath1))
                {
                    Process.Start("explorer", strPath1);
                }

                // open notes repository after conversion
                try
                {
                    // GetAssociatedProgram returns an empty string when the lookup fails; the
                    // Process.Start failure that follows is ignored.
                    Process.Start(GetAssociatedProgram(this.txtRuleName.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception exMain)
            {
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(exMain.Message);
                StopTimer();
            }
        }

        /// <summary>
        /// Writes each Notes database in alNSF to its own PST beside the output file, named from
        /// the output path plus the database name, and fills it through ReadFolderStructure. A
        /// failing database is added to strFailed, the run continues, and the failures are listed
        /// in the result message.
        /// </summary>
        private void NsfToPstBesideOutputFile()
        {
            try
            {
                string strFailed = string.Empty;
                {
                    // pst holds only the store being written; each one is disposed before the next
                    // is created, and the last is disposed after the loop.
                    this.pst = null;

                    for (int i = 0; i < alNSF.Count; i++)
                    {
                        try
                        {
                            if (cancelled == true)
                                break;

                            string strFileName = string.Empty;

                            int iPos = alNSF[i].ToString().LastIndexOf('\\');
                            if (iPos != -1)
                            {
                                strFileName = alNSF[i].ToString().Substring(iPos + 1);
                                // Drops the last four characters, e.g. D:\db\sales.nsf gives
                                // sales. A path without a backslash leaves the name empty.
                                strFileName = strFileName.Substring(0, strFileName.Length - 4);
                            }

                            FolderInfo fd = null;
                            if (this.pst != null)
                                this.pst.Dispose();

                            // E.g. output C:\Out\mail.pst and database sales give
                            // C:\Out\mail-sales.pst.
                            string strV = this.txtRuleName.Text.Substring(0, this.txtRuleName.Text.Length - 4);
                            strV = strV + "-" + strFileName + ".pst";

                            if (File.Exists(strV))
                            {
                                string strBaseName = strFileName;
                                // If that file exists, suffixes -0 to -99 are tried in order, e.g.
                                // mail-sales-0.pst. strFileName keeps the suffix, so the display
                                // name and folder name match the file.
                                for (int y = 0; y < 100; y++)
                                {
                                    strV = this.txtRuleName.Text.Substring(0, this.txtRuleName.Text.Length - 4);
                                    strFileName = strBaseName + "-" + y;
                                    strV = strV + "-" + strFileName + ".pst";
                                    if (!File.Exists(strV))
                                        break;
                                }
                            }

                            // The display name comes from the save dialog's file name, not from
                            // txtRuleName.
                            string strDisplayName = this.saveFile_dialog.FileName + "-" + strFileName;

                            this.pst = PersonalStorage.Create(strV.Trim(), FileFormatVersion.Unicode);

                            this.pst.Store.ChangeDisplayName(strDisplayName);

                            fd = this.pst.RootFolder;
                            // A null parentFolder makes this the top-level call, which opens the
                            // database and advances the progress bar for it. Because the root
                            // folder is passed and is not null, it writes into this PST and does
                            // not create its own.
                            ReadFolderStructure(0, null, fd, "", alNSF[i].ToString(), strFileName);
                        }
                        catch (Exception ex)
                        {
                            // Failure entries are joined with newlines and printed after the
                            // FAILED header.
                            strFailed += "\n" + alNSF[i] + ": " + ex.Message;
                        }
                    }

                    if (this.pst != null)
                        this.pst.Dispose();
                }

                string strMessage = string.Empty;

                // Three outcomes: full success, finished with failures, or cancelled; the
                // cancelled message does not list failures.
                if (this.cancelled == false && strFailed.Length == 0)
                    strMessage = WizardResources._s1808;
                else if (this.cancelled == false)
                    strMessage = "FAILED: PST Creation for these databases:" + strFailed + "\n\n";
                else
                    strMessage = WizardResources._s1835;

                // The output path is shown without its extension, because every PST is named from
                // that base.
                strMessage += StringDecoder.Decode(2745) + this.txtRuleName.Text.Trim().Substring(0, this.txtRuleName.Text.Trim().Length - 4) + WizardResources._s1862;

                string strPath1 = string.Empty;
                int iSubDir1 = this.txtRuleName.Text.LastIndexOf('\\');
                if (iSubDir1 != -1)
                {
                    strPath1 = this.txtRuleName.Text.Substring(0);
                    strPath1 = strPath1.Remove(iSubDir1 + 1);
                }
                // Same closing sequence as the other conversions: reset buttons, report, open the
                // directory and start the associated program.
                StopTimer();
                DialogResult dlgResult1 = TopMostMessageBox.Show(strMessage, this.strName);
                if (blnOverSize)
                {
                    strMessage = WizardResources._s1644;
                    DialogResult dlgResult2 = TopMostMessageBox.Show(strMessage, this.strName);
                }

                // open notes directory
                if (Directory.Exists(strPath1))
                {
                    Process.Start("explorer", strPath1);
                }

                // open notes repository after conversion
                try
                {
                    Process.Start(GetAssociatedProgram(this.txtRuleName.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception exMain)
            {
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(exMain.Message);
                StopTimer();
            }
        }

        /// <summary>
        /// Imports every message file in alNSF into one new PST at the output path. The
        /// subdirectories under strSourcePath are recreated as nested folders below an Inbox-type
        /// folder, and the standard folder names are added at the root when they are missing.
        /// </summary>
        private void MessageFilesToPst()
        {
            PersonalStorage ost = null;
            try
            {
                // The store's display name is taken from mainstrfilename.
                ost = PersonalStorage.Create(this.txtRuleName.Text.Trim(), FileFormatVersion.Unicode);
                ost.Store.ChangeDisplayName(this.mainstrfilename);
                ArrayList alStandardFolders = new ArrayList();
                alStandardFolders.Add("Inbox");
                //"Calendar"
                alStandardFolders.Add("Calendar");
                //"Contacts"
                alStandardFolders.Add("Contacts");
                //"Tasks"
                alStandardFolders.Add("Tasks");
                // "Journal"
                alStandardFolders.Add("Journal");
                //"Sent Items"
                alStandardFolders.Add("Sent Items");
                //"Drafts"
                alStandardFolders.Add("Drafts");
                // Substring(iPosi + 1) later skips the source path and its separator.
                int iPosi = strSourcePath.Length;

                int iPadFoldLen = 0;
                for (int i = 0; i < alNSF.Count; i++)
                {
                    if (cancelled == true)
                        break;

                    FolderInfo fi = null;
                    string str = string.Empty;
                    // The Inbox-type folder is named after the last segment of strSourcePath, e.g.
                    // C:\Mail\Export gives Export. This runs for each file, and if creating it
                    // throws, the store's predefined Inbox is used instead.
                    iPadFoldLen = strSourcePath.ToString().LastIndexOf('\\');
                    if (iPadFoldLen != -1)
                    {
                        str = strSourcePath.ToString().Substring(iPadFoldLen + 1);
                        try
                        {
                            fi = ost.CreatePredefinedFolder(str, StandardIpmFolder.Inbox);
                        }
                        catch
                        {
                            fi = ost.GetPredefinedFolder(StandardIpmFolder.Inbox);
                        }
                    }
                    else
                    {
                        // When the source path has no backslash, the folder is created under the
                        // name Inbox.
                        fi = ost.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    }
                    // E.g. source C:\Mail and file C:\Mail\Work\2020\a.eml give Work\2020\a.eml.
                    string strUT = alNSF[i].ToString().Substring(iPosi + 1);
                    iPadFoldLen = strSourcePath.ToString().LastIndexOf('\\');
                    // Each segment before a backslash is looked up under fi and reused, or added
                    // if missing, and fi moves down to it. In the example, Work then 2020 are
                    // visited and a.eml ends the walk.
                    if (iPadFoldLen != -1)
                        while (iPadFoldLen != -1)
                        {
                            iPadFoldLen = strUT.IndexOf('\\');
                            if (iPadFoldLen == -1)
                                break;
                            // check if folder already exists
                            string strF = strUT.Substring(0, iPadFoldLen);
                            FolderInfo fiChk = fi.GetSubFolder(strF);
                            if (fiChk == null)
                                fi = fi.AddSubFolder(strF);
                            else
                                fi = fiChk;
                            strUT = strUT.Remove(0, iPadFoldLen + 1);
                        }

                    if (blnOverSize == true)
                        if (i >= 25) break;

                    try
                    {
                        if (fi != null)
                        {
                            // load 1 email at a time and save as EML
                            MailMessage msg = MailMessage.Load(alNSF[i].ToString());

                            // added outlook
                            MapiMessage mpmsg1 = MapiMessage.FromMailMessage(msg);
                            // The loaded message is converted to its MAPI form so the PST folder
                            // can store it; a file that fails to load or convert is skipped
                            // silently.
                            fi.AddMessage(mpmsg1);
                        }
                    }
                    catch
                    {
                    }

                    // Counts files handled, including ones that failed.
                    UpdateProgress(i + 1);
                }

                // now check if all the predefined folders exist
                foreach (string strFolder in alStandardFolders)
                {
                    // Each standard name missing directly under the root is added as an ordinary
                    // subfolder; folders already present are left as they are.
                    if (ost.RootFolder.GetSubFolder(strFolder) == null)
                    {
                        ost.RootFolder.AddSubFolder(strFolder);
                    }
                }
                
                // Disposing closes the PST before the result message offers to open it.
                ost.Dispose();
                

                string strMessage = string.Empty;

                if (this.cancelled == false)
                    strMessage = WizardResources._s1540;
                else
                    strMessage = WizardResources._s1567;

                strMessage += StringDecoder.Decode(2375) + this.txtRuleName.Text.Trim();

                string strPath1 = string.Empty;
                int iSubDir1 = this.txtRuleName.Text.LastIndexOf('\\');
                if (iSubDir1 != -1)
                {
                    strPath1 = this.txtRuleName.Text.Substring(0);
                    strPath1 = strPath1.Remove(iSubDir1 + 1);
                }
                StopTimer();
                DialogResult dlgResult1 = TopMostMessageBox.Show(strMessage, this.strName);
                if (blnOverSize)
                {
                    strMessage = WizardResources._s1644;
                    DialogResult dlgResult2 = TopMostMessageBox.Show(strMessage, this.strName);
                }

                // open notes directory
                if (Directory.Exists(strPath1))
                {
                    Process.Start("explorer", strPath1);
                }

                // open notes repository after conversion
                try
                {
                    Process.Start(GetAssociatedProgram(this.txtRuleName.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception exMain)
            {
                // On failure the store is disposed before the error is shown, so the output file
                // is released.
                if (ost != null)
                    ost.Dispose();
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(exMain.Message);
                StopTimer();
            }
        }

        // -1 resets the progress display, n shows n items handled; safe from any thread
        private void UpdateProgress(int iCount)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the display may
            // update after the caller has moved on.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<int>(UpdateProgress), iCount);
                return;
            }
            if (iCount == -1)
            {
                progressBarFiles.Value = 0;
                lblStatus.Text = string.Empty;
            }
            else
            {
                // Value is clamped because setting it above Maximum throws; e.g. 30 with Maximum
                // 25 shows a full bar while the label reads 30 / N.
                progressBarFiles.Value = Math.Min(iCount, progressBarFiles.Maximum);
                lblStatus.Text = iCount.ToString() + " / " + alNSF.Count.ToString();
            }
        }

        // Ends the run's state so that a new run can start; safe from any thread
        private void StopTimer()
        {
            if (this.InvokeRequired)
            {
                // Queued to the UI thread like UpdateProgress, so this also returns before the
                // buttons change.
                this.BeginInvoke(new Action(StopTimer));
                return;
            }
            btnStart.Enabled = true;
            btnCancel.Enabled = false;
        }

        // The program that opens files of this file's extension, from the registry
        private string GetAssociatedProgram(string strFile)
        {
            string strProgram = string.Empty;
            try
            {
                // Two-step lookup: the extension key's default value names a class key, and that
                // key's shell\open\command default value holds the command line. A missing key
                // yields null, the exception is caught, and the result stays empty.
                RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(strFile));
                RegistryKey cmdKey = Registry.ClassesRoot.OpenSubKey(extKey.GetValue("").ToString() + "\\shell\\open\\command");
                // E.g. "C:\Program Files\App\app.exe" "%1" gives the path inside the first pair of
                // quotes, while notepad.exe %1 gives notepad.exe.
                strProgram = cmdKey.GetValue("").ToString();
                // the command line starts with the program, quoted or not
                if (strProgram.StartsWith("\""))
                    strProgram = strProgram.Substring(1, strProgram.IndexOf('"', 1) - 1);
                else if (strProgram.IndexOf(' ') != -1)
                    strProgram = strProgram.Substring(0, strProgram.IndexOf(' '));
            }
            catch
            {
            }
            // Empty when any step of the lookup failed.
            return strProgram;
        }

        /// <summary>
        /// Reads the Notes database at nsfPath and writes each of its folders, nested by "\" in the
        /// folder name, with its documents under folder. When folder is null the output goes into
        /// outputFolder itself: a PST named after the database, or with rdoMbox an MBOX file.
        /// level and parentFolder carry the walk down the nested folders; the first call passes null.
        /// </summary>
        private void ReadFolderStructure(int level, string parentFolder, FolderInfo folder, string outputFolder, string nsfPath, string name)
        {
            // Only a call with a null parentFolder is top-level: it opens the database, creates
            // output if needed, and in finally closes that output and reports progress. Recursive
            // calls always pass a non-null folder name.
            bool blnTop = parentFolder == null;
            PersonalStorage store = null;
            try
            {
                if (blnTop)
                {
                    // The session is created once and reused for later databases through the ns
                    // field.
                    if (this.ns == null)
                    {
                        this.ns = new Domino.NotesSession();
                        this.ns.Initialize("");
                    }
                    this.nd = this.ns.GetDatabase("", nsfPath, false);
                    // currentCount is reset for each database, so the 25-document limit applies to
                    // each database separately.
                    currentCount = 0;
                    parentFolder = string.Empty;
                    if (folder == null)
                    {
                        // E.g. outputFolder C:\Out and name sales give C:\Out\sales.pst or
                        // C:\Out\sales.mbox. In MBOX mode folder stays null, so every document of
                        // the database goes into that single file with no folders.
                        string strOutFile = outputFolder + "\\" + Path.GetFileNameWithoutExtension(name);
                        if (rdoMbox.Checked)
                            mboxWriter = new MboxrdStorageWriter(strOutFile + ".mbox", false);
                        else
                        {
                            store = PersonalStorage.Create(strOutFile + ".pst", FileFormatVersion.Unicode);
                            store.Store.ChangeDisplayName(name);
                            folder = store.RootFolder;
                        }
                    }
                }

                // E.g. at parent Projects the prefix is Projects\, and at the top it is empty, so
                // every folder view matches.
                string strPrefix = parentFolder.Length == 0 ? "" : parentFolder + "\\";
                ArrayList alSubFolders = new ArrayList();
                foreach (NotesView view in this.nd.Views)
                {
                    if (!view.IsFolder)
                        continue;
                    // The folder view whose name equals parentFolder holds the documents of this
                    // level.
                    if (view.Name == parentFolder)
                    {
                        // the documents of this folder
                        NotesDocument doc = view.GetFirstDocument();
                        for (; doc != null; doc = view.GetNextDocument(doc))
                        {
                            // Cancelling stops this document loop; the remaining views are still
                            // scanned, but each of their loops stops at its first document.
                            if (cancelled == true)
                                break;
                            // In the trial at most 25 documents of a database go through.
                            if (blnOverSize == true)
                                if (currentCount >= 25) break;
                            try
                            {
                                MailMessage msg = new MailMessage();
                                // Only documents with a MIME Body get a subject, sender,
                                // recipients and HTML body; others become messages carrying only
                                // their date and attachments.
                                NotesMIMEEntity nmMime = doc.GetMIMEEntity("Body");
                                if (nmMime != null)
                                {
                                    msg.Subject = getHeaderValue(nmMime, "Subject");
                                    msg.From = getHeaderValue(nmMime, "From");
                                    msg.To = getHeaderValue(nmMime, "SendTo");
                                    msg.HtmlBody = nmMime.ContentAsText;
                                }
                                DateTime dtPosted;
                                object[] posted = doc.GetItemValue("PostedDate");
                                // PostedDate is parsed from its string form; an empty or
                                // unparsable value leaves the message date unset.
                                if (posted.Length > 0 && DateTime.TryParse(posted[0].ToString(), out dtPosted))
                                    msg.Date = dtPosted;
                                foreach (NotesEmbeddedObject eo in doc.EmbeddedObjects)
                                {
                                    // Each embedded object is extracted to the temp directory
                                    // under its file name, attached to the message, and the temp
                                    // file is deleted.
                                    string strAttPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(eo.Name));
                                    eo.ExtractFile(strAttPath);
                                    msg.Attachments.Add(new Attachment(strAttPath));
                                    File.Delete(strAttPath);
                                }
                                if (folder == null)
                                    mboxWriter.WriteMessage(msg);
                                else
                                    folder.AddMessage(MapiMessage.FromMailMessage(msg));
                                // Only documents written without an exception are counted toward
                                // the limit.
                                currentCount++;
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if (view.Name.StartsWith(strPrefix))
                    {
                        // a folder below this one: the next part of its name is the next level
                        int iEnd = view.Name.IndexOf('\\', strPrefix.Length + 1);
                        // The child name runs up to the next backslash after the prefix, e.g.
                        // prefix Projects\ and view Projects\2021\Q1 give Projects\2021. At the
                        // top level, Projects\2021 gives Projects.
                        string strChild = iEnd == -1 ? view.Name : view.Name.Substring(0, iEnd);
                        // Several deeper views share one child name, so each child is recursed
                        // into only once.
                        if (!alSubFolders.Contains(strChild))
                            alSubFolders.Add(strChild);
                    }
                }

                foreach (string strChild in alSubFolders)
                {
                    // Strips the prefix and any backslashes, e.g. Projects\2021 gives 2021. An
                    // existing subfolder of that name is reused, so repeated names merge.
                    string strSub = strChild.Substring(strPrefix.Length).Trim('\\');
                    FolderInfo fiSub = null;
                    // In MBOX mode fiSub stays null, so the recursion keeps writing through
                    // mboxWriter.
                    if (folder != null)
                    {
                        fiSub = folder.GetSubFolder(strSub);
                        if (fiSub == null)
                            fiSub = folder.AddSubFolder(strSub);
                    }
                    ReadFolderStructure(level + 1, strChild, fiSub, outputFolder, nsfPath, name);
                }
            }
            finally
            {
                // Runs even after an exception. A store is disposed here only if this call created
                // it; a PST passed in by the caller is left for the caller to dispose. mboxWriter
                // is cleared so the next database starts fresh, and progress is set to the
                // database's position in alNSF plus one, or 0 when it is not listed.
                if (blnTop)
                {
                    if (store != null)
                        store.Dispose();
                    if (mboxWriter != null)
                        mboxWriter.Dispose();
                    mboxWriter = null;
                    UpdateProgress(alNSF.IndexOf(nsfPath) + 1);
                }
            }
        }

        // The value of the MIME header, or empty when the entity has none
        private string getHeaderValue(NotesMIMEEntity nmMime, string strHeader)
        {
            // Index 1 asks for the first header with that name; null means the entity has none.
            NotesMIMEHeader nmHeader = nmMime.GetNthHeader(strHeader, 1);
            return nmHeader == null ? string.Empty : nmHeader.GetHeaderVal();
        }
    }
}
