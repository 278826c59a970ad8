/*
 * Callback that receives the FtpChannel that has just disconnected.
 */
namespace NorveTor.FTP
{
    public delegate void FtpChannelDisconnected(FtpChannel c);
}
