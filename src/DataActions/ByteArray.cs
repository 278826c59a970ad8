using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace DataActions
{
    public static class ByteArray
    {
        /// <summary>
        /// Decodes an encoded image (PNG, JPEG, BMP, ...). The stream stays open for the image.
        /// </summary>
        public static Image BytesToImage(byte[] data)
        {
            return Image.FromStream(new MemoryStream(data));
        }

        /// <summary>
        /// Inflates GZip data. Anything without the GZip magic is not compressed and is given back
        /// as it is, which is how GPD.AddImage stores its PNG images.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            if (data.Length < 2 || data[0] != 0x1F || data[1] != 0x8B)
            {
                return data;
            }
            using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Drops the trailing null characters of a fixed-length text, such as its terminator.
        /// </summary>
        public static string TrimNull(this string value)
        {
            return value.TrimEnd('\0');
        }
    }
}
