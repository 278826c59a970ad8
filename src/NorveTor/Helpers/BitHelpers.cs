namespace NorveTor.Helpers
{
    /// <summary>
    /// Byte-order helpers that do not depend on the machine's own order.
    /// </summary>
    public static class BitHelpers
    {
        /// <summary>The four bytes at index as a big-endian number: 12 34 56 78 gives 0x12345678.</summary>
        public static uint FromByteArrayBigEndian(byte[] bytes, int index)
        {
            return (uint)(bytes[index] << 24 | bytes[index + 1] << 16 | bytes[index + 2] << 8 | bytes[index + 3]);
        }
    }
}
