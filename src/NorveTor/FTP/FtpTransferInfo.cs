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

    /// <summary>
    /// How far one transfer has got. Percent is worked out from the byte counts; with no bytes to
    /// move it reads 100 once the transfer has finished and 0 before.
    /// </summary>
    public class FtpTransferInfo
    {
        public FtpTransferInfo(FtpTransferType transferType, long transferredBytes, long totalBytes, bool finished)
        {
            TransferType = transferType;
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
            Finished = finished;
        }

        public FtpTransferType TransferType { get; private set; }

        public long TransferredBytes { get; private set; }

        public long TotalBytes { get; private set; }

        public bool Finished { get; private set; }

        public double Percent
        {
            get
            {
                if (TotalBytes <= 0)
                    return Finished ? 100.0 : 0.0;
                return TransferredBytes * 100.0 / TotalBytes;
            }
        }
    }
}
