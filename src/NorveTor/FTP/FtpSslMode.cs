namespace NorveTor.FTP
{
    /// <summary>
    /// Three TLS modes, where None is zero and the default.
    /// </summary>
    public enum FtpSslMode
    {
        None,
        Explicit,
        Implicit
    }
}
