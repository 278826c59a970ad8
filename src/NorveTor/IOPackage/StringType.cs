/*
 * A byte-backed choice of three string formats, numbered from 1, so zero matches no member.
 */
namespace NorveTor.IOPackage
{
    public enum StringType : byte
    {
        Ascii = 1,
        Unicode = 2,
        HexString = 3
    }
}
