namespace NorveTor.STFSPackage
{
    /// <summary>
    /// A file of an STFS package, as FileEntryListHolder lists them; nothing in this source reads
    /// its members.
    /// </summary>
    public class FileEntry
    {
    }
}
