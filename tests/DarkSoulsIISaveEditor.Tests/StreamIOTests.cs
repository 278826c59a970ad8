using System.IO;
using NorveTor.IOPackage;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class StreamIOTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EveryWidthRoundTripsInBothOrdersOverMemoryAndFile(bool bigEndian)
        {
            string path = Path.GetTempFileName();
            // The same checks run over a MemoryStream and over a FileStream.
            foreach (Stream stream in new Stream[] { new MemoryStream(), new FileStream(path, FileMode.Create, FileAccess.ReadWrite) })
            {
                var io = new StreamIO(stream, bigEndian);
                io.WriteByte(0xAB);
                io.WriteInt16(-2);
                io.WriteUInt16(0x1234);
                io.WriteInt32(-5);
                io.WriteUInt32(0xDEADBEEF);
                io.WriteInt64(-7L);
                io.WriteUInt64(0x0102030405060708UL);
                io.WriteSingle(1.5f);
                io.WriteDouble(-2.25);
                io.WriteString("Hi", StringType.Unicode);
                io.Position = 0;
                Assert.Equal(0xAB, io.ReadByte());
                Assert.Equal(-2, io.ReadInt16());
                Assert.Equal(0x1234, io.ReadUInt16());
                Assert.Equal(-5, io.ReadInt32());
                Assert.Equal(0xDEADBEEF, io.ReadUInt32());
                Assert.Equal(-7L, io.ReadInt64());
                Assert.Equal(0x0102030405060708UL, io.ReadUInt64());
                Assert.Equal(1.5f, io.ReadSingle());
                Assert.Equal(-2.25, io.ReadDouble());
                // "Hi" in UTF-16 takes 4 bytes, so 4 is passed as the byte length.
                Assert.Equal("Hi", io.ReadString(StringType.Unicode, 4));
                // 1 byte plus 2 bytes puts offset 3 at the start of the UInt16 0x1234, whose byte
                // order shows the endianness.
                io.Position = 3;
                byte[] raw = io.ReadBytes(2);
                Assert.Equal(bigEndian ? new byte[] { 0x12, 0x34 } : new byte[] { 0x34, 0x12 }, raw);
                // The FileStream must be closed before File.Delete can remove the file.
                io.Close();
            }
            File.Delete(path);
        }
    }
}
