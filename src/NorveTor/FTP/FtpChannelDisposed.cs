/*
 * Callback that receives the FtpChannel that is being disposed.
 */
namespace NorveTor.FTP
{
    public delegate void FtpChannelDisposed(FtpChannel c);
}
