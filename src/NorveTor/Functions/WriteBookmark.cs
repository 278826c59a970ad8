/*
 * Buffers fixed-format entries in memory, then writes them out to one file. Each Write turns a
 * name plus an offset, a length and a count into hex text, passes them to GenerateEntry, appends
 * the resulting bytes to EntryData and advances Offset by a fixed step. Close writes the whole
 * buffer to a path built from HeaderLoc and HCLocation, reopens that file and patches the final
 * Offset value in at a fixed position. Close therefore has to come after every Write.
 */
namespace NorveTor.Functions {
    using System;
    using System.IO;
    using App.Holders;
    
    public partial class WriteBookmark : IDisposable {
        
        private readonly string HCLocation;
        
        private readonly string HeaderLoc;
        
        private readonly MemoryStream EntryData;
        
        /// <summary>
        /// Grows by one fixed step per Write, so at Close it equals the number of entries written
        /// times that step.
        /// </summary>
        private uint Offset;
        
        private bool Disposed;
        
        public void Dispose() {
            GC.Collect(GC.GetGeneration(this), (GCCollectionMode)ResourceReader.ReadInt32(31868));
            Disposed = ResourceReader.ReadInt32(31872) != 0;
        }
        
        public void Write(string name, uint offset, uint length, uint count=1) {
            if ((Disposed == true)) {
                throw new Exception(StringTable.ReadString(26468));
            }
            byte[] offsetBytes, lengthBytes, countBytes;
            offsetBytes = General.UIntToByteArray(offset);
            lengthBytes = General.UIntToByteArray(length);
            countBytes = General.UIntToByteArray(count);
            // Reversing flips the byte order that UIntToByteArray returns, so the hex text built
            // below lists the bytes in the opposite order.
            Array.Reverse(offsetBytes);
            Array.Reverse(lengthBytes);
            Array.Reverse(countBytes);
            // Each value becomes hex text from BitConverter.ToString, has a separator string
            // removed and is left-padded with a fixed character to a fixed width before
            // GenerateEntry combines the fields with the name.
            byte[] entry = GenerateEntry(name, BitConverter.ToString(offsetBytes).Replace(StringTable.ReadString(25987), "").PadLeft(ResourceReader.ReadInt32(31916), Convert.ToChar(StringTable.ReadString(26000))), BitConverter.ToString(lengthBytes).Replace(StringTable.ReadString(25987), "").PadLeft(ResourceReader.ReadInt32(31920), Convert.ToChar(StringTable.ReadString(26000))), BitConverter.ToString(countBytes).Replace(StringTable.ReadString(25987), "").PadLeft(ResourceReader.ReadInt32(31924), Convert.ToChar(StringTable.ReadString(26000))));
            EntryData.Write(entry, ResourceReader.ReadInt32(31928), entry.Length);
            Offset = (Offset + ((uint)(ResourceReader.ReadInt32(31932))));
        }
        
        public void Close() {
            if ((Disposed == true)) {
                return;
            }
            // The full buffer is written first. The file is then reopened and Offset is written
            // over the bytes at a fixed position, so these two steps must stay in this order.
            string path = string.Concat(HeaderLoc, StringTable.ReadString(31), HCLocation, StringTable.ReadString(26515));
            byte[] Data = EntryData.ToArray();
            File.WriteAllBytes(path, Data);
            EntryData.Close();
            EntryData.Dispose();
            BinaryWriter writer = new BinaryWriter(File.Open(path, (FileMode)ResourceReader.ReadInt32(31936)));
            try {
                writer.BaseStream.Position = ResourceReader.ReadInt32(31940);
                writer.Write(General.UIntToByteArray(Offset));
                writer.Close();
            }
            finally {
                if ((writer != null)) {
                    writer.Dispose();
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
