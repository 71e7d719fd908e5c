/*
 * Converts each database path in alNSF in turn: each gets its own folder under the output path in
 * txtRuleName and is passed to ReadFolderStructure. A failure in one database is recorded and the
 * loop moves on to the next, while the cancelled flag ends the loop early. Afterwards one result
 * message is built, the timer is stopped, the message is shown and the output folder is opened in
 * Explorer.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections;

namespace Nsf2Pst
{
    public partial class frmMainControl : Form
    {
        /// <summary>
        /// Only read here; when true, a second notice about non-contact items follows the result
        /// message.
        /// </summary>
        private bool contactsExport = false;

        private void NsfToPstMultipleMain()
        {
            try
            {
                string failedDatabases = string.Empty;
                for (int i = 0; i < alNSF.Count; i++)
                {
                    try
                    {
                        // Checked once at the top of each pass, before the next database is
                        // started.
                        if (cancelled)
                        {
                            break;
                        }

                        string ndbName = string.Empty;
                        int slashPos = alNSF[i].ToString().LastIndexOf('\\');
                        // A path with no backslash leaves ndbName empty, so its output goes
                        // straight into the root folder; for example C:\mail\a.nsf gives a.nsf and
                        // the folder <root>\a.nsf.
                        if (slashPos != -1)
                            ndbName = alNSF[i].ToString().Substring(slashPos + 1);

                        string outputFolder = txtRuleName.Text + "\\" + ndbName;
                        Directory.CreateDirectory(outputFolder);

                        ReadFolderStructure(1, null, null, outputFolder, alNSF[i].ToString(), ndbName);
                    }
                    catch (Exception ex)
                    {
                        // Catching here keeps one bad database from stopping the rest; each
                        // failure adds a line holding its path and error message.
                        failedDatabases += "\n" + alNSF[i] + ": " + ex.Message;
                    }
                }


                string successStatus;
                // Cancellation takes precedence over recorded failures when the message is chosen.
                if (cancelled)
                    successStatus = "FAILED: PST Creation, because the Process was terminated by USER...";
                else if (failedDatabases.Length > 0)
                    successStatus = "FAILED: PST Creation for these databases:" + failedDatabases + "\n\n";
                else
                    successStatus = "SUCCESS: PST Creation is Complete...\n\n";
                successStatus += "Output path is: " + txtRuleName.Text.Trim();
                string destinationFolder = txtRuleName.Text;
                // StopTimer() runs before any message box is shown.
                StopTimer();
                TopMostMessageBox.Show(successStatus, strName);

                if (contactsExport)
                {
                    successStatus = "In database there were some non contact items found too. You can view find those items logged in output directory under log.txt file.";
                    DialogResult ret = TopMostMessageBox.Show(successStatus, strName);
                }


                if (Directory.Exists(destinationFolder))
                {
                    Process.Start("explorer.exe", destinationFolder);
                }

                try
                {
                    // Any error from opening the parent folder is ignored, so it cannot reach the
                    // outer catch.
                    Process.Start(getParentDirectory(txtRuleName.Text.Trim()));
                }
                catch { }
            }
            catch (Exception ex)
            {
                DialogResult ret = MessageBox.Show(ex.Message);
            }
        }

        // The folder above path
        private string getParentDirectory(string path)
        {
            // Trailing backslashes are trimmed first, so C:\out\ gives C:, and a path with no
            // backslash comes back unchanged.
            int pos = path.TrimEnd('\\').LastIndexOf('\\');
            if (pos == -1)
                return path;
            return path.Substring(0, pos);
        }
    }
}
