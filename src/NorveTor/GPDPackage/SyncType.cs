namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Byte sync states, where None is zero, Server is one and Locale is two.
    /// </summary>
    public enum SyncType : byte
    {
        Locale = 0x02,
        None = 0x00,
        Server = 0x01
    }
}
