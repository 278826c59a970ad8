namespace NorveTor.STFSPackage
{
    /// <summary>
    /// A folder of an STFS package, as FolderEntryListHolder lists them; nothing in this source
    /// reads its members.
    /// </summary>
    public class FolderEntry
    {
    }
}
