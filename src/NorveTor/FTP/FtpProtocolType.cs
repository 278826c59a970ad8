namespace NorveTor.FTP
{
    /// <summary>
    /// Address family choice numbered from one, so zero has no name.
    /// </summary>
    public enum FtpProtocolType
    {
        IPV4 = 1,
        IPV6 = 2
    }
}
