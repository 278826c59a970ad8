namespace NorveTor.Compressions.Crc
{
    /// <summary>
    /// The CRC-32 that Crc32Holder names; DotNetZip's Ionic.Crc.CRC32 does the work, and nothing in
    /// this source calls a member of its own.
    /// </summary>
    public class CRC32 : Ionic.Crc.CRC32
    {
    }
}
