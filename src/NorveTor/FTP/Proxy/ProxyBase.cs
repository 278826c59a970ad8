using System.Net.Sockets;

namespace NorveTor.FTP.Proxy
{
    /// <summary>
    /// A proxy spoken to over a socket that is already connected to it. Subclasses frame the
    /// requests; the base keeps the socket and the user name and moves the bytes.
    /// </summary>
    public abstract class ProxyBase
    {
        private readonly Socket socket;
        private readonly string userName;

        protected ProxyBase(Socket socket, string username)
        {
            this.socket = socket;
            userName = username;
        }

        public Socket Socket
        {
            get { return socket; }
        }

        public string UserName
        {
            get { return userName; }
        }

        /// <summary>
        /// Asks the proxy to connect to host:port.
        /// </summary>
        public abstract void Connect(string host, int port);

        /// <summary>
        /// Puts the socket in blocking mode, so each reply can be read in full.
        /// </summary>
        protected void Prepare()
        {
            socket.Blocking = true;
        }

        /// <summary>
        /// Reads exactly count bytes from the proxy; a closed connection throws.
        /// </summary>
        public byte[] Receive(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n <= 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// The port as two bytes in network order, high byte first.
        /// </summary>
        public byte[] GetPortBytes(int port)
        {
            return new byte[] { (byte)(port >> 8), (byte)port };
        }
    }
}
