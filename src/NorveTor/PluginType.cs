namespace NorveTor
{
    /// <summary>
    /// Four plugin categories with implicit values zero to three, where Checksum is the default.
    /// </summary>
    public enum PluginType : int
    {
        Checksum,
        Compression,
        Encryption,
        Algorithm,
    }
}
