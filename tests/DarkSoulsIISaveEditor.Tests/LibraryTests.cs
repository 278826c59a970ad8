using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NorveTor.Algorithms;
using NorveTor.Compressions.GZip;
using NorveTor.Compressions.huffman;
using NorveTor.Encryptions;
using NorveTor.IOPackage;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Two hex digits per byte; an odd trailing digit is dropped.
        /// </summary>
        static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// Gives the bytes of a value written high byte first, reversed when little-endian is
        /// chosen.
        /// </summary>
        static byte[] Rev(bool big, params byte[] b)
        {
            return big ? b : b.Reverse().ToArray();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ReaderAndIOListStreamReadTheSameValues(bool big)
        {
            var endian = big ? IOListStream.EndianType.Big : IOListStream.EndianType.Little;
            // Written through IOListStream in the chosen order, then read back by both readers.
            var w = new IOListStream(endian);
            // Layout: 0 signed byte, 1-2 int16, 3-5 int24, 6-9 uint32, 10-17 int64, 18-21 single,
            // 22-23 hex, 24-25 ASCII, 26-29 Unicode, 30-37 file time, 38-42 zeros.
            w.WriteBytes(new byte[] { 0xFE });
            w.WriteInt16(0x1234);
            w.WriteInt24(0x010203);
            w.WriteUInt32(0xDEADBEEF);
            w.WriteInt64(0x0102030405060708L);
            w.WriteSingle(1.5f);
            w.WriteString("0A1F", IOListStream.StringType.HexString);
            w.WriteString("Hi", IOListStream.StringType.ASCII);
            w.WriteString("Hi", IOListStream.StringType.Unicode);
            var time = new DateTime(2024, 5, 6, 7, 8, 9);
            w.WriteFileTime(time);
            w.WriteNull(5);
            byte[] data = w.Data.ToArray();
            // Skip(1).Take(9) covers the int16, int24 and uint32.
            Assert.Equal(Rev(big, 0x12, 0x34).Concat(Rev(big, 1, 2, 3)).Concat(Rev(big, 0xDE, 0xAD, 0xBE, 0xEF)), data.Skip(1).Take(9));
            // Text and hex keep their stream order in either endian; only Unicode's units follow it.
            Assert.Equal(Hex("0A1F4869").Concat(Rev(big, 0, 0x48)).Concat(Rev(big, 0, 0x69)), data.Skip(22).Take(8));

            var r = new Reader(data, big);
            var l = new IOListStream(new List<byte>(data), endian);
            // 0xFE read as a signed byte is -2.
            Assert.Equal(-2, r.ReadInt8());
            Assert.Equal(-2, l.ReadInt8());
            Assert.Equal(0x1234, r.ReadInt16());
            Assert.Equal(0x1234, l.ReadInt16());
            Assert.Equal(0x010203, r.ReadInt24());
            Assert.Equal(0x010203, l.ReadInt24());
            Assert.Equal(0xDEADBEEF, r.ReadUInt32());
            Assert.Equal(0xDEADBEEF, l.ReadUInt32());
            Assert.Equal(0x0102030405060708L, r.ReadInt64());
            Assert.Equal(0x0102030405060708L, l.ReadInt64());
            Assert.Equal(1.5f, r.ReadSingle());
            Assert.Equal(1.5f, l.ReadSingle());
            Assert.Equal("0A1F", r.ReadHexString(2));
            Assert.Equal("0A1F", l.ReadString(IOListStream.StringType.HexString, 2));
            Assert.Equal("Hi", r.PeekString(StringType.Ascii, 2));
            Assert.Equal("Hi", r.ReadString(StringType.Ascii, 2));
            Assert.Equal("Hi", l.PeekString(IOListStream.StringType.ASCII, 2));
            Assert.Equal("Hi", l.ReadString(IOListStream.StringType.ASCII, 2));
            Assert.Equal("Hi", r.ReadString(StringType.Unicode, 4));
            Assert.Equal("Hi", l.ReadString(IOListStream.StringType.Unicode, 4));
            // Reader has no file-time read, so its raw 64-bit value is compared with ToFileTime.
            Assert.Equal(time.ToFileTime(), r.ReadInt64());
            Assert.Equal(time, l.ReadFileTime());
            // Both matches lie behind the read position, so the searches scan from the start. The
            // Unicode text has no adjacent "Hi" bytes in either order, so 24 is the only ASCII
            // match.
            Assert.Equal(24, r.SearchString("Hi", StringType.Ascii));
            Assert.Equal(new long[] { 22 }, r.SearchHexString("0A1F", true));

            // A reader opened on a path lets the file go when closed.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            var f = new Reader(path, big);
            Assert.Equal(-2, f.ReadInt8());
            f.Close();
            // FileShare.None throws while any handle is still open, so this succeeds only after
            // Close has released the file.
            new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.Delete(path);
        }

        [Fact]
        public void WindowedListStreamAndMultiFileIOReadAndWriteInPlace()
        {
            var list = Enumerable.Range(0, 10).Select(i => (byte)i).ToList();
            // A window of 6 bytes starting at list index 4, holding values 4 to 9.
            var window = new IOListStream(list, 4, 6);
            Assert.Equal(4, window.ReadUInt8());
            window.Write(new byte[] { 0xAA }, 0, 1);
            Assert.Equal(new byte[] { 4, 0xAA, 6, 7, 8, 9 }, window.ToArray());
            // Seeks count from the window's start and end.
            window.Seek(-1, SeekOrigin.End);
            Assert.Equal(9, window.ReadUInt8());
            window.Seek(0, SeekOrigin.Begin);
            Assert.Equal(4, window.ReadUInt8());
            window.Seek(-1, SeekOrigin.Current);
            Assert.Equal(4, window.ReadUInt8());
            // Jumpback returns to where the last read started.
            window.ReadBytes(2);
            window.Jumpback();
            Assert.Equal(0xAA, window.ReadUInt8());
            // Read fills the caller's buffer from the given index.
            var part = new byte[4];
            // Reads window positions 2 and 3, the values 6 and 7, into part[1] and part[2].
            Assert.Equal(2, window.Read(part, 1, 2));
            Assert.Equal(new byte[] { 0, 6, 7, 0 }, part);
            var grown = new IOListStream();
            grown.WriteInt32(1);
            Assert.Equal(4, grown.ToArray().Length);
            // Inserting, deleting and setting the length move the end ToArray stops at.
            grown.InsertBytes(new byte[] { 7, 8 }, 4);
            // The int was written high byte first, so removing its first three bytes leaves its 1.
            grown.DeleteBytes(0, 3);
            Assert.Equal(new byte[] { 1, 7, 8 }, grown.ToArray());
            grown.SetLength(2);
            Assert.Equal(new byte[] { 1, 7 }, grown.ToArray());

            string a = Path.GetTempFileName(), b = Path.GetTempFileName();
            File.WriteAllBytes(a, new byte[] { 0, 1, 2, 3, 4, 5 });
            File.WriteAllBytes(b, new byte[] { 6, 7, 8, 9 });
            // The two files read as one 10-byte stream: a holds 0-5 and b holds 6-9.
            var io = new MultiFileIO(new[] { a, b }, FileMode.Open);
            Assert.Equal(10, io.Length);
            io.Position = 4;
            var buf = new byte[4];
            // This read crosses from a into b.
            Assert.Equal(4, io.Read(buf, 0, 4));
            Assert.Equal(new byte[] { 4, 5, 6, 7 }, buf);
            Assert.Equal(8, io.Position);
            io.Position = 5;
            // The write crosses too: 0xA lands at a[5] and 0xB at b[0].
            io.Write(new byte[] { 0xA, 0xB }, 0, 2);
            io.Close();
            // Reading to the very end leaves Position at the total length.
            io = new MultiFileIO(new[] { a, b }, FileMode.Open);
            Assert.Equal(10, io.Read(new byte[10], 0, 10));
            Assert.Equal(10, io.Position);
            // A read past the end moves by the bytes it read.
            io.Position = 8;
            Assert.Equal(2, io.Read(new byte[4], 0, 4));
            Assert.Equal(10, io.Position);
            // Position can be set, yet CanSeek is reported false.
            Assert.False(io.CanSeek);
            io.Close();
            Assert.Equal(0xA, File.ReadAllBytes(a)[5]);
            Assert.Equal(0xB, File.ReadAllBytes(b)[0]);
            File.Delete(a);
            File.Delete(b);
        }

        [Fact]
        public void ListStreamSearchKeepsWithinItsRange()
        {
            var l = new IOListStream(new List<byte> { 1, 2, 3, 1, 2, 3, 1, 2 });
            Assert.Equal(new long[] { 0, 3, 6 }, l.SearchBytes(new byte[] { 1, 2 }));
            // With 5 as the last argument, the match at 6 is left out.
            Assert.Equal(new long[] { 0, 3 }, l.SearchBytes(new byte[] { 1, 2 }, 0, false, 5));
            // A match must fit before the end; the last 2 alone is no match.
            Assert.Equal(new long[] { 1, 4 }, l.SearchBytes(new byte[] { 2, 3 }));
        }

        [Theory]
        [InlineData("text")]
        [InlineData("binary")]
        [InlineData("repeated")]
        [InlineData("fullLastByte")]
        [InlineData("empty")]
        public void HuffmanCompressThenExtractGivesTheInput(string kind)
        {
            byte[] input = kind == "text" ? Encoding.ASCII.GetBytes("this is an example of a huffman tree, abracadabra")
                : kind == "binary" ? Enumerable.Range(0, 600).Select(i => (byte)(i * i % 251)).ToArray()
                : kind == "empty" ? new byte[0]
                : kind == "fullLastByte" ? Encoding.ASCII.GetBytes("abababab") : Enumerable.Repeat((byte)0x41, 37).ToArray();
            var h = new Huffman();
            var output = new MemoryStream();
            using (Stream packed = h.Compress(new MemoryStream(input), null))
            using (Stream extracted = h.Extract(packed, null))
            {
                Assert.True(h.IsArchivedStream(packed));
                extracted.CopyTo(output);
            }
            Assert.Equal(input, output.ToArray());
        }

        [Theory]
        [InlineData(100)]
        [InlineData(40000)]
        public void GzipDeflateThenInflateGivesTheInput(int size)
        {
            // The i/300 term shifts the pattern every 300 bytes, and the byte cast wraps values
            // past 255. 40000 bytes is more than deflate's 32 KiB window.
            byte[] input = Enumerable.Range(0, size).Select(i => (byte)(i % 7 * 31 + i / 300)).ToArray();
            var packed = new MemoryStream();
            Assert.True(GZIP.DeflateData(new MemoryStream(input), packed));
            var output = new MemoryStream();
            Assert.True(GZIP.InflateData(packed, output));
            Assert.Equal(input, output.ToArray());
        }

        [Fact]
        public void AesEncryptThenDecryptGivesTheInput()
        {
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray(), iv = new byte[16];
            // 17 bytes is one more than an AES block, so the round trip must handle a partial last
            // block.
            byte[] data = Encoding.ASCII.GetBytes("seventeen bytes!!");
            Assert.NotEqual(data, AES.EncryptByte(data, key, iv).Take(data.Length));
            Assert.Equal(data, AES.DecryptByte(AES.EncryptByte(data, key, iv), key, iv));
            Assert.Equal("text", AES.DecryptString(AES.EncryptString("text", key, iv), key, iv));
            Assert.Equal(0x1122334455667788L, AES.DecryptLong(AES.EncryptLong(0x1122334455667788L, key, iv), key, iv));
            // An int encrypted on its own decrypts as a long of the same value.
            Assert.Equal(0x11223344L, AES.DecryptLong(AES.EncryptInt(0x11223344, key, iv), key, iv));
        }

        [Fact]
        public void Rc4MatchesThePublishedVectorAndDecrypts()
        {
            byte[] key = Encoding.ASCII.GetBytes("Key"), data = Encoding.ASCII.GetBytes("Plaintext");
            // Each RC4 object starts a fresh key stream, so a second one over the cipher text
            // restores the plain text.
            new RC4(ref key).TransformBlock(ref data);
            Assert.Equal(Hex("BBF316E8D940AF0AD3"), data);
            new RC4(ref key).TransformFinalBlock(ref data);
            Assert.Equal("Plaintext", Encoding.ASCII.GetString(data));
        }

        [Fact]
        public void RsaSignatureVerifiesAndFailsOnAChangedByte()
        {
            RSAParameters keys = Rsa.CreateKeys();
            byte[] hash = Sha1.Compute(Encoding.ASCII.GetBytes("signed data"));
            byte[] signature = Rsa.GeneratePks1Signature(keys, hash);
            Assert.True(Rsa.SignatureVerify(keys, hash, signature));
            // Flipping one bit of the signature must make verification fail.
            signature[5] ^= 1;
            Assert.False(Rsa.SignatureVerify(keys, hash, signature));
        }

        [Theory]
        [InlineData(Crc16Ccitt.InitialCrcValue.ValueFfff, 0x29B1)]
        [InlineData(Crc16Ccitt.InitialCrcValue.Value_1D0F, 0xE5CC)]
        [InlineData(Crc16Ccitt.InitialCrcValue.Zeros, 0x31C3)]
        public void Crc16CcittMatchesPublishedCheckValues(Crc16Ccitt.InitialCrcValue init, int check)
        {
            // The three cases differ only in the starting register value.
            byte[] crc = new Crc16Ccitt(init).Compute(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal(check, BitConverter.ToUInt16(crc, 0));
        }

        [Fact]
        public void ChecksumsAndHashesMatchKnownValues()
        {
            // Byte sum of "123456789" is 477 = 0x1DD; its complement, high byte first.
            Assert.Equal(Hex("FFFFFE22"), Checksum32.Compute(Encoding.ASCII.GetBytes("123456789")));
            var io = new StreamIO(Encoding.ASCII.GetBytes("xxabc"), true);
            // Offset 2 and length 3 hash only "abc", skipping the leading "xx".
            Assert.Equal(Hex("A9993E364706816ABA3E25717850C26C9CD0D89D"), Sha1.Compute(io, 2, 3));
            // RFC 2202 test cases 1 and 2.
            var hmac = new Hmacmd5 { Key = Enumerable.Repeat((byte)0x0B, 16).ToArray() };
            Assert.Equal(Hex("9294727A3638BB1C13F48EF8158BFC9D"), hmac.Compute(Encoding.ASCII.GetBytes("Hi There")));
            hmac.Key = Encoding.ASCII.GetBytes("Jefe");
            Assert.Equal(Hex("750C783E6AB0B503EAA86E310A5DB738"), hmac.Compute(Encoding.ASCII.GetBytes("what do ya want for nothing?")));
        }

        [Fact]
        public void StreamOverStreamStopsAtItsHiddenValues()
        {
            var blocks = new[] { new BlockInfo("a", 0, 4, 0) };
            // A null block list and a one-block list each stop with their own number.
            Assert.Contains("36024", Assert.Throws<NotSupportedException>(() => new StreamOverStream(new MemoryStream(new byte[8]), null)).Message);
            Assert.Contains("36016", Assert.Throws<NotSupportedException>(() => new StreamOverStream(new MemoryStream(new byte[8]), blocks)).Message);
        }
    }
}
