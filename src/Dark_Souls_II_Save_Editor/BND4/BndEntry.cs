using System;
using System.IO;

namespace Dark_Souls_II_Save_Editor.BND4
{
    /// <summary>
    /// One entry of a BND4 container: its name and its data, which keeps the size it was read with.
    /// </summary>
    public class BndEntry
    {
        internal BndEntry(string path, long offset, byte[] data)
        {
            Path = path;
            Offset = offset;
            Data = data;
        }

        public string Path { get; private set; }

        public long Size
        {
            get { return Data.Length; }
        }

        /// <summary>
        /// Where the data lies in the container file.
        /// </summary>
        internal long Offset { get; private set; }

        /// <summary>
        /// The same array for the entry's whole life: Load copies into it, so a slot reading it sees
        /// imported data.
        /// </summary>
        internal byte[] Data { get; private set; }

        public bool Save(Stream stream)
        {
            stream.Write(Data, 0, Data.Length);
            return true;
        }

        /// <summary>
        /// Data of any other size than the entry's is refused.
        /// </summary>
        public bool Load(byte[] data)
        {
            if (data.Length != Data.Length)
            {
                return false;
            }
            Buffer.BlockCopy(data, 0, Data, 0, data.Length);
            return true;
        }
    }
}
