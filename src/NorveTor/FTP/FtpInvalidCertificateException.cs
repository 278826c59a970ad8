namespace NorveTor.FTP
{
    /// <summary>
    /// thrown on an invalid certificate.
    /// </summary>
    public class FtpInvalidCertificateException : FtpException
    {
        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">message</param>
        public FtpInvalidCertificateException(string message)
            : base(message)
        {
        }

        #endregion
    }
}
