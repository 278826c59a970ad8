/*
 * Two transfer modes, where Stream is zero and therefore the default.
 */
namespace NorveTor.FTP
{
    public enum FtpDataMode
    {
        Stream,
        Block
    }
}
