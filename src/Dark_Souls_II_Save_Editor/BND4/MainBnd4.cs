using System;
using System.IO;
using System.Text;
using NorveTor.IOPackage;

namespace Dark_Souls_II_Save_Editor.BND4
{
    /// <summary>
    /// A little-endian BND4 container as PC saves hold it: a 0x40-byte header ("BND4", the entry
    /// count at 0x0C, the size of one entry header at 0x20, the Unicode name flag at 0x30), then one
    /// header per entry from 0x40 (data size at +0x08, data offset at +0x10, name offset at +0x14),
    /// the zero-terminated names and the entry data. Entries keep their size, so writing back puts
    /// each entry's data at its own offset in a copy of the file as read, and every other byte stays.
    /// </summary>
    public class MainBnd4
    {
        private const int HeaderSize = 0x40;

        private byte[] raw;

        public MainBnd4(byte[] data)
        {
            if (data.Length < HeaderSize || Encoding.ASCII.GetString(data, 0, 4) != "BND4")
            {
                throw new InvalidDataException("This is not a save file: it does not start with a BND4 header.");
            }
            raw = data;
            StreamIO io = new StreamIO(data, false);
            io.GoTo(0x0C);
            int count = io.ReadInt32();
            io.GoTo(0x20);
            long entryHeaderSize = io.ReadInt64();
            io.GoTo(0x30);
            bool unicode = io.ReadByte() != 0;

            Files = new BndEntry[count];
            for (int i = 0; i < count; i++)
            {
                long at = HeaderSize + i * entryHeaderSize;
                if (at + 0x18 > data.Length)
                {
                    throw CutShort(i);
                }
                io.GoTo(at + 0x08);
                long size = io.ReadInt64();
                io.GoTo(at + 0x10);
                int dataOffset = io.ReadInt32();
                int nameOffset = io.ReadInt32();
                if (size < 0 || dataOffset < 0 || dataOffset + size > data.Length || nameOffset < 0 || nameOffset >= data.Length)
                {
                    throw CutShort(i);
                }
                byte[] entryData = new byte[size];
                Buffer.BlockCopy(data, dataOffset, entryData, 0, (int)size);
                Files[i] = new BndEntry(ReadName(data, nameOffset, unicode, i), dataOffset, entryData);
            }
        }

        public BndEntry[] Files { get; private set; }

        /// <summary>
        /// True once any entry's data differs from what the file held when read or last written.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                foreach (BndEntry entry in Files)
                {
                    for (int i = 0; i < entry.Data.Length; i++)
                    {
                        if (entry.Data[i] != raw[entry.Offset + i])
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The whole container with the entries' current data, which then counts as unchanged.
        /// </summary>
        internal byte[] Write()
        {
            byte[] result = (byte[])raw.Clone();
            foreach (BndEntry entry in Files)
            {
                Buffer.BlockCopy(entry.Data, 0, result, (int)entry.Offset, entry.Data.Length);
            }
            raw = result;
            return (byte[])result.Clone();
        }

        private static InvalidDataException CutShort(int entry)
        {
            return new InvalidDataException("The save file is cut short: entry " + entry + " lies past its end.");
        }

        private static string ReadName(byte[] data, int offset, bool unicode, int entry)
        {
            int width = unicode ? 2 : 1;
            int end = offset;
            while (true)
            {
                if (end + width > data.Length)
                {
                    throw CutShort(entry);
                }
                if (data[end] == 0 && (!unicode || data[end + 1] == 0))
                {
                    break;
                }
                end += width;
            }
            return (unicode ? Encoding.Unicode : Encoding.ASCII).GetString(data, offset, end - offset);
        }
    }
}
