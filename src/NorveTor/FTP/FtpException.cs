using System;

namespace NorveTor.FTP
{
    /// <summary>
    /// Any failure of an FTP channel: the server's refusal, a lost or refused connection. The
    /// message is the one to show to the user.
    /// </summary>
    public class FtpException : Exception
    {
        public FtpException(string message)
            : base(message)
        {
        }

        public FtpException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
