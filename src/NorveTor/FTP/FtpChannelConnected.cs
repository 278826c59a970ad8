/*
 * Callback that receives the FtpChannel that has just connected.
 */
namespace NorveTor.FTP
{
    public delegate void FtpChannelConnected(FtpChannel c);
}
