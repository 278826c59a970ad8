namespace Dark_Souls_II_Save_Editor.Parameters {
    
    
    /// <summary>
    /// Wraps one byte of save data at a fixed offset. Nothing is cached here, so every get and set
    /// reads or writes the shared stream directly and leaves its position moved.
    /// </summary>
    public class SpellUsesLevel
    {
        internal NorveTor.IOPackage.StreamIO Stream;

        internal int Offset;

        int level;

        /// <summary>
        /// The offset must point to this level's byte in the loaded save data. Neither the offset
        /// nor the level is checked here.
        /// </summary>
        public SpellUsesLevel(NorveTor.IOPackage.StreamIO io, int offset, int level)
        {
            Stream = io;
            Offset = offset;
            Level = level;
        }

        public int Level
        {
            get
            {
                return level;
            }
            // Level is only a label for the entry. Changing it does not move Offset, so the byte
            // that is read and written stays the same.
            internal set
            {
                level = value;
            }
        }

        public byte SpellUses
        {
            get
            {
                // The stream is shared with other objects, so its position can't be trusted; seek
                // to this entry's offset before every read.
                Stream.GoTo(Offset);

                return Stream.ReadByte();
            }
            set
            {
                if (value > 255) value = 255;
                // Seek again before writing. The single byte goes straight into the stream at
                // Offset and overwrites the value stored there.
                Stream.GoTo(Offset);
                Stream.Write(value);
            }
        }
    }
}
