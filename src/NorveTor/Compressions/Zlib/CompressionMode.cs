/*
 * Two-way direction switch, with Compress as zero and the default.
 */
namespace NorveTor.Compressions.Zlib
{
    public enum CompressionMode
    {
        Compress = 0,
        Decompress = 1
    }
}
