using System;
using System.Text;
using Dark_Souls_II_Save_Editor.BND4;
using NorveTor.IOPackage;

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// One character: a container entry read and written in place, each field at its offset in
    /// Offset below. Setting a field writes it straight into the entry's data.
    /// </summary>
    public class SaveSlot
    {
        /// <summary>
        /// Values are the raw byte at StartClass; a byte past 7 casts to a value with no name.
        /// </summary>
        public enum Class : byte
        {
            Warrior,
            Knight,
            Swordsman,
            Bandit,
            Cleric,
            Sorcerer,
            Explorer,
            Deprived
        }

        public enum Gender : byte
        {
            Male,
            Female
        }

        /// <summary>
        /// The one table of field offsets within a character's entry (chosen; listed in the README).
        /// </summary>
        private static class Offset
        {
            public const int PlayerName = 0x00;   // UTF-16LE, NameLength characters, zero-padded
            public const int NameLength = 16;
            public const int StartClass = 0x20;   // byte
            public const int Sex = 0x21;          // byte
            public const int SecondaryLevel = 0x22; // byte
            public const int MultiplayMax = 0x24; // uint16
            public const int BaseLevel = 0x28;    // int32
            public const int SoulsTotal = 0x2C;   // int32
            public const int PlayTimeSeconds = 0x30; // int32
            public const int Vigor = 0x34;        // the ten stats: int16 each
            public const int Endurance = 0x36;
            public const int Vitality = 0x38;
            public const int Attunement = 0x3A;
            public const int Strength = 0x3C;
            public const int Dexterity = 0x3E;
            public const int Adaptability = 0x40;
            public const int Intelligence = 0x42;
            public const int Faith = 0x44;
            public const int Luck = 0x46;
            /// <summary>
            /// 0x50 + 42 * 8 = 0x1A0, so the equipment records end exactly where the inventory
            /// count begins.
            /// </summary>
            public const int Equipment = 0x50;    // Equipment.Count records of ID and quantity
            public const int Inventory = 0x1A0;   // int32 count, then InventoryCapacity records
            public const int InventoryCapacity = 64;
            public const int RecordSize = 8;      // uint32 ID, int32 quantity
            /// <summary>
            /// 0x1A0 + 4 + 64 * 8 = 0x3A4 (932) bytes, the shortest entry HoldsCharacter accepts.
            /// </summary>
            public const int End = Inventory + 4 + InventoryCapacity * RecordSize;
        }

        private readonly StreamIO io;

        internal SaveSlot(BndEntry entry, ItemDatabase database)
        {
            // entry.Data is wrapped, not copied, so every setter writes into the entry's bytes;
            // false means little-endian. A write past the array's end throws, since the array
            // cannot grow.
            io = new StreamIO(entry.Data, false);

            ItemEntry[] equipment = new ItemEntry[Equipment.Count];
            for (int i = 0; i < equipment.Length; i++)
            {
                // Record i starts at 0x50 + i * 8; the last one, i = 41, starts at 0x198.
                equipment[i] = ReadRecord(Offset.Equipment + i * Offset.RecordSize, database);
            }
            Equipment = new Equipment(equipment);

            io.GoTo(Offset.Inventory);
            // The stored count is clamped to 0..64: -1 reads no records and 100 reads 64.
            ItemEntry[] items = new ItemEntry[Math.Min(Math.Max(io.ReadInt32(), 0), Offset.InventoryCapacity)];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = ReadRecord(Offset.Inventory + 4 + i * Offset.RecordSize, database);
            }
            Inventory = new Inventory { Items = items };
        }

        /// <summary>
        /// An entry holds a character when it is long enough for the table and its name is not
        /// empty.
        /// </summary>
        internal static bool HoldsCharacter(BndEntry entry)
        {
            // Size is tested first, so the name bytes are only looked at in an entry long enough
            // for the table. Either byte being non-zero makes the first UTF-16 character non-zero.
            return entry.Size >= Offset.End && (entry.Data[Offset.PlayerName] != 0 || entry.Data[Offset.PlayerName + 1] != 0);
        }

        public string PlayerName
        {
            get
            {
                io.GoTo(Offset.PlayerName);
                // Reads all 32 bytes. A name that fills all 16 characters has no zero and is
                // returned whole.
                string name = Encoding.Unicode.GetString(io.ReadBytes(Offset.NameLength * 2));
                int end = name.IndexOf('\0');
                return end < 0 ? name : name.Substring(0, end);
            }
            set
            {
                // Longer names are cut to the field's length; shorter ones are padded with zeros.
                byte[] bytes = new byte[Offset.NameLength * 2];
                // A null name throws here, before anything is written.
                byte[] text = Encoding.Unicode.GetBytes(value);
                Buffer.BlockCopy(text, 0, bytes, 0, Math.Min(text.Length, bytes.Length));
                io.GoTo(Offset.PlayerName);
                io.WriteBytes(bytes);
            }
        }

        public Class StartClass
        {
            get { return (Class)GetByte(Offset.StartClass); }
            set { SetByte(Offset.StartClass, (byte)value); }
        }

        public Gender Sex
        {
            get { return (Gender)GetByte(Offset.Sex); }
            set { SetByte(Offset.Sex, (byte)value); }
        }

        public int SecondaryLevel
        {
            // Read as signed, so 0xFF gives -1. The setter keeps the low 8 bits, so 300 is stored
            // and read back as 44.
            get { return (sbyte)GetByte(Offset.SecondaryLevel); }
            set { SetByte(Offset.SecondaryLevel, (byte)value); }
        }

        public int MultiplayMax
        {
            get { io.GoTo(Offset.MultiplayMax); return io.ReadUInt16(); }
            // Only the low 16 bits are kept: 70000 is stored as 4464.
            set { io.GoTo(Offset.MultiplayMax); io.Write((ushort)value); }
        }

        public int BaseLevel
        {
            get { return GetInt32(Offset.BaseLevel); }
            set { SetInt32(Offset.BaseLevel, value); }
        }

        public int SoulsTotal
        {
            get { return GetInt32(Offset.SoulsTotal); }
            set { SetInt32(Offset.SoulsTotal, value); }
        }

        public int PlayTimeSeconds
        {
            get { return GetInt32(Offset.PlayTimeSeconds); }
            set { SetInt32(Offset.PlayTimeSeconds, value); }
        }

        public int Vigor
        {
            get { return GetInt16(Offset.Vigor); }
            set { SetInt16(Offset.Vigor, value); }
        }

        public int Endurance
        {
            get { return GetInt16(Offset.Endurance); }
            set { SetInt16(Offset.Endurance, value); }
        }

        public int Vitality
        {
            get { return GetInt16(Offset.Vitality); }
            set { SetInt16(Offset.Vitality, value); }
        }

        public int Attunement
        {
            get { return GetInt16(Offset.Attunement); }
            set { SetInt16(Offset.Attunement, value); }
        }

        public int Strength
        {
            get { return GetInt16(Offset.Strength); }
            set { SetInt16(Offset.Strength, value); }
        }

        public int Dexterity
        {
            get { return GetInt16(Offset.Dexterity); }
            set { SetInt16(Offset.Dexterity, value); }
        }

        public int Adaptability
        {
            get { return GetInt16(Offset.Adaptability); }
            set { SetInt16(Offset.Adaptability, value); }
        }

        public int Intelligence
        {
            get { return GetInt16(Offset.Intelligence); }
            set { SetInt16(Offset.Intelligence, value); }
        }

        public int Faith
        {
            get { return GetInt16(Offset.Faith); }
            set { SetInt16(Offset.Faith, value); }
        }

        public int Luck
        {
            get { return GetInt16(Offset.Luck); }
            set { SetInt16(Offset.Luck, value); }
        }

        /// <summary>
        /// Read once with the slot; each record writes its own ID and quantity back when set.
        /// </summary>
        public Equipment Equipment { get; private set; }

        public Inventory Inventory { get; private set; }

        private ItemEntry ReadRecord(int offset, ItemDatabase database)
        {
            io.GoTo(offset);
            uint id = io.ReadUInt32();
            int quantity = io.ReadInt32();
            // An ID the database does not know still gets an entry, so no record is left out.
            ItemEntry known = database.Find(id) ?? new ItemEntry();
            return known.ToRecord(io, offset, id, quantity);
        }

        /// <summary>
        /// Every accessor seeks first because all of them share io's one position, which each read
        /// or write moves.
        /// </summary>
        private byte GetByte(int offset)
        {
            io.GoTo(offset);
            return io.ReadByte();
        }

        private void SetByte(int offset, byte value)
        {
            io.GoTo(offset);
            io.Write(value);
        }

        private int GetInt16(int offset)
        {
            io.GoTo(offset);
            return io.ReadInt16();
        }

        private void SetInt16(int offset, int value)
        {
            io.GoTo(offset);
            // Only the low 16 bits are kept: 40000 reads back as -25536.
            io.Write((short)value);
        }

        private int GetInt32(int offset)
        {
            io.GoTo(offset);
            return io.ReadInt32();
        }

        private void SetInt32(int offset, int value)
        {
            io.GoTo(offset);
            io.Write(value);
        }
    }

    /// <summary>
    /// A character's inventory records, in the order the entry holds them.
    /// </summary>
    public class Inventory
    {
        public ItemEntry[] Items { get; internal set; }
    }
}
