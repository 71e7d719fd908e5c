// Stand-in for Lotus Notes/Domino, a host program whose COM library (namespace Domino) is not to be had
// here. A database is one plain XML file at its path: its ACL entries and its documents, each with its
// items, MIME headers and content, embedded files and the folders it is in. Only the members that
// Nsf2Pst calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public enum ACLLEVEL { ACLLEVEL_NOACCESS, ACLLEVEL_DEPOSITOR, ACLLEVEL_READER, ACLLEVEL_AUTHOR, ACLLEVEL_EDITOR, ACLLEVEL_DESIGNER, ACLLEVEL_MANAGER }
    public enum EMBED_TYPE { EMBED_ATTACHMENT }
    public enum MIME_ENCODING { ENC_NONE }

    public class NotesSession
    {
        public bool ConvertMime { get; set; }
        /// <summary>
        /// A fixed release here; Notes reports the release that is installed.
        /// </summary>
        public string NotesVersion { get { return "Release 9.0.1"; } }

        /// <summary>
        /// This stub accepts any password; a Notes session checks it against the user's ID and
        /// fails on a wrong one.
        /// </summary>
        public void Initialize(string password) { }

        // A database that does not exist yet is handed back unopened when createOnFail is set.
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (!createOnFail && !File.Exists(path))
                throw new FileNotFoundException("Database " + path + " has not been opened yet", path);
            return new NotesDatabase(path);
        }

        public NotesStream CreateStream() { return new NotesStream(); }
    }

    public class NotesDatabase
    {
        internal readonly string FilePath;
        internal readonly XDocument Xml;

        internal NotesDatabase(string path)
        {
            FilePath = path;
            Xml = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("database", new XElement("acl")));
        }

        internal void Write() { Xml.Save(FilePath); }

        // Makes the new database's file at once, so a path that can't be written fails here.
        public NotesDatabase CreateFromTemplate(string server, string path, bool inherit, int maxSize)
        {
            // Copies nothing from this database: the new one starts with only an empty ACL, while
            // Notes copies the template's design into it.
            NotesDatabase db = new NotesDatabase(path);
            db.Xml.Root.ReplaceAll(new XElement("acl"));
            db.Write();
            return db;
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            // A name already in the ACL gets a second entry here, while Notes updates that name's
            // existing entry.
            Xml.Root.Element("acl").Add(new XElement("entry", new XAttribute("name", name), new XAttribute("level", level)));
            Write();
        }

        public NotesDocument CreateDocument() { return new NotesDocument(this, new XElement("document")); }

        // One folder view for each folder that holds a document.
        public NotesView[] Views
        {
            get
            {
                return Xml.Root.Elements("document").Elements("folder").Select(f => f.Value).Distinct()
                    .Select(name => new NotesView(this, name)).ToArray();
            }
        }
    }

    public class NotesView
    {
        private readonly List<NotesDocument> documents;

        internal NotesView(NotesDatabase db, string name)
        {
            Name = name;
            documents = db.Xml.Root.Elements("document").Where(d => d.Elements("folder").Any(f => f.Value == name))
                .Select(d => new NotesDocument(db, d)).ToList();
        }

        public string Name { get; private set; }
        /// <summary>
        /// Fixed at true because every view in this stub is a folder; Notes also lists plain views,
        /// for which it gives false.
        /// </summary>
        public bool IsFolder { get { return true; } }

        public NotesDocument GetFirstDocument() { return documents.FirstOrDefault(); }

        public NotesDocument GetNextDocument(NotesDocument doc)
        {
            int i = documents.IndexOf(doc) + 1;
            return i > 0 && i < documents.Count ? documents[i] : null;
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase db;
        internal readonly XElement Xml;

        internal NotesDocument(NotesDatabase db, XElement xml)
        {
            this.db = db;
            Xml = xml;
        }

        public NotesItem ReplaceItemValue(string name, object value)
        {
            Xml.Elements("item").Where(i => (string)i.Attribute("name") == name).Remove();
            string text = value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value);
            Xml.Add(new XElement("item", new XAttribute("name", name), text));
            return new NotesItem();
        }

        public object[] GetItemValue(string name)
        {
            // Every value comes back as a string, with dates in round-trip "o" form; Notes gives
            // dates and numbers back as their own types.
            return Xml.Elements("item").Where(i => (string)i.Attribute("name") == name).Select(i => (object)i.Value).ToArray();
        }

        public NotesMIMEEntity CreateMIMEEntity(string name)
        {
            XElement mime = new XElement("mime", new XAttribute("name", name));
            Xml.Add(mime);
            return new NotesMIMEEntity(mime);
        }

        public NotesMIMEEntity GetMIMEEntity(string name)
        {
            XElement mime = Xml.Elements("mime").FirstOrDefault(m => (string)m.Attribute("name") == name);
            return mime == null ? null : new NotesMIMEEntity(mime);
        }

        public NotesRichTextItem CreateRichTextItem(string name) { return new NotesRichTextItem(Xml); }

        public NotesEmbeddedObject[] EmbeddedObjects
        {
            get { return Xml.Elements("file").Select(f => new NotesEmbeddedObject(f)).ToArray(); }
        }

        public bool Save(bool force, bool makeResponse)
        {
            if (Xml.Parent == null)
                db.Xml.Root.Add(Xml);
            db.Write();
            return true;
        }

        public void PutInFolder(string folder, bool create)
        {
            if (!Xml.Elements("folder").Any(f => f.Value == folder))
                Xml.Add(new XElement("folder", folder));
            Save(true, false);
        }
    }

    public class NotesItem
    {
    }

    public class NotesMIMEEntity
    {
        private readonly XElement xml;

        internal NotesMIMEEntity(XElement xml) { this.xml = xml; }

        public NotesMIMEHeader CreateHeader(string name)
        {
            XElement header = new XElement("header", new XAttribute("name", name));
            xml.Add(header);
            return new NotesMIMEHeader(header);
        }

        // Header names match without regard to case, as in MIME; instance counts from 1.
        public NotesMIMEHeader GetNthHeader(string name, int instance)
        {
            XElement header = xml.Elements("header")
                .Where(h => string.Equals((string)h.Attribute("name"), name, StringComparison.OrdinalIgnoreCase))
                .Skip(instance - 1).FirstOrDefault();
            return header == null ? null : new NotesMIMEHeader(header);
        }

        // Takes the whole content of the file that the stream is open on.
        public void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            xml.Elements("content").Remove();
            xml.Add(new XElement("content", new XAttribute("type", contentType), File.ReadAllText(stream.FilePath)));
        }

        public string ContentAsText { get { return (string)xml.Element("content") ?? string.Empty; } }
    }

    public class NotesMIMEHeader
    {
        private readonly XElement xml;

        internal NotesMIMEHeader(XElement xml) { this.xml = xml; }

        public bool SetHeaderVal(string value)
        {
            xml.Value = value ?? string.Empty;
            return true;
        }

        public string GetHeaderVal() { return xml.Value; }
    }

    public class NotesStream
    {
        internal string FilePath;

        public bool Open(string path, string charset)
        {
            FilePath = path;
            return File.Exists(path);
        }

        public void Close() { FilePath = null; }
    }

    public class NotesRichTextItem
    {
        private readonly XElement document;

        internal NotesRichTextItem(XElement document) { this.document = document; }

        // The file's bytes are copied in at once, so the file may be deleted straight after.
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            XElement file = new XElement("file", new XAttribute("name", source.Substring(source.LastIndexOfAny(new[] { '/', '\\' }) + 1)), Convert.ToBase64String(File.ReadAllBytes(source)));
            document.Add(file);
            return new NotesEmbeddedObject(file);
        }
    }

    public class NotesEmbeddedObject
    {
        private readonly XElement xml;

        internal NotesEmbeddedObject(XElement xml) { this.xml = xml; }

        public string Name { get { return (string)xml.Attribute("name"); } }

        public void ExtractFile(string path) { File.WriteAllBytes(path, Convert.FromBase64String(xml.Value)); }
    }
}
