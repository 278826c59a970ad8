/*
 * Byte-backed enum of seventeen colour codes, running 0x00 to 0x10 without gaps, with Default at
 * zero, so any byte above 0x10 casts to an unnamed value.
 */
namespace Dark_Souls_II_Save_Editor.Package.STFSPackage
{
    public enum SphereColor : byte
    {
        Default = 0x00,
        Gray = 0x01,
        Black = 0x02,
        RedPink = 0x03,
        Yellow = 0x04,
        BlueGreen = 0x05,
        BabyBlue = 0x06,
        GrayBlue = 0x07,
        HighlightPink = 0x08,
        Tan = 0x09,
        Brown = 0x0A,
        Gold = 0x0B,
        Green = 0x0C,
        Magenta = 0x0D,
        Blue = 0x0E,
        Violet = 0x0F,
        LightGray = 0x10
    }
}
