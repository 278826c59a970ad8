namespace PS3FileSystem
{
    /// <summary>
    /// One game of the secure file list: its name, the id line naming its title ids, the secure file
    /// id (hex) its protected files are encrypted with, and its disc hash key (hex).
    /// </summary>
    public class SecureFileInfo
    {
        public SecureFileInfo(string name, string id, string secureFileId, string discHashKey, bool isProtected)
        {
            Name = name;
            Id = id;
            SecureFileID = secureFileId;
            DiscHashKey = discHashKey;
            Protected = isProtected;
        }

        public string Name { get; private set; }

        public string Id { get; private set; }

        public string SecureFileID { get; private set; }

        public string DiscHashKey { get; private set; }

        public bool Protected { get; private set; }
    }
}
