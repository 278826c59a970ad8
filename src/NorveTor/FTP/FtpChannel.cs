using System;

namespace NorveTor.FTP
{
    /// <summary>
    /// One connection to an FTP server, carried by a FluentFTP client. An empty user name logs in
    /// as anonymous. Connect on an open channel does nothing, and every other call connects first
    /// when it has to. Any failure comes out as an FtpException with the innermost reason (the
    /// server's reply or the socket error) as its message.
    /// </summary>
    public class FtpChannel : IDisposable
    {
        public FtpChannel(string server, int port, string username, string password)
        {
            Server = server;
            Port = port;
            client = new FluentFTP.FtpClient(server, String.IsNullOrEmpty(username) ? "anonymous" : username, password ?? "", port);
            client.ValidateCertificate += (control, e) =>
            {
                // A certificate that fails validation is taken only when a handler ignores it.
                e.Accept = e.PolicyErrors == System.Net.Security.SslPolicyErrors.None;
                if (!e.Accept && InvalidCertificate != null)
                {
                    InvalidCertificateInfo info = new InvalidCertificateInfo(e.Certificate, e.Chain, e.PolicyErrors);
                    InvalidCertificate(this, info);
                    e.Accept = info.Ignore;
                }
            };
        }

        public event FtpChannelConnected ConnectionReady;
        public event FtpChannelDisconnected ConnectionClosed;
        public event FtpChannelDisposed Disposed;
        public event FtpInvalidCertificate InvalidCertificate;
        public event SecurityNotAvailable SecurityNotAvailable;

        public string Server { get; private set; }
        public int Port { get; private set; }
        public FtpSslMode SslMode { get; set; }

        private readonly FluentFTP.FtpClient client;

        public void Connect()
        {
            if (client.IsConnected)
                return;
            client.Config.EncryptionMode = SslMode == FtpSslMode.Explicit ? FluentFTP.FtpEncryptionMode.Explicit
                : SslMode == FtpSslMode.Implicit ? FluentFTP.FtpEncryptionMode.Implicit : FluentFTP.FtpEncryptionMode.None;
            try
            {
                Run(() => { client.Connect(); return true; });
            }
            catch (FtpException e) when (e.InnerException is FluentFTP.Exceptions.FtpSecurityNotAvailableException)
            {
                // The server has no encryption: go on without it unless a handler cancels.
                FtpSecurityNotAvailable info = new FtpSecurityNotAvailable(this);
                if (SecurityNotAvailable != null)
                    SecurityNotAvailable(info);
                if (info.Cancel)
                    throw;
                SslMode = FtpSslMode.None;
                Connect();
                return;
            }
            if (ConnectionReady != null)
                ConnectionReady(this);
        }

        public void Disconnect()
        {
            if (!client.IsConnected)
                return;
            Run(() => { client.Disconnect(); return true; });
            if (ConnectionClosed != null)
                ConnectionClosed(this);
        }

        /// <summary>
        /// Lists a remote folder by LIST, whose lines carry the permission bits.
        /// </summary>
        public FluentFTP.FtpListItem[] GetListing(string path)
        {
            return Run(() => client.GetListing(path, FluentFTP.FtpListOption.ForceList));
        }

        /// <summary>
        /// Copies one remote file to a local file; progress gets the bytes of this file moved so far.
        /// </summary>
        public void DownloadFile(string remotePath, string localPath, Action<long> progress)
        {
            Check(Run(() => client.DownloadFile(localPath, remotePath, FluentFTP.FtpLocalExists.Overwrite, FluentFTP.FtpVerify.None, p => progress(p.TransferredBytes))), remotePath);
        }

        /// <summary>
        /// Writes a local file over a remote one in place, so the remote file keeps its permissions.
        /// </summary>
        public void UploadFile(string localPath, string remotePath, Action<long> progress)
        {
            Check(Run(() => client.UploadFile(localPath, remotePath, FluentFTP.FtpRemoteExists.OverwriteInPlace, false, FluentFTP.FtpVerify.None, p => progress(p.TransferredBytes))), remotePath);
        }

        public void CreateDirectory(string path)
        {
            Run(() => client.CreateDirectory(path));
        }

        /// <summary>
        /// Sets a remote entry's permissions by SITE CHMOD; mode is written as chmod takes it, e.g. 644.
        /// </summary>
        public void Chmod(string path, int mode)
        {
            Run(() => { client.Chmod(path, mode); return true; });
        }

        public void Dispose()
        {
            Disconnect();
            client.Dispose();
            if (Disposed != null)
                Disposed(this);
        }

        private static void Check(FluentFTP.FtpStatus status, string path)
        {
            if (status != FluentFTP.FtpStatus.Success)
                throw new FtpException("Transfer of " + path + " did not complete.");
        }

        private static T Run<T>(Func<T> job)
        {
            try
            {
                return job();
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null)
                    inner = inner.InnerException;
                throw new FtpException(inner.Message, e);
            }
        }
    }
}
