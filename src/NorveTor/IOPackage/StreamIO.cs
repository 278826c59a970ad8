namespace NorveTor.IOPackage
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Reads and writes numbers, bytes and text on a stream in the byte order given to the
    /// constructor: true is big-endian. Raw byte reads and writes keep the stream's order.
    /// </summary>
    public class StreamIO : IDisposable
    {
        public StreamIO(Stream stream, bool isBigEndian)
        {
            Stream = stream;
            IsBigEndian = isBigEndian;
        }

        /// <summary>
        /// Opens an existing file for reading and writing and lets other handles read and write it
        /// meanwhile. A missing file throws.
        /// </summary>
        public StreamIO(string path, bool isBigEndian)
            : this(path, isBigEndian, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)
        {
        }

        public StreamIO(string path, bool isBigEndian, FileMode mode, FileAccess access, FileShare share)
            : this(new FileStream(path, mode, access, share), isBigEndian)
        {
        }

        /// <summary>
        /// Defaults to big-endian. The stream writes into data itself and cannot grow past its
        /// length.
        /// </summary>
        public StreamIO(byte[] data, bool isBigEndian = true)
            : this(new MemoryStream(data), isBigEndian)
        {
        }

        public static StreamIO OpenStream(Stream stream, bool isBigEndian)
        {
            return new StreamIO(stream, isBigEndian);
        }

        public Stream Stream { get; private set; }

        public bool IsBigEndian { get; set; }

        public bool Valid
        {
            // False after Dispose, since Dispose sets Stream to null.
            get { return Stream != null && Stream.CanRead; }
        }

        public long Length
        {
            get { return Stream.Length; }
        }

        public long _Length
        {
            get { return Length; }
        }

        public long Position
        {
            get { return Stream.Position; }
            set { Stream.Position = value; }
        }

        public long StreamPosition()
        {
            return Position;
        }

        public long Seek(long offset, SeekOrigin origin)
        {
            return Stream.Seek(offset, origin);
        }

        public void Seek(long offset)
        {
            Position = offset;
        }

        public void SeekTo(long offset)
        {
            Position = offset;
        }

        public void GoTo(long offset)
        {
            Position = offset;
        }

        public void SetAddress(long offset)
        {
            Position = offset;
        }

        // Raw bytes

        public byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            // Stream.Read may return fewer bytes than asked, so this loops. A return of 0 means
            // the end of the stream, and that throws rather than giving a short buffer. A count of
            // 0 returns an empty array.
            while (read < count)
            {
                int n = Stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>Reads count bytes; when advance is false the position is put back.</summary>
        public byte[] ReadBytes(int count, bool advance)
        {
            long start = Position;
            byte[] buffer = ReadBytes(count);
            if (!advance)
            {
                Position = start;
            }
            return buffer;
        }

        public byte[] Read(int count)
        {
            return ReadBytes(count);
        }

        public byte[] ReadByte(int count)
        {
            return ReadBytes(count);
        }

        public byte ReadByte()
        {
            // Going through ReadBytes makes the end of the stream throw instead of giving
            // Stream.ReadByte's -1.
            return ReadBytes(1)[0];
        }

        public sbyte ReadSByte()
        {
            return (sbyte)ReadByte();
        }

        public byte[] ByteArray(int count)
        {
            return ReadBytes(count);
        }

        /// <summary>Writes value padded with zeros (or cut) to count bytes.</summary>
        public void ByteArray(int count, byte[] value)
        {
            byte[] buffer = new byte[count];
            // A count of 4 and a value of {1, 2} write 1, 2, 0, 0; a value longer than count is
            // cut.
            Array.Copy(value, buffer, Math.Min(count, value.Length));
            WriteBytes(buffer);
        }

        public void WriteBytes(byte[] value)
        {
            Stream.Write(value, 0, value.Length);
        }

        /// <summary>Writes the bytes; when advance is false the position is put back.</summary>
        public void WriteBytes(byte[] value, bool advance)
        {
            long start = Position;
            WriteBytes(value);
            if (!advance)
            {
                Position = start;
            }
        }

        public void Write(byte[] value)
        {
            WriteBytes(value);
        }

        public void WriteByte(byte value)
        {
            Stream.WriteByte(value);
        }

        /// <summary>Blanks count bytes at the position with zeros and moves past them. Nothing after
        /// them moves, so a GPD record keeps the place and length its entry table gives.</summary>
        public void DeleteData(long count)
        {
            WriteBytes(new byte[count]);
        }

        // Numbers

        private byte[] ReadOrdered(int count)
        {
            byte[] buffer = ReadBytes(count);
            // Bytes are reversed when the wanted order differs from the machine's. Big-endian 00
            // 00 01 02 reads as 258 on a little-endian machine.
            if (IsBigEndian == BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer);
            }
            return buffer;
        }

        private void WriteOrdered(byte[] buffer)
        {
            // Reverses in place, which is harmless because every caller passes a fresh array from
            // BitConverter.GetBytes.
            if (IsBigEndian == BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer);
            }
            WriteBytes(buffer);
        }

        public short ReadInt16() { return BitConverter.ToInt16(ReadOrdered(2), 0); }
        public ushort ReadUInt16() { return BitConverter.ToUInt16(ReadOrdered(2), 0); }
        public int ReadInt32() { return BitConverter.ToInt32(ReadOrdered(4), 0); }
        public uint ReadUInt32() { return BitConverter.ToUInt32(ReadOrdered(4), 0); }
        public long ReadInt64() { return BitConverter.ToInt64(ReadOrdered(8), 0); }
        public ulong ReadUInt64() { return BitConverter.ToUInt64(ReadOrdered(8), 0); }
        public float ReadSingle() { return BitConverter.ToSingle(ReadOrdered(4), 0); }
        public double ReadDouble() { return BitConverter.ToDouble(ReadOrdered(8), 0); }

        public short ReadShort() { return ReadInt16(); }
        public int ReadInt() { return ReadInt32(); }
        public uint ReadUInt() { return ReadUInt32(); }
        public long ReadLong() { return ReadInt64(); }
        public float ReadFloat() { return ReadSingle(); }

        /// <summary>A 16-bit FAT entry.</summary>
        public ushort ReadFatxNodeEntry() { return ReadUInt16(); }

        /// <summary>
        /// Not a stored value: each get reads the next four bytes and each set writes four, and
        /// both move the position.
        /// </summary>
        public uint Int
        {
            get { return ReadUInt32(); }
            set { WriteUInt32(value); }
        }

        /// <summary>A 64-bit Windows file time.</summary>
        public DateTime Date
        {
            // FromFileTime converts to local time and ToFileTime converts back to UTC, so a round
            // trip keeps the instant.
            get { return DateTime.FromFileTime(ReadInt64()); }
            set { WriteInt64(value.ToFileTime()); }
        }

        public void WriteInt16(short value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteUInt16(ushort value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteInt32(int value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteUInt32(uint value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteInt64(long value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteUInt64(ulong value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteSingle(float value) { WriteOrdered(BitConverter.GetBytes(value)); }
        public void WriteDouble(double value) { WriteOrdered(BitConverter.GetBytes(value)); }

        public void WriteFatxNodeEntry(ushort value) { WriteUInt16(value); }
        public void WriteFatxCluster(uint value) { WriteUInt32(value); }

        public void Write(byte value) { WriteByte(value); }
        /// <summary>
        /// The bit pattern is kept: -1 writes 0xFF.
        /// </summary>
        public void Write(sbyte value) { WriteByte((byte)value); }
        public void Write(short value) { WriteInt16(value); }
        public void Write(ushort value) { WriteUInt16(value); }
        public void Write(int value) { WriteInt32(value); }
        public void Write(uint value) { WriteUInt32(value); }
        public void Write(long value) { WriteInt64(value); }
        public void Write(ulong value) { WriteUInt64(value); }
        public void Write(float value) { WriteSingle(value); }
        public void Write(double value) { WriteDouble(value); }

        // Text

        private Encoding GetEncoding(StringType type)
        {
            if (type == StringType.Unicode)
            {
                // UTF-16 follows the stream's byte order. Every other type except HexString is
                // ASCII, which decodes bytes above 0x7F as '?'.
                return IsBigEndian ? Encoding.BigEndianUnicode : Encoding.Unicode;
            }
            return Encoding.ASCII;
        }

        /// <summary>Reads length bytes as text; HexString gives the bytes as hex digits.</summary>
        public string ReadString(StringType type, int length)
        {
            byte[] bytes = ReadBytes(length);
            if (type == StringType.HexString)
            {
                // Bytes 0xAB and 0x01 give "AB01": uppercase, two digits per byte.
                return BitConverter.ToString(bytes).Replace("-", "");
            }
            return GetEncoding(type).GetString(bytes);
        }

        /// <summary>Reads length bytes as text; when advance is false the position is put back.</summary>
        public string ReadString(StringType type, int length, bool advance)
        {
            long start = Position;
            string text = ReadString(type, length);
            if (!advance)
            {
                Position = start;
            }
            return text;
        }

        public string Read(StringType type, int length)
        {
            return ReadString(type, length);
        }

        public string String(StringType type, int length)
        {
            return ReadString(type, length);
        }

        public string ReadCharLastOffset(StringType type, int length)
        {
            return ReadString(type, length);
        }

        public void WriteString(string value, StringType type)
        {
            if (type == StringType.HexString)
            {
                // Two digits make one byte, so "0A1B" writes 0x0A, 0x1B. An odd final digit is
                // dropped, and a character that is not hex throws.
                byte[] bytes = new byte[value.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = Convert.ToByte(value.Substring(i * 2, 2), 16);
                }
                WriteBytes(bytes);
                return;
            }
            // No terminator or padding is written. "Ab" takes 4 bytes as Unicode and 2 as ASCII.
            WriteBytes(GetEncoding(type).GetBytes(value));
        }

        // Lifetime

        public void Flush()
        {
            Stream.Flush();
        }

        public void Close()
        {
            Dispose();
        }

        public void _Dispose()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Disposes the stream even when the caller passed it in; a second call does nothing.
            if (Stream != null)
            {
                Stream.Dispose();
                Stream = null;
            }
        }
    }
}
