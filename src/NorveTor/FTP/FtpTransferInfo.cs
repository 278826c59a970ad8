namespace NorveTor.FTP
{
    public delegate void FtpTransferProgress(FtpTransferInfo e);

    /// <summary>
    /// Upload is zero, so a default transfer type reads as Upload.
    /// </summary>
    public enum FtpTransferType
    {
        Upload,
        Download
    }
}
