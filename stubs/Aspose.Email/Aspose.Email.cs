// Stand-in for Aspose.Email, a paid mail library that no registry here serves. Messages hand on to
// MimeKit. A PST keeps its folders and messages in memory and is written on Dispose as a plain text
// file: its display name, each folder's path and each message's MIME text. Only the members that
// Nsf2Pst calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using MimeKit;

namespace Aspose.Email.Mail
{
    /// <summary>
    /// Both options are blank instances told apart only by reference; Aspose.Email's
    /// DefaultMsgUnicode writes an Outlook .msg file, where this stub writes MIME text.
    /// </summary>
    public class SaveOptions
    {
        // The message's MIME text.
        public static readonly SaveOptions DefaultMsgUnicode = new SaveOptions();
        // The message's HTML body.
        public static readonly SaveOptions DefaultHtml = new SaveOptions();
    }

    public class MailMessage
    {
        private readonly MimeMessage message;
        private readonly string textBody;
        private readonly List<Attachment> attachments = new List<Attachment>();

        public MailMessage() : this(new MimeMessage()) { }

        private MailMessage(MimeMessage message)
        {
            this.message = message;
            HtmlBody = message.HtmlBody;
            textBody = message.TextBody;
            foreach (MimePart part in message.Attachments.OfType<MimePart>())
                attachments.Add(new Attachment(part));
        }

        /// <summary>
        /// Reads MIME text only, through MimeKit; Aspose.Email's Load also reads Outlook .msg
        /// files.
        /// </summary>
        public static MailMessage Load(string path) { return new MailMessage(MimeMessage.Load(path)); }

        /// <summary>
        /// From and To are plain strings here, where Aspose.Email has a MailAddress for From and a
        /// collection for To; text that does not parse as addresses leaves the list empty.
        /// </summary>
        public string From
        {
            get { return message.From.ToString(); }
            set { setAddresses(message.From, value); }
        }

        public string To
        {
            get { return message.To.ToString(); }
            set { setAddresses(message.To, value); }
        }

        public string Subject
        {
            get { return message.Subject ?? string.Empty; }
            set { message.Subject = value; }
        }

        public DateTime Date
        {
            get { return message.Date.LocalDateTime; }
            set { message.Date = value; }
        }

        public string HtmlBody { get; set; }

        public List<Attachment> Attachments { get { return attachments; } }

        public void Save(string path, SaveOptions options)
        {
            if (options == SaveOptions.DefaultHtml)
                File.WriteAllText(path, HtmlBody ?? "<pre>" + WebUtility.HtmlEncode(textBody) + "</pre>");
            else
                File.WriteAllText(path, ToMimeText());
        }

        internal string ToMimeText()
        {
            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = textBody;
            builder.HtmlBody = HtmlBody;
            foreach (Attachment att in attachments)
                builder.Attachments.Add(att.Name, att.Content);
            message.Body = builder.ToMessageBody();
            using (MemoryStream ms = new MemoryStream())
            {
                message.WriteTo(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static void setAddresses(InternetAddressList list, string value)
        {
            InternetAddressList parsed;
            list.Clear();
            if (InternetAddressList.TryParse(value ?? string.Empty, out parsed))
                list.AddRange(parsed);
        }
    }

    public class Attachment
    {
        internal readonly byte[] Content;

        public Attachment(string fileName)
        {
            Name = Path.GetFileName(fileName);
            Content = File.ReadAllBytes(fileName);
        }

        internal Attachment(MimePart part)
        {
            Name = part.FileName ?? "attachment";
            using (MemoryStream ms = new MemoryStream())
            {
                part.Content.DecodeTo(ms);
                Content = ms.ToArray();
            }
        }

        public string Name { get; private set; }

        public void Save(string path) { File.WriteAllBytes(path, Content); }
    }
}

namespace Aspose.Email.Outlook
{
    public class MapiMessage
    {
        internal string MimeText;

        public static MapiMessage FromMailMessage(MailMessage msg) { return new MapiMessage { MimeText = msg.ToMimeText() }; }
    }
}

namespace Aspose.Email.Outlook.Pst
{
    public enum FileFormatVersion { Unicode }
    public enum StandardIpmFolder { Inbox }

    public class FolderInfo
    {
        internal readonly List<FolderInfo> SubFolders = new List<FolderInfo>();
        internal readonly List<MapiMessage> Messages = new List<MapiMessage>();
        internal StandardIpmFolder? Kind;

        internal FolderInfo(string name) { DisplayName = name; }

        public string DisplayName { get; private set; }

        public void ChangeDisplayName(string name) { DisplayName = name; }

        public FolderInfo AddSubFolder(string name)
        {
            FolderInfo folder = new FolderInfo(name);
            SubFolders.Add(folder);
            return folder;
        }

        // null when there is no subfolder of that name.
        public FolderInfo GetSubFolder(string name) { return SubFolders.Find(f => f.DisplayName == name); }

        public void AddMessage(MapiMessage msg) { Messages.Add(msg); }

        internal void Write(TextWriter writer, string path)
        {
            foreach (MapiMessage msg in Messages)
            {
                writer.WriteLine("MESSAGE IN: " + path);
                writer.WriteLine(msg.MimeText);
            }
            foreach (FolderInfo folder in SubFolders)
            {
                string folderPath = path.Length == 0 ? folder.DisplayName : path + "\\" + folder.DisplayName;
                writer.WriteLine("FOLDER: " + folderPath);
                folder.Write(writer, folderPath);
            }
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;

        private PersonalStorage(string path)
        {
            this.path = path;
            Store = new FolderInfo(string.Empty);
            RootFolder = new FolderInfo(string.Empty);
        }

        // The file is made at once, so a path that can't be written fails here.
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            File.WriteAllText(path, string.Empty);
            return new PersonalStorage(path);
        }

        public FolderInfo Store { get; private set; }
        public FolderInfo RootFolder { get; private set; }

        // The folder of that kind when there is one already, else a new one under the root.
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            FolderInfo folder = GetPredefinedFolder(kind);
            if (folder == null)
            {
                folder = RootFolder.AddSubFolder(name);
                folder.Kind = kind;
            }
            return folder;
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder kind) { return RootFolder.SubFolders.Find(f => f.Kind == kind); }

        public void Dispose()
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine("PST: " + Store.DisplayName);
                RootFolder.Write(writer, string.Empty);
            }
        }
    }
}

namespace Aspose.Email.Formats.Mbox
{
    // Writes messages in the mboxrd form: a "From " line before each, and every body line that
    // starts with "From " after any number of ">" gets one ">" more.
    public class MboxrdStorageWriter : IDisposable
    {
        private readonly StreamWriter writer;

        public MboxrdStorageWriter(string path, bool leaveOpen)
        {
            writer = new StreamWriter(path);
            writer.NewLine = "\n";
        }

        public void WriteMessage(MailMessage msg)
        {
            writer.WriteLine("From MAILER-DAEMON " + msg.Date.ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture));
            foreach (string line in msg.ToMimeText().Split('\n'))
            {
                string text = line.TrimEnd('\r');
                writer.WriteLine(Regex.IsMatch(text, "^>*From ") ? ">" + text : text);
            }
            writer.WriteLine();
        }

        public void Dispose() { writer.Dispose(); }
    }
}
