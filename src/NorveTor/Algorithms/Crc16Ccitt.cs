using System;
using System.Text;

namespace NorveTor.Algorithms
{
    /// <summary>
    /// CRC-16 with polynomial 0x1021 (4129), processed most significant bit first, with no
    /// reflection.
    /// </summary>
    public class Crc16Ccitt
    {
        public enum InitialCrcValue
        {
            Zeros = 0x0000,
            ValueFfff = 0xFFFF,
            Value_1D0F = 0x1D0F,
        }

        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            table = new ushort[0x100];
            initialCrc = (ushort)initialValue;
            for (int num = 0x00, n = (int)table.Length; num < n; ++num)
            {
                ushort num2 = 0x0000;
                ushort num3 = (ushort)(num << 8);
                for (int i = 0x00; i < 0x08; ++i)
                {
                    if (((num2 ^ num3) & 32768) != 0)
                    {
                        num2 = (ushort)(num2 << 1 ^ 4129);
                    }
                    else
                    {
                        num2 = (ushort)(num2 << 1);
                    }
                    num3 = (ushort)(num3 << 1);
                }
                // Each entry is the CRC of that byte alone from a zero register; table[1] is
                // 0x1021.
                table[num] = num2;
            }
        }
        private readonly UInt16[] table;
        private readonly UInt16 initialCrc;
        private ushort ComputeCrc(byte[] bytes)
        {
            ushort num = initialCrc;
            for (int num2 = 0x00, num3 = (int)bytes.Length; num2 < num3; ++num2)
            {
                // & binds tighter than ^, so the index is the high byte XOR the input byte, always
                // 0 to 255.
                num = (ushort)(num << 8 ^
                    table[num >> 8 ^ 255 & bytes[num2]]);
            }
            return num;
        }

        public Byte[] Compute(Byte[] bytes)
        {
            UInt16 result = ComputeCrc(bytes);
            // Host byte order, which is low byte first on little-endian. Unlike Checksum32, the
            // bytes are not reversed. Empty input returns the initial value.
            return BitConverter.GetBytes(result);
        }
    }
}
