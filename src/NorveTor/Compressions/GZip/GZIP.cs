/*
 * Decompresses and compresses gzip data between streams, returning false instead of throwing when
 * the input is unusable or any step fails. Inflation sizes its output buffer from the gzip
 * trailer, while deflation feeds the input to a GZipStream in 16384-byte blocks.
 */
using System.IO;
using System.IO.Compression;

namespace NorveTor.Compressions.GZip
{
    public sealed class GZIP
    {
        /// <summary>
        ///     Decompresses a GZip stream.
        /// </summary>
        public static bool InflateData(Stream input, Stream output)
        {
            if ((input == null) || (input.Length <= 13) || !input.CanRead)
            {
                return false;
            }
            try
            {
                var sizeBytes = new byte[4];
                // The last four bytes of a gzip member hold the uncompressed length,
                // little-endian; they are read first, then the stream is rewound so decompression
                // starts at the header.
                input.Seek(input.Length - 4, SeekOrigin.Begin);
                input.Read(sizeBytes, 0, 4);
                input.Seek(0, SeekOrigin.Begin);
                var gzip = new GZipStream(input, CompressionMode.Decompress);
                // Example: trailer bytes 0x10 0x27 0x00 0x00 give 16 + 39*256 = 10000 bytes.
                var data = new byte[sizeBytes[0] + (sizeBytes[1] << 8) + (sizeBytes[2] << 16) + (sizeBytes[3] << 24)];
                // Read may return fewer bytes than asked, so this loops until the buffer is full
                // or a read returns zero; any unfilled tail stays zero and is still written.
                for (int read = 0, got = 1; read < data.Length && got > 0; read += got)
                    got = gzip.Read(data, read, data.Length - read);
                output.Write(data, 0, data.Length);
                data = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///     Compresses data using GZipStream.
        /// </summary>
        public static bool DeflateData(Stream input, Stream output)
        {
            if ((input == null) || (input.Length <= 0) || !input.CanRead)
            {
                return false;
            }
            try
            {
                // Passing true leaves output open after the gzip stream is closed.
                var gzip = new GZipStream(output, CompressionMode.Compress, true);
                // Example: a 40000-byte input gives two full blocks and a 7232-byte remainder.
                var blockCount = (int) input.Length/16384;
                var remainder = (int) input.Length%16384;
                var lastBlock = blockCount - 1;
                var buffer = new byte[16384];
                for (var block = 0; block <= lastBlock; block += 1)
                {
                    input.Seek(block*16384, SeekOrigin.Begin);
                    input.Read(buffer, 0, 16384);
                    gzip.Write(buffer, 0, 16384);
                }
                if (remainder != 0)
                {
                    buffer = new byte[remainder];
                    input.Seek(blockCount*16384, SeekOrigin.Begin);
                    // The count actually read replaces remainder, so only bytes read are
                    // compressed.
                    remainder = input.Read(buffer, 0, remainder);
                    gzip.Write(buffer, 0, remainder);
                }
                // Closing flushes the remaining compressed data and the gzip trailer into output.
                gzip.Close();
                buffer = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
