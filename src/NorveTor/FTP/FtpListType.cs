namespace NorveTor.FTP
{
    /// <summary>
    /// Three listing kinds numbered zero to two, with LIST as the default.
    /// </summary>
    public enum FtpListType
    {
        LIST,
        MLSD,
        MLST
    }
}
