namespace NorveTor.FTP.Proxy
{
    /// <summary>
    /// Proxy kinds numbered zero to three, with None meaning no proxy.
    /// </summary>
    public enum ProxyType
    {
        None = 0,
        Socks4 = 1,
        Socks4a = 2,
        Socks5 = 3
    }
}
