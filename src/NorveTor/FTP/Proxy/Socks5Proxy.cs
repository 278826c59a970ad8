/*
 * Builds the byte messages for a proxy handshake and sends a connect request over the socket held
 * by the base class. Connect picks an address-type byte from how the host parses and encodes the
 * address as raw IP bytes or a length-prefixed ASCII name. It then appends the port, and
 * SendConnectRequest calls Prepare, sends the request and checks the reply. Username and password
 * are each encoded as one length byte followed by ASCII characters, and BuildAuthRequest places
 * them behind a leading byte. Offsets, sizes and codes are read from ResourceReader rather than
 * written inline.
 */
using App.Holders;

namespace NorveTor.FTP.Proxy {
    public class Socks5Proxy : ProxyBase {
        /// <summary>
        /// Backing field for Password; it keeps its last non-null value because the setter ignores
        /// null.
        /// </summary>
        private string storedPassword;
        public Socks5Proxy(System.Net.Sockets.Socket socket, string username, string password) : base(socket, username) {
            Password = password;
        }
        /// <summary>
        /// Prepare must run before the send; the reply is read with an expected length from
        /// ResourceReader and then inspected at two fixed indices.
        /// </summary>
        private void SendConnectRequest(byte[] request) {
            Prepare();
            Socket.Send(request);
            byte[] reply = Receive(ResourceReader.ReadInt32(29200));
            // A non-zero byte at this index closes the socket before the status byte is
            // read.
            if (reply[ResourceReader.ReadInt32(29204)] != 0) {
                Socket.Close();
            }
            byte status = reply[ResourceReader.ReadInt32(29208)];
            // Only offsets 0, 2 and 3 from the base status return quietly; offset 1 and any other
            // value close the socket.
            switch (status - ResourceReader.ReadInt32(29212)) {
            case 0:
            case 2:
            case 3:
                return;
            case 1:
            default:
                Socket.Close();
                return;
            }
        }
        public override void Connect(string host, int port) {
            SendConnectRequest(BuildConnectRequest(host, port));
        }
        /// <summary>
        /// The type is compared as an offset from a base value. Offsets 0 and 3 return the parsed
        /// IP's raw bytes (4 for IPv4, 16 for IPv6), offset 2 returns a length-prefixed name, and
        /// any other value returns null.
        /// </summary>
        private byte[] GetAddressBytes(byte addressType, string host) {
            byte[] bytes;
            switch (addressType - ResourceReader.ReadInt32(29216)) {
            case 0:
            case 3:
                return System.Net.IPAddress.Parse(host).GetAddressBytes();
            case 2:
                // A host of 11 characters yields the length byte 11 followed by its 11 ASCII
                // bytes; Convert.ToByte throws OverflowException for names longer than 255
                // characters.
                bytes = new byte[host.Length + ResourceReader.ReadInt32(29220)];
                bytes[ResourceReader.ReadInt32(29224)] = System.Convert.ToByte(host.Length);
                System.Text.Encoding.ASCII.GetBytes(host).CopyTo(bytes, ResourceReader.ReadInt32(29228));
                return bytes;
            default:
                return null;
            }
        }
        /// <summary>
        /// Lays out a leading byte, then the username block, then the password block; its size is
        /// counted from the string lengths.
        /// </summary>
        private byte[] BuildAuthRequest() {
            byte[] userNameBytes = GetUserNameBytes();
            byte[] passwordBytes = GetPasswordBytes();
            byte[] request = new byte[ResourceReader.ReadInt32(29232) + UserName.Length + Password.Length];
            request[ResourceReader.ReadInt32(29236)] = (byte)ResourceReader.ReadInt32(29240);
            userNameBytes.CopyTo(request, ResourceReader.ReadInt32(29244));
            // The password block starts right after the username block, so its offset moves with
            // the username length.
            passwordBytes.CopyTo(request, UserName.Length + ResourceReader.ReadInt32(29248));
            return request;
        }
        /// <summary>
        /// Writes three fixed header bytes and the address type, then the address bytes, then the
        /// port bytes directly after them.
        /// </summary>
        private byte[] BuildConnectRequest(string host, int port) {
            byte addressType = GetAddressType(host);
            byte[] addressBytes = GetAddressBytes(addressType, host);
            byte[] portBytes = GetPortBytes(port);
            // The size is where the port goes plus the port bytes, so it follows the address bytes
            // used below, not the host character count.
            byte[] request = new byte[ResourceReader.ReadInt32(29288) + addressBytes.Length + portBytes.Length];
            request[ResourceReader.ReadInt32(29256)] = (byte)ResourceReader.ReadInt32(29260);
            request[ResourceReader.ReadInt32(29264)] = (byte)ResourceReader.ReadInt32(29268);
            request[ResourceReader.ReadInt32(29272)] = (byte)ResourceReader.ReadInt32(29276);
            request[ResourceReader.ReadInt32(29280)] = addressType;
            addressBytes.CopyTo(request, ResourceReader.ReadInt32(29284));
            portBytes.CopyTo(request, ResourceReader.ReadInt32(29288) + addressBytes.Length);
            return request;
        }
        /// <summary>
        /// A host that fails to parse as an IP gets the name type; a parsed address is classified
        /// by AddressFamily, two families are accepted and any other throws NotSupportedException.
        /// </summary>
        private byte GetAddressType(string host) {
            System.Net.IPAddress address;
            if (!System.Net.IPAddress.TryParse(host, out address)) {
                return (byte)ResourceReader.ReadInt32(29292);
            }
            System.Net.Sockets.AddressFamily family = address.AddressFamily;
            if ((int)family != ResourceReader.ReadInt32(29296)) {
                if ((int)family != ResourceReader.ReadInt32(29300)) {
                    throw new System.NotSupportedException();
                }
                return (byte)ResourceReader.ReadInt32(29304);
            }
            return (byte)ResourceReader.ReadInt32(29308);
        }
        /// <summary>
        /// Same layout as the username: one length byte, then the ASCII bytes, where Encoding.ASCII
        /// turns non-ASCII characters into '?' and lengths over 255 make Convert.ToByte throw.
        /// </summary>
        private byte[] GetPasswordBytes() {
            byte[] bytes = new byte[Password.Length + ResourceReader.ReadInt32(29312)];
            bytes[ResourceReader.ReadInt32(29316)] = System.Convert.ToByte(Password.Length);
            System.Text.Encoding.ASCII.GetBytes(Password).CopyTo(bytes, ResourceReader.ReadInt32(29320));
            return bytes;
        }
        private byte[] GetUserNameBytes() {
            byte[] bytes = new byte[UserName.Length + ResourceReader.ReadInt32(29324)];
            bytes[ResourceReader.ReadInt32(29328)] = System.Convert.ToByte(UserName.Length);
            System.Text.Encoding.ASCII.GetBytes(UserName).CopyTo(bytes, ResourceReader.ReadInt32(29332));
            return bytes;
        }
        private string Password {
            get {
                return storedPassword;
            }
            // When the constructor receives a null password, storedPassword stays at its default
            // null.
            set {
                if (value != null) {
                    storedPassword = value;
                }
            }
        }
    }
}
