namespace NorveTor.FTP
{
    /// <summary>
    /// The server refused the encryption asked for. The channel then goes on unencrypted unless a
    /// handler sets Cancel.
    /// </summary>
    public class FtpSecurityNotAvailable
    {
        public FtpSecurityNotAvailable(FtpChannel channel)
        {
            Channel = channel;
        }

        public FtpChannel Channel { get; private set; }

        public bool Cancel { get; set; }
    }
}
