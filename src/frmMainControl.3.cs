using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections;

namespace Nsf2Pst
{
    public partial class frmMainControl : Form
    {
        private bool contactsExport = false;
        private bool excludeSubfolders = false;
        private TextBox outputLocationTextbox;
        private string applicationName;
        private ArrayList databases;

        private void NsfToPstMultipleMain()
        {
            try
            {
                // Databases are processed in list order, each into its own subfolder of the output
                // location named after the file part of its path.
                for (int i = 0; i < databases.Count; i++)
                {
                    try
                    {
                        // This flag serves as the cancel signal: once set, the remaining databases
                        // are skipped and the final message reports termination by the user.
                        if (excludeSubfolders)
                        {
                            break;
                        }

                        // A path with no backslash leaves the name empty, so that database writes
                        // straight into the output location itself.
                        string ndbName = string.Empty;
                        int slashPos = databases[i].ToString().LastIndexOf('\\');
                        if (slashPos != -1)
                            ndbName = databases[i].ToString().Substring(slashPos + 1);

                        string outputFolder = outputLocationTextbox.Text + "\\" + ndbName;
                        Directory.CreateDirectory(outputFolder);

                        ReadFolderStructure(1, null, null, outputFolder, databases[i].ToString(), ndbName);
                    }
                    catch { }
                }


                string successStatus;
                if (excludeSubfolders)
                    successStatus = "FAILED: PST Creation, because the Process was terminated by USER...";
                else
                    successStatus = "SUCCESS: PST Creation is Complete...\n\n";
                successStatus += "Output path is: " + outputLocationTextbox.Text.Trim();
                string destinationFolder = outputLocationTextbox.Text;
                // Done() runs before any message box is shown.
                Done();
                TopMostMessageBox.Show(successStatus, applicationName);

                if (contactsExport)
                {
                    successStatus = "In database there were some non contact items found too. You can view find those items logged in output directory under log.txt file.";
                    DialogResult ret = TopMostMessageBox.Show(successStatus, applicationName);
                }


                if (Directory.Exists(destinationFolder))
                {
                    Process.Start("explorer.exe", destinationFolder);
                }

                // A failure to open the parent folder is ignored so the run still ends without an
                // error dialog.
                try
                {
                    Process.Start(getParentDirectory(outputLocationTextbox.Text.Trim()));
                }
                catch { }
            }
            catch (Exception ex)
            {
                DialogResult ret = MessageBox.Show(ex.Message);
            }
        }
    }
}
