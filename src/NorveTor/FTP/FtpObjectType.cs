namespace NorveTor.FTP
{
    /// <summary>
    /// Implicit values: Directory is 0 and the default, Unknown is 4.
    /// </summary>
    public enum FtpObjectType
    {
        Directory,
        File,
        Link,
        Device,

        // unknown type where we could not detect
        Unknown
    }
}
