/*
 * Parses one avatar award record from a GPD entry. The constructor seeks to the entry's Offset,
 * reads seven fixed fields into XInfo, then reads three zero-terminated 16-bit texts whose read
 * lengths come from a scan of each text. Update seeks to the same Offset and writes only the fixed
 * fields back in the same order, so both rely on one field layout.
 */
using System;
using App.Holders;
using NorveTor.IOPackage;
using NorveTor.GPDPackage;

namespace NorveTor.GPDPackage
{
    public class AvatarAward : Entry
    {
        #region Public Structs
        /// <summary>
        /// Field order follows the order the constructor reads the fields and Update writes them.
        /// </summary>
        public struct Variables
        {
            public int StructSize;
            public Guid ID;
            public uint ImageID;
            public uint Flags;
            public DateTime UnlockTime;
            public int SubCategory;
            public uint Unknown;
            public string Name;
            public string UnlockedDescription;
            public string LockedDescription;
        }
        #endregion

        #region Public Variables
        /// <summary>
        /// Backing storage for Info. Because Variables is a struct, Info returns a copy, so a
        /// change made through Info only takes effect when the whole struct is assigned back.
        /// </summary>
        public Variables XInfo;
        #endregion

        public AvatarAward(Entry entry) : base(entry)
        {
            gpd.IO.Seek(Offset);
            XInfo.StructSize = (int)gpd.IO.Int;
            XInfo.ID = new Guid(gpd.IO.ByteArray(16));
            XInfo.ImageID = gpd.IO.Int;
            XInfo.Flags = gpd.IO.Int;
            XInfo.UnlockTime = gpd.IO.Date;
            XInfo.SubCategory = (int)gpd.IO.Int;
            XInfo.Unknown = gpd.IO.Int;
            int textLength = 0x7DC;
            // The start is saved because the scan below moves past the text, and the stream must
            // come back here to read it.
            long textStart = gpd.IO.Position;
            // Each nonzero 16-bit unit before the terminator adds 4 to textLength; three units give 0x7DC
            // + 12.
            while(gpd.IO.ReadShort() != 0)
            {
                textLength += 4;
            }
            gpd.IO.Seek(textStart);
            // Every occurrence of string-table entry 18990 is removed from the text that was read.
            XInfo.Name = gpd.IO.String(StringType.Unicode, textLength).Replace(StringTable.ReadString(18990), "");
            // Same counting as for the name but from a different base; two nonzero units give
            // 0x7E0 + 8 = 0x7E8.
            textLength = 0x7E0;
            // Moves 4 bytes on from where the previous String call left the stream before scanning
            // the next text.
            gpd.IO.Seek(gpd.IO.Position + 4);
            textStart = gpd.IO.Position;
            while (gpd.IO.ReadShort() != 0)
            {
                textLength += 4;
            }
            gpd.IO.Seek(textStart);
            XInfo.UnlockedDescription = gpd.IO.String(StringType.Unicode, textLength).Replace(StringTable.ReadString(18990), "");
            textLength = 0x7E4;
            gpd.IO.Seek(gpd.IO.Position + 4);
            textStart = gpd.IO.Position;
            while (gpd.IO.ReadShort() != 0)
            {
                textLength += 4;
            }
            gpd.IO.Seek(textStart);
            XInfo.LockedDescription = gpd.IO.String(StringType.Unicode, textLength).Replace(StringTable.ReadString(18990), "");
        }

        public Variables Info
        {
            get { return XInfo; }
            set { XInfo = value; }
        }

        #region Public Function
        /// <summary>
        /// Writes only the fixed fields; the three texts are never written back. Returns false if
        /// any write or Flush throws.
        /// </summary>
        public bool Update()
        {
            try
            {
                // Values are written in the constructor's read order, so each one lands back on
                // the bytes it came from.
                gpd.IO.Seek(Offset);
                gpd.IO.Int = (uint)Info.StructSize;
                gpd.IO.ByteArray(16, Info.ID.ToByteArray());
                gpd.IO.Int = Info.ImageID;
                gpd.IO.Int = Info.Flags;
                gpd.IO.Date = Info.UnlockTime;
                gpd.IO.Int = (uint)Info.SubCategory;
                gpd.IO.Int = Info.Unknown;
                gpd.IO.Flush();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
