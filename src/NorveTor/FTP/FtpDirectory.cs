namespace NorveTor.FTP
{
    /// <summary>
    /// A folder on the server of a channel, named by its full remote path.
    /// </summary>
    public class FtpDirectory
    {
        public FtpDirectory(FtpChannel channel, string fullName)
        {
            Channel = channel;
            FullName = fullName;
        }

        public FtpChannel Channel { get; private set; }

        public string FullName { get; private set; }

        /// <summary>
        /// The files and folders right inside this folder.
        /// </summary>
        public FtpFileSystemObjectList<FluentFTP.FtpListItem> GetItems()
        {
            FtpFileSystemObjectList<FluentFTP.FtpListItem> items = new FtpFileSystemObjectList<FluentFTP.FtpListItem>();
            foreach (FluentFTP.FtpListItem item in Channel.GetListing(FullName))
                items.Add(item);
            return items;
        }

        /// <summary>
        /// The bytes of all files in this folder and the folders inside it.
        /// </summary>
        public long GetSize()
        {
            long size = 0;
            foreach (FluentFTP.FtpListItem item in GetItems().ToArray())
                size += item.Type == FluentFTP.FtpObjectType.Directory ? new FtpDirectory(Channel, item.FullName).GetSize() : item.Size;
            return size;
        }
    }
}
