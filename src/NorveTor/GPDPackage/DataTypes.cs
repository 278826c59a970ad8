using System;

namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Byte type tags, where 0x00 to 0x07 are contiguous and Null sits apart at 0xFF, so bytes 0x08
    /// to 0xFE have no name.
    /// </summary>
    public enum DataTypes : byte
    {
        Context = 0x00,
        Int32 = 0x01,
        Int64 = 0x02,
        Double = 0x03,
        String = 0x04,
        Float = 0x05,
        Binary = 0x06,
        DateTime = 0x07,
        Null = 0xFF
    }
}
