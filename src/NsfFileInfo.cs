namespace AddonsModules
{
    // One row of the grid of files to convert.
    public class NsfFileInfo
    {
        public string FileName { get; set; }
    }
}
