using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace NorveTor.FTP
{
    /// <summary>
    /// A server certificate that did not pass validation. Setting Ignore accepts it anyway.
    /// </summary>
    public class InvalidCertificateInfo
    {
        public InvalidCertificateInfo(X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
        {
            Certificate = certificate;
            Chain = chain;
            PolicyErrors = policyErrors;
        }

        public X509Certificate Certificate { get; private set; }

        public X509Chain Chain { get; private set; }

        public SslPolicyErrors PolicyErrors { get; private set; }

        public bool Ignore { get; set; }
    }
}
