/*
 * Both overloads end in the three-argument Show. When called from another thread, it runs itself
 * again through Invoke on the first open form's thread. It then shows the box owned by a hidden
 * top-most 1×1 form placed off screen, and disposes that form once the user answers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nsf2Pst
{
    // A message box over every window, shown on the window's thread whichever thread asks for it.
    internal static class TopMostMessageBox
    {
        internal static DialogResult Show(string text, string title)
        {
            return Show(text, title, MessageBoxButtons.OK);
        }

        internal static DialogResult Show(string text, string title, MessageBoxButtons buttons)
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            // With no open form, the box is shown on the calling thread.
            if (main != null && main.InvokeRequired)
                return (DialogResult)main.Invoke(new Func<DialogResult>(() => Show(text, title, buttons)));

            using (Form topForm = new Form())
            {
                topForm.TopMost = true;
                topForm.ShowInTaskbar = false;
                topForm.StartPosition = FormStartPosition.Manual;
                topForm.Location = new Point(-2000, -2000);
                topForm.Size = new Size(1, 1);
                topForm.Show();
                return MessageBox.Show(topForm, text, title, buttons);
            }
        }
    }
}
