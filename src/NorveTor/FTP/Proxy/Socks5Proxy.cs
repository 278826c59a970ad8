using App.Holders;

namespace NorveTor.FTP.Proxy {
    /// <summary>
    /// Connects through a SOCKS5 proxy. The password is optional and is sent only in the auth
    /// request, next to the user name kept by the base class.
    /// </summary>
    public class Socks5Proxy : ProxyBase {
        private string storedPassword;
        public Socks5Proxy(System.Net.Sockets.Socket socket, string username, string password) : base(socket, username) {
            Password = password;
        }
        private void SendConnectRequest(byte[] request) {
            Prepare();
            InstanceHolder0523.Call(SingletonHolder26.Invoke(this), request);
            byte[] reply = Holder071.Invoke(this, ResourceReader.ReadInt32(29200));
            // A non-zero byte at this index takes the Holder099 path before the status byte is
            // read.
            if (reply[ResourceReader.ReadInt32(29204)] != 0) {
                Holder099.Call(SingletonHolder26.Invoke(this));
            }
            byte status = reply[ResourceReader.ReadInt32(29208)];
            // Only offsets 0, 2 and 3 from the base status return quietly; offset 1 and any other
            // value take the Holder099 path.
            switch (status - ResourceReader.ReadInt32(29212)) {
            case 0:
            case 2:
            case 3:
                return;
            case 1:
            default:
                Holder099.Call(SingletonHolder26.Invoke(this));
                return;
            }
        }
        public override void Connect(string host, int port) {
            byte[] request = BuildConnectRequest(host, port);
            SendConnectRequest(request);
        }
        private byte[] GetAddressBytes(byte addressType, string host) {
            byte[] bytes;
            // Two type codes share one encoding. Any other code yields null, so the type must come
            // from GetAddressType.
            switch (addressType - ResourceReader.ReadInt32(29216)) {
            case 0:
            case 3:
                return Holder055.Call(Sable.Invoke(host));
            case 2:
                // The host is length-prefixed: the prefix holds the character count, and the
                // encoded text follows it.
                bytes = ByteArrayHelper.CreateArray(SingletonHolder0623.Invoke(host) + ResourceReader.ReadInt32(29220));
                bytes[ResourceReader.ReadInt32(29224)] = StaticHolder1042.Invoke(SingletonHolder0623.Invoke(host));
                Cobalt2.Call(StringEncoder.InvokeVirtual(Holder091.Invoke(), host), bytes, ResourceReader.ReadInt32(29228));
                return bytes;
            default:
                return null;
            }
        }
        private byte[] BuildAuthRequest() {
            byte[] userNameBytes = GetUserNameBytes();
            byte[] passwordBytes = GetPasswordBytes();
            // The size comes from the user name and password character counts. It must match the
            // two length-prefixed blocks copied in below.
            byte[] request = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(29232) + SingletonHolder0623.Invoke(InstanceHolder74.Invoke(this)) + SingletonHolder0623.Invoke(Password));
            request[ResourceReader.ReadInt32(29236)] = (byte)ResourceReader.ReadInt32(29240);
            Cobalt2.Call(userNameBytes, request, ResourceReader.ReadInt32(29244));
            // The password block starts right after the user name block, so its offset moves with
            // the user name length.
            Cobalt2.Call(passwordBytes, request, SingletonHolder0623.Invoke(InstanceHolder74.Invoke(this)) + ResourceReader.ReadInt32(29248));
            return request;
        }
        private byte[] BuildConnectRequest(string host, int port) {
            byte addressType = GetAddressType(host);
            byte[] addressBytes = GetAddressBytes(addressType, host);
            byte[] portBytes = Holder01de.Invoke(this, port);
            // The size is where the port goes plus the port bytes, so it follows the address bytes
            // used below, not the host character count.
            byte[] request = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(29288) + (int)ByteArrayLength.GetLength(addressBytes) + (int)ByteArrayLength.GetLength(portBytes));
            request[ResourceReader.ReadInt32(29256)] = (byte)ResourceReader.ReadInt32(29260);
            request[ResourceReader.ReadInt32(29264)] = (byte)ResourceReader.ReadInt32(29268);
            request[ResourceReader.ReadInt32(29272)] = (byte)ResourceReader.ReadInt32(29276);
            request[ResourceReader.ReadInt32(29280)] = addressType;
            Cobalt2.Call(addressBytes, request, ResourceReader.ReadInt32(29284));
            // The port goes straight after the address, so its offset follows the actual address
            // length for each type.
            Cobalt2.Call(portBytes, request, ResourceReader.ReadInt32(29288) + (int)ByteArrayLength.GetLength(addressBytes));
            return request;
        }
        private byte GetAddressType(string host) {
            System.Net.IPAddress address = CedarQuillStore.Address;
            // A host that does not parse as an address gets its own type code and is sent by name.
            if (!SingletonHolder0473.Invoke(host, ref address)) {
                return (byte)ResourceReader.ReadInt32(29292);
            }
            System.Net.Sockets.AddressFamily family = address.AddressFamily;
            if ((int)family != ResourceReader.ReadInt32(29296)) {
                if ((int)family != ResourceReader.ReadInt32(29300)) {
                    // Address families other than the two handled here throw instead of sending an
                    // unknown type.
                    throw InstanceSlot017.Invoke();
                }
                return (byte)ResourceReader.ReadInt32(29304);
            }
            return (byte)ResourceReader.ReadInt32(29308);
        }
        private byte[] GetPasswordBytes() {
            byte[] bytes = ByteArrayHelper.CreateArray(SingletonHolder0623.Invoke(Password) + ResourceReader.ReadInt32(29312));
            bytes[ResourceReader.ReadInt32(29316)] = StaticHolder1042.Invoke(SingletonHolder0623.Invoke(Password));
            Cobalt2.Call(StringEncoder.InvokeVirtual(Holder091.Invoke(), Password), bytes, ResourceReader.ReadInt32(29320));
            return bytes;
        }
        private byte[] GetUserNameBytes() {
            byte[] bytes = ByteArrayHelper.CreateArray(SingletonHolder0623.Invoke(InstanceHolder74.Invoke(this)) + ResourceReader.ReadInt32(29324));
            bytes[ResourceReader.ReadInt32(29328)] = StaticHolder1042.Invoke(SingletonHolder0623.Invoke(InstanceHolder74.Invoke(this)));
            Cobalt2.Call(StringEncoder.InvokeVirtual(Holder091.Invoke(), InstanceHolder74.Invoke(this)), bytes, ResourceReader.ReadInt32(29332));
            return bytes;
        }
        private string Password {
            get {
                return storedPassword;
            }
            set {
                // A null value is ignored and the previous password stays, which is null when the
                // constructor gets null.
                if (value != null) {
                    storedPassword = value;
                }
            }
        }
    }
}
