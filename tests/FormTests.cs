/*
 * Drives the main conversion form end to end on the test thread. Each test builds its input under
 * a fresh temporary folder, sets the source and output through the form's own buttons, starts a
 * run and then checks the files and message texts the run produced. Timers answer the dialogs, and
 * WaitFor keeps the message loop turning so those timers and the worker's updates can run while a
 * test waits. Private fields and controls are reached by reflection, so renaming one on the form
 * breaks these tests only at run time. Dispose stops every timer, answers any leftover box with
 * No, closes the form and deletes the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Domino;
using Nsf2Pst;
using Xunit;

// Drives the program's window as a user would: the form's own handlers, with its dialogs and message
// boxes answered as they appear.
public class FormTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own form, folder and timer
    /// list.
    /// </summary>
    private readonly frmMainControl form = new frmMainControl();
    /// <summary>
    /// The Guid in "N" format is 32 hex digits with no hyphens, so repeated or parallel runs never
    /// share a folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "nsf2pst-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so that Dispose can stop timers that are still ticking, and none of them answers a box
    /// after its test has ended.
    /// </summary>
    private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

    public FormTests()
    {
        Directory.CreateDirectory(dir);
        form.Show();
        // Blocks until the title contains "Trial", so every test starts after the form has set its
        // title; if that never happens, the constructor fails after about 12 seconds.
        WaitFor(() => form.Text.Contains("Trial"));
    }

    public void Dispose()
    {
        timers.ForEach(t => t.Stop());
        // Armed before Close so that a box opened during closing is answered No instead of
        // blocking Dispose; this timer is added after the stops above, so it is still running.
        Answer(box => box.DialogResult = DialogResult.No);
        form.Close();
        // The recursive delete removes the inputs and every output the runs wrote below the
        // folder.
        Directory.Delete(dir, true);
    }

    private T Get<T>(string name)
    {
        // GetField returns null for a missing name, so a misspelt field surfaces as a
        // NullReferenceException, and a wrong T as an InvalidCastException.
        return (T)typeof(frmMainControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
    }


    private static void WaitFor(Func<bool> done)
    {
        // 600 rounds of a 20 ms sleep give roughly 12 seconds, plus handler time, before the check
        // gives up; DoEvents lets queued timer ticks and control updates run on this thread.
        for (int i = 0; i < 600 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        // Checks once more so that a timeout fails the test instead of letting it go on.
        Assert.True(done());
    }

    // Answers the next dialog or message box that opens over the window, or every one until stopped.
    // A box that the answer doesn't fit is cancelled, so that a broken conversion fails instead of hanging.
    private System.Windows.Forms.Timer Answer(Action<Form> answer, bool every = false)
    {
        // A Windows Forms timer ticks only while messages are pumped. A modal dialog's own loop
        // pumps them, so a timer armed before a click can answer the dialog that the click is
        // still waiting on.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timers.Add(timer);
        timer.Tick += (s, e) =>
        {
            // Takes the first visible open form whose type is neither plain Form nor the main
            // form.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType() != typeof(Form) && !(f is frmMainControl));
            // Nothing has opened yet, so the timer keeps ticking until something does.
            if (box == null)
                return;
            // A one-shot timer stops before answering, so the box it is handling is not answered
            // again on the next tick.
            if (!every)
                timer.Stop();
            try
            {
                answer(box);
            }
            catch
            {
                // Cancel closes the modal box, so the click that opened it returns and the test
                // fails on its assertions rather than hanging.
                box.DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
        return timer;
    }

    private string MakeFile(string relative)
    {
        string path = Path.Combine(dir, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Writes a multipart message with an HTML part and a note.txt attachment. The subject is
        // the file's own name, so "c.eml" identifies its message after conversion.
        File.WriteAllText(path, "From: Ann <ann@example.com>\r\nTo: Bob <bob@example.com>, Cy <cy@example.com>\r\nSubject: " + Path.GetFileName(path) +
            "\r\nDate: Tue, 01 Dec 2026 10:00:00 +0000\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\nContent-Type: text/html\r\n\r\n<p>Hello</p>\r\n" +
            "--b\r\nContent-Type: text/plain; name=note.txt\r\nContent-Disposition: attachment; filename=note.txt\r\n\r\nattached\r\n--b--\r\n");
        return path;
    }

    // A Notes database, made through the Domino stand-in, whose documents lie in Work and Work\2020.
    private string MakeDatabase(string name, int documents)
    {
        // The HTML body and attachment files are shared by every database and rewritten on each
        // call.
        string path = Path.Combine(dir, "in", name), html = Path.Combine(dir, "body.htm"), attachment = Path.Combine(dir, "note.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(html, "<p>Hello</p>");
        File.WriteAllText(attachment, "attached");
        NotesSession session = new NotesSession();
        NotesDatabase db = session.GetDatabase("", "", true).CreateFromTemplate("", path, true, 0);
        for (int i = 0; i < documents; i++)
        {
            NotesDocument doc = db.CreateDocument();
            NotesMIMEEntity mime = doc.CreateMIMEEntity("Body");
            // Each subject is the database name plus the index, so the second document of a.nsf is
            // "a.nsf 1".
            mime.CreateHeader("Subject").SetHeaderVal(name + " " + i);
            mime.CreateHeader("From").SetHeaderVal("Ann <ann@example.com>");
            mime.CreateHeader("SendTo").SetHeaderVal("Bob <bob@example.com>, Cy <cy@example.com>");
            NotesStream stream = session.CreateStream();
            stream.Open(html, "");
            mime.SetContentFromBytes(stream, "text/html", MIME_ENCODING.ENC_NONE);
            doc.ReplaceItemValue("PostedDate", new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc));
            doc.CreateRichTextItem("Body").EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", attachment, "Body");
            doc.Save(true, false);
            // Even indexes go to Work and odd ones to Work\2020, so three documents put indexes 0
            // and 2 in Work and index 1 in Work\2020.
            doc.PutInFolder(i % 2 == 0 ? "Work" : "Work\\2020", true);
        }
        return path;
    }

    // Picks a folder in the dialog that the button opens.
    private void PickFolder(string button, string folder)
    {
        Answer(dialog =>
        {
            // The box handed in is only used for its OK button; the path is written into the
            // private selectedPath field of the form's own FolderBrowserDialog, which is what the
            // form reads back.
            typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Get<FolderBrowserDialog>("folderBrowse_dialog"), folder);
            dialog.Controls.OfType<Button>().First(c => c.Text == "OK").PerformClick();
        });
        // The answer has to be armed before this click, because PerformClick does not return until
        // the dialog has closed.
        Get<Button>(button).PerformClick();
    }

    // Types the file name into the open or save dialog that the button opens and accepts it.
    private void ChooseFile(string button, string fileName, string accept)
    {
        Answer(dialog =>
        {
            // The topmost control whose exact type is ComboBox, subclasses left out, is taken as
            // the file name field.
            dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = fileName;
            // The accept text is the caption of the button to press, "Open" or "Save".
            dialog.Controls.OfType<Button>().First(c => c.Text == accept).PerformClick();
        });
        Get<Button>(button).PerformClick();
    }

    // Starts the conversion, with Cancel pressed at once when asked, and closes each message box as it
    // comes; hands back their texts.
    private List<string> Run(bool cancel = false)
    {
        List<string> texts = new List<string>();
        System.Windows.Forms.Timer timer = Answer(box =>
        {
            // If the box has no msgbox_text field, this throws, and Answer's catch cancels the box
            // instead of recording it.
            texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            box.DialogResult = DialogResult.OK;
        }, true);
        Get<Button>("btnStart").PerformClick();
        // Clicked as soon as the Start click returns, while the worker thread may still be
        // working.
        if (cancel)
            Get<Button>("btnCancel").PerformClick();
        // Waits for the worker to end and for Start to be enabled again, so every box from this
        // run has been answered.
        WaitFor(() => !Get<Thread>("workerThread").IsAlive && Get<Button>("btnStart").Enabled);
        // Stopped so that boxes shown later in the test are not added to this run's list.
        timer.Stop();
        return texts;
    }

    private string Output(params string[] parts)
    {
        // Builds the path of the form's export folder, "ExportPST" plus today's date as _yyyyMMdd,
        // with any given parts appended; ("a.nsf", "a.pst") gives that folder\a.nsf\a.pst.
        return Path.Combine(new[] { dir, "ExportPST" + DateTime.Now.ToString("_yyyyMMdd") }.Concat(parts).ToArray());
    }

    private string[] Listed()
    {
        // An ordinal sort puts uppercase before lowercase, since 'W' is 0x57 and 'a' is 0x61,
        // which is why Work\2020\c.eml is listed before a.eml.
        return Get<ArrayList>("alNSF").Cast<string>().OrderBy(s => s, StringComparer.Ordinal).ToArray();
    }

    [Fact]
    public void StartShowsTheTrialWithOneEmptyRow()
    {
        Assert.Equal("Nsf2Pst - Trial Version", form.Text.Trim());
        Assert.False(Get<Button>("btnRegistered").Visible);
        Assert.True(Get<Button>("btnBuy").Visible);
        DataGridView grid = Get<DataGridView>("gridBox");
        // With nothing chosen, the grid holds a single row whose first cell is empty.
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
        // Both paths go into the file name box, each in quotes and separated by a space, so that
        // two files are selected at once.
        ChooseFile("btnbrowsefiles", "\"" + a + "\" \"" + b + "\"", "Open");

        // The form reports paths with backslashes, so the expected paths are built the same way.
        string folder = dir.Replace('/', '\\');
        Assert.Equal(new[] { folder + "\\a.eml", folder + "\\b.eml" }, Listed());
        Assert.Equal(2, Get<DataGridView>("gridBox").Rows.Count);
        Assert.StartsWith("2", Get<Label>("lblFileCount").Text);
        // The output box gets the source folder followed by a trailing backslash.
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
        PickFolder("btnBrowseFolder", dir);

        string folder = dir.Replace('/', '\\');
        // desktop.ini and Thumbs.db are left out, while c.eml two folders down is still found.
        Assert.Equal(new[] { folder + "\\Work\\2020\\c.eml", folder + "\\a.eml" }, Listed());
        Assert.Equal(folder, Get<TextBox>("txtSourceFolder").Text);
        Assert.Equal(folder, Get<string>("strSourcePath"));
        Assert.StartsWith("2", Get<Label>("lblFileCount").Text);
    }

    [Fact]
    public void EachDatabaseBecomesAPstOfItsNestedFolders()
    {
        MakeDatabase("a.nsf", 3);
        MakeDatabase("b.nsf", 2);
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        Get<RadioButton>("rdoPST").Checked = true;
        PickFolder("btnOutputPath", dir);

        List<string> texts = Run();

        Assert.Equal("SUCCESS: PST Creation is Complete...\n\nOutput path is: " + dir + "\\ExportPST" + DateTime.Now.ToString("_yyyyMMdd"), texts.Single());
        string pst = File.ReadAllText(Output("a.nsf", "a.pst"));
        Assert.StartsWith("PST: a.nsf", pst);
        Assert.Contains("FOLDER: Work\nMESSAGE IN: Work\n", pst);
        Assert.Contains("FOLDER: Work\\2020\nMESSAGE IN: Work\\2020\n", pst);
        // Splitting on the marker gives one more piece than there are markers: three documents
        // give four pieces, so the count is 3.
        Assert.Equal(3, pst.Split(new[] { "MESSAGE IN: " }, StringSplitOptions.None).Length - 1);
        Assert.Contains("Subject: a.nsf 1", pst);
        Assert.Contains("From: Ann <ann@example.com>", pst);
        Assert.Contains("To: Bob <bob@example.com>, Cy <cy@example.com>", pst);
        Assert.Contains("Date: Tue, 01 Dec 2026", pst);
        Assert.Contains("<p>Hello</p>", pst);
        Assert.Contains("filename=note.txt", pst);
        Assert.Contains("Subject: b.nsf 1", File.ReadAllText(Output("b.nsf", "b.pst")));

        // Adds a file that is not a database; the failure text names its path, followed by ": "
        // and the reason.
        File.WriteAllText(Path.Combine(dir, "in", "broken.nsf"), "not a database");
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        Assert.StartsWith("FAILED: PST Creation for these databases:\n" + Path.Combine(dir, "in").Replace('/', '\\') + "\\broken.nsf: ", Run().Single());
    }

    [Fact]
    public void WithMboxEachDatabaseBecomesAnMboxOfAllItsDocuments()
    {
        MakeDatabase("a.nsf", 3);
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        Get<RadioButton>("rdoMbox").Checked = true;
        PickFolder("btnOutputPath", dir);

        Assert.StartsWith("SUCCESS", Run().Single());
        List<MimeKit.MimeMessage> messages = new List<MimeKit.MimeMessage>();
        using (FileStream mbox = File.OpenRead(Output("a.nsf", "a.mbox")))
        {
            MimeKit.MimeParser parser = new MimeKit.MimeParser(mbox, MimeKit.MimeFormat.Mbox);
            while (!parser.IsEndOfStream)
                messages.Add(parser.ParseMessage());
        }
        // The subjects are expected in the order "a.nsf 0", "a.nsf 2", "a.nsf 1", not in index
        // order.
        Assert.Equal(new[] { "a.nsf 0", "a.nsf 2", "a.nsf 1" }, messages.Select(m => m.Subject));
        // MimeKit writes the display name in quotes.
        Assert.Equal("\"Ann\" <ann@example.com>", messages[0].From.ToString());
        Assert.Equal(2, messages[0].To.Count);
        Assert.Equal("<p>Hello</p>", messages[0].HtmlBody.Trim());
        Assert.Equal("note.txt", messages[0].Attachments.OfType<MimeKit.MimePart>().Single().FileName);
    }

    [Fact]
    public void OtherWritesAPstBesideTheOutputFileForEachDatabase()
    {
        MakeDatabase("a.nsf", 1);
        MakeDatabase("b.nsf", 1);
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        Get<RadioButton>("rdoOther").Checked = true;
        Directory.CreateDirectory(Path.Combine(dir, "out"));
        ChooseFile("btnOutputPath", Path.Combine(dir, "out", "mail.pst"), "Save");

        // This run shows two boxes, and the first one includes the output path without its .pst
        // extension.
        Assert.Equal(new[] { "{1808}{2745}" + Path.Combine(dir, "out", "mail") + "{1862}", "{1644}" }, Run());
        Run();

        // After the second run, each database has two files, one of them with "-0" added to its
        // name.
        Assert.Equal(new[] { "mail-a-0.pst", "mail-a.pst", "mail-b-0.pst", "mail-b.pst" }, Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        Assert.Contains("Subject: a.nsf 0", File.ReadAllText(Path.Combine(dir, "out", "mail-a-0.pst")));

        File.WriteAllText(Path.Combine(dir, "in", "broken.nsf"), "not a database");
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        Assert.StartsWith("FAILED: PST Creation for these databases:\n" + Path.Combine(dir, "in").Replace('/', '\\') + "\\broken.nsf: ", Run()[0]);
    }

    [Fact]
    public void TheTrialTakes25DocumentsOfADatabase()
    {
        // Makes 26 documents so that exactly one more than the trial limit is available.
        MakeDatabase("a.nsf", 26);
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        PickFolder("btnOutputPath", dir);

        Run();

        Assert.Equal(25, File.ReadAllText(Output("a.nsf", "a.pst")).Split(new[] { "MESSAGE IN: " }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void CancelSkipsTheDatabasesLeftAndSaysTheUserEndedIt()
    {
        MakeDatabase("a.nsf", 1);
        MakeDatabase("b.nsf", 1);
        PickFolder("btnBrowseFolder", Path.Combine(dir, "in"));
        PickFolder("btnOutputPath", dir);

        Assert.StartsWith("FAILED: PST Creation, because the Process was terminated by USER...", Run(true).Single());
        // The second database's export folder is never created once the run is cancelled.
        Assert.False(Directory.Exists(Output("b.nsf")));
    }

    [Fact]
    public void MessageFilesBecomeMemosInANotesDatabaseMirroringTheirFolders()
    {
        MakeFile(Path.Combine("src", "a.eml"));
        MakeFile(Path.Combine("src", "Work", "b.eml"));
        MakeFile(Path.Combine("src", "Work", "2020", "c.eml"));
        PickFolder("btnBrowseFolder", Path.Combine(dir, "src"));
        Get<RadioButton>("rdoNSF").Checked = true;
        Directory.CreateDirectory(Path.Combine(dir, "out"));
        ChooseFile("btnOutputPath", Path.Combine(dir, "out", "mail.nsf"), "Save");

        Assert.Equal(new[] { "{1540}{2375}" + Path.Combine(dir, "out", "mail.nsf"), "{1644}" }, Run());

        NotesDatabase db = new NotesSession().GetDatabase("", Path.Combine(dir, "out", "mail.nsf"), false);
        // The views are named after the source folder and its subfolders, joined with backslashes,
        // not after full paths.
        Assert.Equal(new[] { "src", "src\\Work", "src\\Work\\2020" }, db.Views.Select(v => v.Name).OrderBy(n => n, StringComparer.Ordinal));
        NotesDocument doc = db.Views.Single(v => v.Name == "src\\Work\\2020").GetFirstDocument();
        Assert.Equal("Memo", doc.GetItemValue("Form").Single());
        NotesMIMEEntity mime = doc.GetMIMEEntity("Body");
        Assert.Equal("c.eml", mime.GetNthHeader("Subject", 1).GetHeaderVal());
        Assert.Equal("\"Bob\" <bob@example.com>, \"Cy\" <cy@example.com>", mime.GetNthHeader("SendTo", 1).GetHeaderVal());
        Assert.Equal("\"Ann\" <ann@example.com>", mime.GetNthHeader("From", 1).GetHeaderVal());
        // PostedDate comes back as a string, so it is parsed and converted to UTC before
        // comparing.
        Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), DateTime.Parse((string)doc.GetItemValue("PostedDate").Single()).ToUniversalTime());
        Assert.Equal("<p>Hello</p>", mime.ContentAsText.Trim());
        Assert.Equal("note.txt", doc.EmbeddedObjects.Single().Name);
    }

    [Fact]
    public void OtherFilesMessageFilesIntoOnePstUnderAnInboxNamedAfterTheSource()
    {
        MakeFile(Path.Combine("src", "a.eml"));
        MakeFile(Path.Combine("src", "Work", "2020", "c.eml"));
        PickFolder("btnBrowseFolder", Path.Combine(dir, "src"));
        Get<RadioButton>("rdoOther").Checked = true;
        Directory.CreateDirectory(Path.Combine(dir, "out"));
        ChooseFile("btnOutputPath", Path.Combine(dir, "out", "mail.pst"), "Save");

        Assert.Equal(new[] { "{1540}{2375}" + Path.Combine(dir, "out", "mail.pst"), "{1644}" }, Run());

        string pst = File.ReadAllText(Path.Combine(dir, "out", "mail.pst"));
        // The PST is named NotesExport plus the date, and its first folder is the source folder's
        // own name.
        Assert.StartsWith("PST: NotesExport" + DateTime.Now.ToString("_yyyyMMdd") + "\nFOLDER: src\nMESSAGE IN: src\n", pst);
        Assert.Contains("FOLDER: src\\Work\\2020\nMESSAGE IN: src\\Work\\2020\n", pst);
        Assert.Contains("Subject: c.eml", pst);
        // The file ends with two folders that hold no messages.
        Assert.EndsWith("FOLDER: Sent Items\nFOLDER: Drafts\n", pst);
        // The status label shows processed over total, and both files were processed.
        Assert.Equal("2 / 2", Get<Label>("lblStatus").Text);
    }

    [Fact]
    public void AnOutputThatCantBeMadeEndsTheRunWithAMessage()
    {
        MakeFile("a.eml");
        PickFolder("btnBrowseFolder", dir);
        Get<RadioButton>("rdoNSF").Checked = true;
        // The "missing" folder does not exist, so the NSF cannot be created and the run ends after
        // a single box.
        Get<TextBox>("txtRuleName").Text = Path.Combine(dir, "missing", "mail.nsf");
        Assert.Equal(new[] { "{1386}" }, Run());

        Get<RadioButton>("rdoOther").Checked = true;
        Get<TextBox>("txtRuleName").Text = Path.Combine(dir, "missing", "mail.pst");
        Assert.Contains("missing", Run().Single());
        // The failed run leaves no "missing" folder behind.
        Assert.False(Directory.Exists(Path.Combine(dir, "missing")));
    }
}
