/*
 * Runs frmMainControl as the app's main window, on an STA thread, until it closes.
 */
using System;
using System.Windows.Forms;

namespace Nsf2Pst
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMainControl());
        }
    }
}
