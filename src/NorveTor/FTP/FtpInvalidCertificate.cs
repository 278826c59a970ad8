/*
 * Callback that receives the channel and the details of a certificate it found invalid.
 */
namespace NorveTor.FTP
{
    public delegate void FtpInvalidCertificate(FtpChannel c, InvalidCertificateInfo e);
}
