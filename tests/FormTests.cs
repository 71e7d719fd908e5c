using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nsf2Pst;
using Xunit;

// Drives the program's window as a user would: the form's own handlers, with its dialogs and message
// boxes answered as they appear.
public class FormTests : IDisposable
{
    private readonly frmMainControl form = new frmMainControl();
    private readonly string dir = Path.Combine(Path.GetTempPath(), "nsf2pst-" + Guid.NewGuid().ToString("N"));
    private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

    public FormTests()
    {
        Directory.CreateDirectory(dir);
        form.Show();
        WaitFor(() => form.Text.Contains("Trial"));
    }

    public void Dispose()
    {
        timers.ForEach(t => t.Stop());
        Answer(box => box.DialogResult = DialogResult.No);
        form.Close();
        Directory.Delete(dir, true);
    }

    private T Get<T>(string name)
    {
        return (T)typeof(frmMainControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
    }


    private static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(done());
    }

    // Answers the next dialog or message box that opens over the window.
    // A box that the answer doesn't fit is cancelled, so that a broken job fails instead of hanging.
    private void Answer(Action<Form> answer)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timers.Add(timer);
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType() != typeof(Form) && !(f is frmMainControl));
            if (box == null)
                return;
            timer.Stop();
            try
            {
                answer(box);
            }
            catch
            {
                box.DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
    }

    private string MakeFile(string relative)
    {
        string path = Path.Combine(dir, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "Subject: " + relative + "\r\n\r\nbody\r\n");
        return path;
    }

    private string[] Listed()
    {
        return Get<ArrayList>("alNSF").Cast<string>().OrderBy(s => s, StringComparer.Ordinal).ToArray();
    }

    [Fact]
    public void StartShowsTheTrialWithOneEmptyRow()
    {
        Assert.Equal("Nsf2Pst - Trial Version", form.Text.Trim());
        Assert.False(Get<Button>("btnRegistered").Visible);
        Assert.True(Get<Button>("btnBuy").Visible);
        DataGridView grid = Get<DataGridView>("gridBox");
        Assert.Equal(1, grid.Rows.Count);
        Assert.True(string.IsNullOrEmpty((string)grid.Rows[0].Cells[0].Value));
        Assert.Equal(0, Get<ComboBox>("cmbVersion").SelectedIndex);
        Assert.True(Get<RadioButton>("rdoPST").Checked);
        Assert.False(Get<Button>("btnCancel").Enabled);
    }

    [Fact]
    public void ChosenFilesAreListedWithTheirFolderAsOutput()
    {
        string a = MakeFile("a.eml"), b = MakeFile("b.eml");
        Answer(dialog =>
        {
            ComboBox fileName = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First();
            fileName.Text = "\"" + a + "\" \"" + b + "\"";
            dialog.Controls.OfType<Button>().First(c => c.Text == "Open").PerformClick();
        });
        Get<Button>("btnbrowsefiles").PerformClick();

        string folder = dir.Replace('/', '\\');
        Assert.Equal(new[] { folder + "\\a.eml", folder + "\\b.eml" }, Listed());
        Assert.Equal(2, Get<DataGridView>("gridBox").Rows.Count);
        Assert.StartsWith("2", Get<Label>("lblFileCount").Text);
        Assert.Equal(folder + "\\", Get<TextBox>("txtRuleName").Text);
        Assert.Equal(folder, Get<string>("strSourcePath"));
    }

    [Fact]
    public void AFolderIsScannedBelowLeavingOutExcludedFiles()
    {
        MakeFile("a.eml");
        MakeFile("Work\\2020\\c.eml".Replace('\\', Path.DirectorySeparatorChar));
        MakeFile("desktop.ini");
        MakeFile("Work\\Thumbs.db".Replace('\\', Path.DirectorySeparatorChar));
        Answer(dialog =>
        {
            typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Get<FolderBrowserDialog>("folderBrowse_dialog"), dir);
            dialog.Controls.OfType<Button>().First(c => c.Text == "OK").PerformClick();
        });
        Get<Button>("btnBrowseFolder").PerformClick();

        string folder = dir.Replace('/', '\\');
        Assert.Equal(new[] { folder + "\\Work\\2020\\c.eml", folder + "\\a.eml" }, Listed());
        Assert.Equal(folder, Get<TextBox>("txtSourceFolder").Text);
        Assert.Equal(folder, Get<string>("strSourcePath"));
        Assert.StartsWith("2", Get<Label>("lblFileCount").Text);
    }
}
