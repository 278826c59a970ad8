namespace NorveTor.FTP
{
    public delegate void FtpTransferProgress(FtpTransferInfo e);

    /// <summary>
    /// How far one transfer has come: its kind, the percent done and whether it has finished.
    /// </summary>
    public class FtpTransferInfo
    {
        public FtpTransferType TransferType { get; set; }
        public double Percent { get; set; }
        public bool Finished { get; set; }
    }

    /// <summary>
    /// Upload is zero, so a default transfer type reads as Upload.
    /// </summary>
    public enum FtpTransferType
    {
        Upload,
        Download
    }
}
