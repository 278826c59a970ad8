/*
 * Single-member enum, so File is both its only value and its default.
 */
namespace NorveTor.FTP
{
    public enum FtpDataStructure
    {
        File
    }
}
