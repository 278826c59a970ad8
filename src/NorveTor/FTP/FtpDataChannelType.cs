/*
 * Four data-channel kinds with implicit values zero to three, so Active is the default.
 */
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace NorveTor.FTP
{
    public enum FtpDataChannelType
    {
        Active,
        ExtendedActive,
        Passive,
        ExtendedPassive
    }
}
