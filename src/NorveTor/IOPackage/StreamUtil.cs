namespace NorveTor.IOPackage
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Helpers the readers share: hex text of bytes, and growing or cutting a byte list.
    /// </summary>
    public static class StreamUtil
    {
        /// <summary>Two uppercase hex digits per byte, no separators: 0x0A, 0x1F gives "0A1F".</summary>
        public static string ByteArrayToHexString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>Appends zero bytes, or removes bytes from the end, until the list has size bytes.</summary>
        public static void Resize(this List<byte> list, int size)
        {
            if (size < list.Count)
            {
                list.RemoveRange(size, list.Count - size);
            }
            else
            {
                list.AddRange(new byte[size - list.Count]);
            }
        }
    }
}
