namespace NorveTor.FTP
{
    /// <summary>
    /// Callback that receives an FtpSecurityNotAvailable argument when raised.
    /// </summary>
    public delegate void SecurityNotAvailable(FtpSecurityNotAvailable e);
}
