/*
 * Two transfer types, where ASCII is zero and the default.
 */
namespace NorveTor.FTP
{
    public enum FtpDataType
    {
        ASCII,
        Binary
    }
}
