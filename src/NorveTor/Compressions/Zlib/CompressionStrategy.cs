/*
 * Three strategy choices, with Default at zero as the field default.
 */
namespace NorveTor.Compressions.Zlib
{
    public enum CompressionStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2
    }
}
