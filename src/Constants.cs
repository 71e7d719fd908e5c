/*
 * Gathers the fixed strings the program shares: file-count texts, the folder search pattern and
 * the extensions left out of a folder's files, the export folder name, help links, the registry
 * value name and the title texts of the trial and registered versions.
 */
namespace FormatRegistryKey
{
    public static class Constants
    {
        public const string FilesSelectedMsg = "Files Selected";
        /// <summary>
        /// The leading space lets it follow a count straight on: 3 gives "3 file(s) selected".
        /// </summary>
        public const string FilesCountMsg = " file(s) selected";
        /// <summary>
        /// As a .NET directory search pattern, *.* matches every file name.
        /// </summary>
        public const string SearchPattern = "*.*";
        // Windows' desktop.ini and Thumbs.db are left out of a folder's files.
        public const string ExcludedExtension = ".ini";
        public const string ExcludedExtension2 = ".db";
        public const string SaveFilePath = "NotesExport";
        public const string ClosePopupButtonMsg = "Do you want to end the running Notes processes too?";
        public const string NotesCheckString = "notes";
        public const string WhiteSpace = " ";
        public const string IBMConnections = "https://www.ibm.com/products/notes";
        public const string KnowledgeCenter = "https://www.ibm.com/docs/en/notes";
        public const string ForumLink = "https://www.ibm.com/community/";
        // A marker, not a key path: the licence key stays hidden.
        public const string RegistryKeyString = "{1000}";
        public const string RegistryValueName = "Key";
        public const string TrialTitle = "Nsf2Pst Trial";
        public const string TrialFormText = "Nsf2Pst - Trial Version";
        public const string FullTitle = "Nsf2Pst";
        public const string FullFormText = "Nsf2Pst - Registered Version";
    }
}
