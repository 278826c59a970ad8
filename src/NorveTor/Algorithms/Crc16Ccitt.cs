/*
 * Computes a table-driven, most-significant-bit-first CRC-16 with polynomial 0x1021 (4129) and a
 * selectable starting value; the constructor fills the 256-entry table that ComputeCrc then uses
 * one byte at a time.
 */
using System;
using System.Text;

namespace NorveTor.Algorithms
{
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
            // Entry n holds the CRC of byte n run through eight polynomial steps from zero, so
            // each input byte later costs one lookup.
            table = new ushort[0x100];
            initialCrc = (ushort)initialValue;
            for (int index = 0x00, size = table.Length; index < size; ++index)
            {
                ushort crc = 0x0000;
                ushort data = (ushort)(index << 8);
                for (int i = 0x00; i < 0x08; ++i)
                {
                    if (((crc ^ data) & 32768) != 0)
                    {
                        crc = (ushort)(crc << 1 ^ 4129);
                    }
                    else
                    {
                        crc = (ushort)(crc << 1);
                    }
                    data = (ushort)(data << 1);
                }
                table[index] = crc;
            }
        }
        private readonly UInt16[] table;
        private readonly UInt16 initialCrc;
        private ushort ComputeCrc(byte[] bytes)
        {
            ushort crc = initialCrc;
            for (int i = 0x00, length = bytes.Length; i < length; ++i)
            {
                // Precedence makes the index (crc >> 8) ^ bytes[i], always 0..255; no final XOR
                // follows, so an empty array returns the initial value.
                crc = (ushort)(crc << 8 ^
                    table[crc >> 8 ^ 255 & bytes[i]]);
            }
            return crc;
        }

        public Byte[] Compute(Byte[] bytes)
        {
            UInt16 result = ComputeCrc(bytes);
            // BitConverter uses machine byte order, low byte first on little-endian hosts.
            return BitConverter.GetBytes(result);
        }
    }
}
