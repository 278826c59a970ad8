/*
 * Byte-sized enum naming a FAT variant, with None as the zero default.
 */
namespace App.Holders
{
    internal enum FatType : byte
    {
        None = 0,
        Fat16 = 2,
        Fat32 = 4,
    }
}
