/*
 * Computes SHA-1 digests over a whole array, an array slice, or a byte range taken from a stream.
 * The stream overloads seek to the offset, read count bytes and hash them through the array
 * overload.
 */
using System.IO;
using System.Security.Cryptography;
using NorveTor.IOPackage;

namespace NorveTor.Algorithms
{
    public class Sha1
    {
        public static byte[] Compute(byte[] buffer)
        {
            // A new provider is created per call, so no hash state is shared between calls.
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            return sha1.ComputeHash(buffer);
        }

        public static byte[] Compute(byte[] buffer, int offset, int count)
        {
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            return sha1.ComputeHash(buffer, offset, count);
        }

        public static byte[] Compute(Stream stream, long offset, int count)
        {
            var reader = new BinaryReader(stream);
            reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            // Near the end of the stream ReadBytes returns fewer than count bytes, and only those
            // are hashed.
            var buffer = reader.ReadBytes(count);
            // Closing the reader also closes the passed stream.
            reader.Close();
            return Compute(buffer);
        }

        public static byte[] Compute(StreamIO stream, long offset, int count)
        {
            stream.Stream.Seek(offset, SeekOrigin.Begin);
            var buffer = stream.ReadBytes(count);
            return Compute(buffer);
        }
    }
}
