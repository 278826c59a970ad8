using System;
using System.Collections.Generic;
using NorveTor.IOPackage;
using System.Drawing;
using DataActions;

namespace NorveTor.GPDPackage
{
    public class ImageEntry : Entry
    {
        public ImageEntry(Entry entry)
            : base(entry)
        {
        }

        /// <summary>
        /// Checks if the contained entry is valid
        /// </summary>
        /// <returns>A boolean to indicate status</returns>
        public bool Isvalid()
        {
            // Validity means the payload decompresses and decodes as an image; any exception
            // counts as invalid, and the decoded image is discarded.
            try
            {
                ExtractImage();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Extracts the image contained within the entry
        /// </summary>
        /// <returns>An image</returns>
        public Image ExtractImage()
        {
            long position = gpd.IO.StreamPosition();
            gpd.IO.Seek(base.Offset);
            byte[] tBitIMG = gpd.IO.ReadByte((int)base.Length);
            gpd.IO.Seek(position);
            // The position is restored before decoding, so a decode failure leaves the caller's
            // stream cursor where it was.
            return ByteArray.BytesToImage(ByteArray.Decompress(tBitIMG));
        }

    }

    /// <summary>
    /// Stores the contained settings
    /// </summary>
    public class SettingEntry : Entry
    {
        public struct Setting
        {
            public object Data;
            public DataTypes DataType;
            public byte[] Null;
            public int SettingID;
            public ushort Time;
            public ushort Unknown;
            public uint Unknown2;
        }
        public Setting vars = new Setting();

        /// <summary>
        /// settings entry
        /// </summary>
        /// <param name="entry"></param>
        public SettingEntry(Entry entry)
            : base(entry)
        {
            // Overwritten before use in both cases that read a length.
            uint tDataLength = (uint)Constants.ErrorCode;

            // Header layout: int32 id, two uint16 values, a one-byte type and one byte kept in
            // Null, then the type-specific value.
            gpd.IO.Seek(base.Offset);
            vars.SettingID = gpd.IO.ReadInt32();
            vars.Time = gpd.IO.ReadUInt16();
            vars.Unknown = gpd.IO.ReadUInt16();
            vars.DataType = (DataTypes)gpd.IO.ReadByte();
            vars.Null = gpd.IO.ReadByte(1);
            // Binary and String put a uint32 length and a uint32 kept as Unknown2 before the
            // payload; the other types have a fixed size. A type with no case leaves Data null.
            switch (vars.DataType)
            {
                case DataTypes.Binary:
                    tDataLength = gpd.IO.ReadUInt32();
                    vars.Unknown2 = gpd.IO.ReadUInt32();
                    vars.Data = gpd.IO.ReadByte((int)tDataLength);
                    break;
                case DataTypes.Context:
                    vars.Data = gpd.IO.ReadUInt32();
                    break;
                case DataTypes.DateTime:
                    // The value is stored in DateTime.ToBinary form.
                    vars.Data = DateTime.FromBinary(gpd.IO.ReadInt64());
                    break;
                case DataTypes.Double:
                    vars.Data = gpd.IO.ReadDouble();
                    break;
                case DataTypes.Float:
                    vars.Data = gpd.IO.ReadFloat();           
                    break;
                case DataTypes.Int32:
                    vars.Data = gpd.IO.ReadInt32();
                    break;
                case DataTypes.Int64:
                    vars.Data = gpd.IO.ReadInt64();
                    break;
                case DataTypes.String:
                    tDataLength = gpd.IO.ReadUInt32();
                    vars.Unknown2 = gpd.IO.ReadUInt32();
                    vars.Data = gpd.IO.ReadCharLastOffset(StringType.Unicode, (int)tDataLength).TrimNull();
                    break;
                case DataTypes.Null:
                    vars.Data = gpd.IO.ReadByte(1);
                    break;
            }
        }

        /// <summary>
        /// Writes vars back in place, in the layout and order the constructor reads, then records
        /// the change in the settings sync list unless xSync is None. Binary and String data
        /// that no longer fit the entry's space yield false before anything is written. Any
        /// exception yields false.
        /// </summary>
        public bool ChangeSetting(SyncType xSync)
        {
            try
            {
                // The payload follows 18 bytes of header and length fields, as the constructor reads them.
                int tNeeded = vars.DataType == DataTypes.Binary ? 18 + ((byte[])vars.Data).Length
                    : vars.DataType == DataTypes.String ? 18 + (Convert.ToString(vars.Data).Length + 1) * 2 : 0;
                if (tNeeded > Length)
                    return false;
                gpd.IO.Seek(base.Offset);
                gpd.IO.WriteInt32(vars.SettingID);
                gpd.IO.WriteUInt16(vars.Time);
                gpd.IO.WriteUInt16(vars.Unknown);
                gpd.IO.WriteByte((byte)vars.DataType);
                gpd.IO.Write(vars.Null);
                switch (vars.DataType)
                {
                    case DataTypes.Binary:
                        gpd.IO.WriteUInt32((uint)((byte[])vars.Data).Length);
                        gpd.IO.WriteUInt32(vars.Unknown2);
                        gpd.IO.Write((byte[])vars.Data);
                        break;
                    case DataTypes.Context:
                        gpd.IO.WriteUInt32(Convert.ToUInt32(vars.Data));
                        break;
                    case DataTypes.DateTime:
                        gpd.IO.WriteInt64(((DateTime)vars.Data).ToBinary());
                        break;
                    case DataTypes.Double:
                        gpd.IO.WriteDouble(Convert.ToDouble(vars.Data));
                        break;
                    case DataTypes.Float:
                        gpd.IO.WriteSingle(Convert.ToSingle(vars.Data));
                        break;
                    case DataTypes.Int32:
                        gpd.IO.WriteInt32(Convert.ToInt32(vars.Data));
                        break;
                    case DataTypes.Int64:
                        gpd.IO.WriteInt64(Convert.ToInt64(vars.Data));
                        break;
                    case DataTypes.String:
                        // The text is stored with its two-byte terminator, which the reader trims.
                        string text = Convert.ToString(vars.Data) + "\0";
                        gpd.IO.WriteUInt32((uint)(text.Length * 2));
                        gpd.IO.WriteUInt32(vars.Unknown2);
                        gpd.IO.WriteString(text, StringType.Unicode);
                        break;
                    case DataTypes.Null:
                        gpd.IO.Write((byte[])vars.Data);
                        break;
                }
                gpd.IO.Flush();
                if (xSync == SyncType.None)
                {
                    return true;
                }
                return gpd.UpdateSync((ushort)NameSpaces.Settings, (long)ID, xSync);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Setting is a struct, so the getter returns a copy; changing a field of it has no effect
        /// until the whole struct is assigned back through the setter.
        /// </summary>
        public Setting Settings
        {
            get
            {
                return vars;
            }
            set
            {
                vars = value;
            }
        }

        /// <summary>
        /// The SettingID of the Setting
        /// </summary>
        public int SettingID
        {
            get
            {
                return vars.SettingID;
            }
        }

        public ushort Time
        {
            get
            {
                return vars.Time;
            }
        }

        public ushort Unknown
        {
            get
            {
                return vars.Unknown;
            }
        }

        /// <summary>
        /// The Type of the SettingID
        /// </summary>
        public DataTypes SettingType
        {
            get
            {
                return vars.DataType;
            }
        }

        public uint Unknown2
        {
            get
            {
                return vars.Unknown2;
            }
        }

        /// <summary>
        /// the Data contained (Unusual flexible implementation)
        /// </summary>
        public object Data
        {
            get
            {
                return vars.Data;
            }
        }
    }

    /// <summary>
    /// Contains the Strings of the Entry
    /// </summary>
    public class Strings : Entry
    {
        internal string title;
        public Strings(Entry entry)
            : base(entry)
        {
            gpd.IO.Seek(base.Offset);
            // The whole entry is read as UTF-16 and trailing nulls are trimmed.
            title = gpd.IO.ReadCharLastOffset(StringType.Unicode, (int)entry.Length).TrimNull();

        }

        /// <summary>
        /// A custom identifier of the entry
        /// </summary>
        public string Title
        {
            get { return this.title; }
            // Null or empty values are ignored, so the title can never be cleared through this
            // property.
            set { if (!string.IsNullOrEmpty(value)) title = value; }
        }

        /// <summary>
        /// Writes changes made to the Body and returns a boolean indicating status
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            try
            {
                // The stream position is restored afterwards, and any exception is reported as
                // false rather than thrown.
                long tPosition = gpd.IO.StreamPosition();
                // A title that does not fit the entry with its two-byte terminator is refused
                // before anything is written.
                if ((title.Length + 1) * 2 > Length)
                    return false;
                gpd.IO.Seek(base.Offset);
                gpd.IO.WriteInt32((int)base.Length);
                gpd.IO.Seek(base.Offset);
                gpd.IO.WriteString(title, StringType.Unicode);                
                gpd.IO.DeleteData(base.Offset + Length - gpd.IO.StreamPosition() - sizeof(short));
                gpd.IO.WriteInt16(0);
                gpd.IO.Seek(tPosition);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Contains the Sync'd data
    /// </summary>
    public class SyncData : Entry
    {
        private ulong _NextSyncID;
        private ulong _LastSyncID;
        private long _LastSyncTime;

        public SyncData(ulong nextid, ulong LastID, long LastTime, Entry entry)
            : base(entry)
        {
            _NextSyncID = nextid;
            _LastSyncID = LastID;
            _LastSyncTime = LastTime;
        }

        /// <summary>
        /// Take exising data taht matches the pattern and store it
        /// </summary>
        /// <param name="entry"></param>
        public SyncData(Entry entry)
            : base(entry)
        {
            // Layout: next id, last id, then the sync time as a ToBinary value, 8 bytes each.
            gpd.IO.Seek(base.Offset);
            _NextSyncID = gpd.IO.ReadUInt64();
            _LastSyncID = gpd.IO.ReadUInt64();
            _LastSyncTime = gpd.IO.ReadInt64();
        }

        /// <summary>
        /// The next SyncID to be assigned to an Entry
        /// </summary>
        public ulong NextSyncID
        {
            get
            {
                return this._NextSyncID;
            }
            set
            {
                this._NextSyncID = value;
            }
        }

        /// <summary>
        /// The Last assigned SyncID of an Entry
        /// </summary>
        public ulong LastSyncID
        {
            get
            {
                return this._LastSyncID;
            }
            set
            {
                this._LastSyncID = value;
            }
        }

        /// <summary>
        /// The time the file was last Sync'd
        /// </summary>
        public DateTime LastSyncTime
        {
            get
            {
                // ToBinary keeps the DateTime Kind in the top two bits, so the Kind survives the
                // round trip; FromBinary converts a Local value through the current time zone.
                return DateTime.FromBinary(_LastSyncTime);
            }
            set
            {
                _LastSyncTime = value.ToBinary();
            }
        }

        /// <summary>
        /// Write back changes and return a boolean indicating status
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            try
            {
                long tPosition = gpd.IO.StreamPosition();
                // A fixed 24-byte record is rewritten in place, in the same order the constructor
                // reads it, so no resizing or free-space handling is needed.
                gpd.IO.Seek(base.Offset);
                gpd.IO.WriteUInt64(_NextSyncID);
                gpd.IO.WriteUInt64(_LastSyncID);
                gpd.IO.WriteInt64(_LastSyncTime);
                gpd.IO.Seek(tPosition);
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }
    }

    /// <summary>
    /// Contains the data for the list of SyncIDs (a pattern matchable element with all data seemingly known)
    /// </summary>
    public class SyncList : Entry
    {

        public List<Vars> XSyncList = new List<Vars>();

        public struct Vars
        {
            public long _EntryID;
            public long _SyncID;
        }

        public SyncList(List<Vars> Syncl, Entry entry)
            : base(entry)
        {
            // Stores the caller's list itself, so later changes to that list are what Update
            // writes.
            XSyncList = Syncl;
        }

        public SyncList(Entry entry)
            : base(entry)
        {
            gpd.IO.Seek(base.Offset);
            Vars record = new Vars();
            // Integer division: with 16-byte segments, a Length of 40 yields 2 entries and the
            // last 8 bytes are skipped; a Length of 0 yields none.
            for (int i = 0; i <= (int)(entry.Length / (uint)Constants.SyncListSegmentLength) - 1; i++)
            {
                record._EntryID = gpd.IO.ReadInt64();
                record._SyncID = gpd.IO.ReadInt64();
                // Vars is a struct, so Add stores a copy and reusing record leaves the earlier
                // items unchanged.
                XSyncList.Add(record);
            }
        }

        public List<Vars> xSyncList
        {
            get
            {
                return this.XSyncList;
            }
        }

        /// <summary>
        /// Write back and Update changes made to the SyncList
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            try
            {
                // New size in bytes; when it equals Length neither branch runs and the entries
                // are overwritten in place.
                int tUpdateDataLength = XSyncList.Count * (int)Constants.SyncListSegmentLength;
                long tOldLength = Length;
                if (Length > tUpdateDataLength)
                {
                    // Shrinking: the tail past the new data is recorded as free space, and length
                    // takes the new size before the tables are rewritten. An empty list frees the
                    // whole region.
                    this.FillSpace(ref gpd.xFreeSpaceEntries, offset + tUpdateDataLength, Length - tUpdateDataLength, ref gpd);
                    length = (uint)tUpdateDataLength;
                    gpd.UpdateXDBF();
                }
                else if (Length < tUpdateDataLength)
                {
                    // Growing: a new region is looked for first; if none is found, false is
                    // returned before anything is written or freed.
                    int tFreespace = gpd.AllocateData(tUpdateDataLength);
                    if (tFreespace != (int)Constants.FreeSpaceErrorCode)
                    {
                        // The old region is released only after the new one is found, then offset
                        // and length move to it before the tables are rewritten.
                        this.FillSpace(ref gpd.xFreeSpaceEntries, offset, Length, ref gpd);
                        offset = (uint)tFreespace;
                        length = (uint)tUpdateDataLength;
                        gpd.UpdateXDBF();
                    }
                    else
                        return false;
                }
                
                long tPosition = gpd.IO.StreamPosition();
                gpd.IO.Seek(base.Offset);

                foreach (Vars item in XSyncList)
                {
                    gpd.IO.WriteInt64(item._EntryID);
                    gpd.IO.WriteInt64(item._SyncID);
                }
                // Surplus bytes at the list's tail are blanked only when the list shrank.
                if (tUpdateDataLength < tOldLength)
                    gpd.IO.DeleteData(tOldLength - tUpdateDataLength);
                gpd.IO.Seek(tPosition);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
