/*
 * Computes a 32-bit checksum as the bitwise complement of the byte sum, returned most-significant
 * byte first on little-endian machines; the three range overloads only fetch count bytes from
 * offset and pass them to the array overload.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using NorveTor.IOPackage;

namespace NorveTor.Algorithms
{
    public class Checksum32
    {
        public static byte[] Compute(byte[] buffer)
        {
            // The sum wraps modulo 2^32 on overflow; e.g. bytes {1, 2} sum to 3, complemented to
            // 0xFFFFFFFC and returned as FF FF FF FC, while an empty buffer yields FF FF FF FF.
            uint value = 0x00000000;
            byte b;
            for (int k = 0x00000000; k < buffer.Length; k += 0x00000001)
            {
                b = buffer[k];
                value += b;
            }
            buffer = BitConverter.GetBytes(~value);
            Array.Reverse(buffer);
            return buffer;
        }

        public static byte[] Compute(byte[] value, long offset, int count)
        {
            MemoryStream stream = new MemoryStream(value);
            BinaryReader reader = new BinaryReader(stream);
            reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            // ReadBytes returns fewer than count bytes when the data ends first, so the checksum
            // then covers only what was read.
            byte[] readerResults = reader.ReadBytes(count);
            stream.Close();
            reader.Close();
            return Compute(readerResults);
        }

        public static byte[] Compute(Stream stream, long offset, int count)
        {
            BinaryReader reader = new BinaryReader(stream);
            try
            {
                reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                byte[] readerResults = reader.ReadBytes(count);
                reader.Close();
                return Compute(readerResults);
            }
            finally { if (reader != null) { reader.Close(); } }
        }

        public static byte[] Compute(StreamIO stream, long offset, int count)
        {
            stream.SeekTo(offset);
            byte[] readerResults = stream.ReadBytes(count);
            return Compute(readerResults);
        }
    }
}
