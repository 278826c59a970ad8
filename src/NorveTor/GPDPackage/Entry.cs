/*
 * Models entries inside a GPD. An Entry keeps an entry's namespace, ID, stored offset and length,
 * and turns the stored offset into an absolute stream position by adding the GPD's HeaderSize.
 * Achievement starts from a copied Entry and, in its constructor, reads fixed fields and three
 * strings ended by a zero 16-bit unit from the GPD stream. It exposes bits of Flags as properties.
 * Edits change only XVars until Update writes the fixed fields back at the same position and calls
 * the GPD's UpdateSync for the entry. Images are read, written and deleted through the GPD by the
 * entry's ID.
 */
namespace NorveTor.GPDPackage {
    using System;
    using System.Drawing;
    using NorveTor.IOPackage;
    using App.Holders;
    
    public class Entry {
        
        internal ulong entryId;
        
        internal uint length;
        
        internal ushort nameSpace;
        
        /// <summary>
        /// Relative to the data area that starts HeaderSize bytes into the stream; the Offset
        /// property adds that back.
        /// </summary>
        internal uint offset;
        
        internal GPD gpd;
        
        public Entry(ushort xNamespace, ulong xID, uint xOffset, uint xLength, GPD xgpd) {
            nameSpace = xNamespace;
            entryId = xID;
            offset = xOffset;
            length = xLength;
            gpd = xgpd;
        }
        
        /// <summary>
        /// Copies every field. The new Entry refers to the same GPD object, so reads and writes
        /// through either one share one stream.
        /// </summary>
        public Entry(Entry entry) {
            nameSpace = entry.nameSpace;
            entryId = entry.entryId;
            offset = entry.offset;
            length = entry.length;
            gpd = entry.gpd;
        }
        
        public ushort XNameSpace {
            get {
                return nameSpace;
            }
            set {
                nameSpace = value;
            }
        }
        
        public ulong ID {
            get {
                return entryId;
            }
            set {
                entryId = value;
            }
        }
        
        public uint Offset {
            get {
                ulong storedOffset = offset;
                int dataStart = gpd.HeaderSize;
                // The sum is done in long and then cast to uint. For example, a stored offset of
                // 0x40 with a HeaderSize of 0x100 gives 0x140.
                return ((uint)(((long)(storedOffset) 
                                + dataStart)));
            }
        }
        
        public uint Length {
            get {
                return length;
            }
        }
        
        /// <summary>
        /// Records length bytes at offset (relative to the data area) as free, merged with the
        /// free blocks next to them.
        /// </summary>
        public void FillSpace(ref System.Collections.Generic.List<FreeSpaceEntry> FreeSpace, long xOffset, long xLength, ref GPD xgpd) {
            // The offset and length are narrowed to uint before they are stored. The list is added
            // to before FreeSort runs on the GPD.
            FreeSpace.Add(new FreeSpaceEntry(((uint)(xOffset)), ((uint)(xLength)), xgpd));
            xgpd.FreeSort();
        }
        
        public byte[] Extract() {
            // Seeks to the absolute Offset, which is the stored offset plus HeaderSize, and reads
            // Length bytes; Length is cast to int for the read.
            gpd.IO.Seek(Offset);
            return gpd.IO.Read(((int)(Length)));
        }
    }
    
    public class Achievement : Entry {
        
        public Variables XVars;
        
        public Achievement(Entry Entry) : 
                base(Entry) {
            // The fields are read in this exact order from the entry's absolute Offset. Update
            // writes the first six back in the same order, so the two methods must stay in step.
            gpd.IO.Seek(Offset);
            XVars.Structsize = gpd.IO.ReadUInt();
            XVars.AchievementID = gpd.IO.ReadUInt();
            XVars.ImageID = gpd.IO.ReadUInt();
            XVars.Gamerscore = gpd.IO.ReadInt();
            XVars.Flags = gpd.IO.ReadUInt();
            // Type is not read as its own field; it comes from a masked part of Flags.
            XVars.Type = (AchievementTypes)((byte)((XVars.Flags & ResourceReader.ReadInt32(32112))));
            XVars.UnlockTime = DateTime.FromFileTime(gpd.IO.ReadLong());
            // Each string is measured first. From the saved position, every nonzero 16-bit unit
            // read adds a fixed step to sLength, and the loop stops at the zero unit. The stream
            // then goes back to Pos, so the string read starts at its first character.
            int sLength = ResourceReader.ReadInt32(32116);
            long Pos = gpd.IO.Position;
            while ((gpd.IO.ReadShort() != 0)) {
                sLength = (sLength + ResourceReader.ReadInt32(32120));
            }
            gpd.IO.Seek(Pos);
            XVars.Name = gpd.IO.Read(((StringType)((byte)(ResourceReader.ReadInt32(32124)))), sLength).Replace(StringTable.ReadString(18990), "");
            sLength = ResourceReader.ReadInt32(32128);
            // Skips a fixed amount from where the previous string read stopped, then measures the
            // next string the same way.
            gpd.IO.Seek((gpd.IO.Position + ResourceReader.ReadInt32(32132)));
            Pos = gpd.IO.Position;
            while ((gpd.IO.ReadShort() != 0)) {
                sLength = (sLength + ResourceReader.ReadInt32(32136));
            }
            gpd.IO.Seek(Pos);
            XVars.UnlockedDescription = gpd.IO.Read(((StringType)((byte)(ResourceReader.ReadInt32(32140)))), sLength).Replace(StringTable.ReadString(18990), "");
            sLength = ResourceReader.ReadInt32(32144);
            gpd.IO.Seek((gpd.IO.Position + ResourceReader.ReadInt32(32148)));
            Pos = gpd.IO.Position;
            while ((gpd.IO.ReadShort() != 0)) {
                sLength = (sLength + ResourceReader.ReadInt32(32152));
            }
            gpd.IO.Seek(Pos);
            XVars.LockedDescription = gpd.IO.Read(((StringType)((byte)(ResourceReader.ReadInt32(32156)))), sLength).Replace(StringTable.ReadString(18990), "");
        }
        
        public AchievementTypes Type {
            get {
                return ((AchievementTypes)((byte)((XVars.Flags & ResourceReader.ReadInt32(31992)))));
            }
            set {
                // Values above a fixed limit throw before Flags is touched.
                if ((Convert.ToUInt32(value) > ResourceReader.ReadInt32(31996))) {
                    throw new Exception(StringTable.ReadString(26524));
                }
                // Flags changes only when the type differs. XORing Flags with old ^ new turns bits
                // that hold the old type into the new one: old 2 and new 5 give 7, and 010 ^ 111
                // is 101. XVars.Type is then updated to match.
                if ((value != XVars.Type)) {
                    XVars.Flags = (XVars.Flags ^ ((uint)(ResourceReader.ReadInt32(32000))));
                    XVars.Flags = (XVars.Flags ^ Convert.ToUInt32(XVars.Type ^ value));
                    XVars.Type = value;
                }
            }
        }
        
        public bool ShowUnachieved {
            get {
                return ((XVars.Flags & ResourceReader.ReadInt32(32004)) 
                            == ResourceReader.ReadInt32(32008));
            }
            set {
                // Each flag setter toggles one bit with XOR, and only when the requested value
                // differs from the current one, so setting the same value twice leaves Flags
                // unchanged.
                if ((value != ShowUnachieved)) {
                    XVars.Flags = (XVars.Flags ^ ((uint)(ResourceReader.ReadInt32(32012))));
                }
            }
        }
        
        public bool UnlockedOnline {
            get {
                return ((XVars.Flags & ResourceReader.ReadInt32(32016)) 
                            == ResourceReader.ReadInt32(32020));
            }
            set {
                if ((value != UnlockedOnline)) {
                    XVars.Flags = (XVars.Flags ^ ((uint)(ResourceReader.ReadInt32(32024))));
                }
            }
        }
        
        public bool UnlockedOffline {
            get {
                return ((XVars.Flags & ResourceReader.ReadInt32(32028)) 
                            == ResourceReader.ReadInt32(32032));
            }
            set {
                if ((value != UnlockedOffline)) {
                    XVars.Flags = (XVars.Flags ^ ((uint)(ResourceReader.ReadInt32(32036))));
                }
            }
        }
        
        public string Title {
            get {
                return XVars.Name;
            }
        }
        
        public string UnlockDescription {
            get {
                return XVars.UnlockedDescription;
            }
        }
        
        public string LockedDescription {
            get {
                return XVars.LockedDescription;
            }
        }
        
        public int GamerScore {
            get {
                return XVars.Gamerscore;
            }
        }
        
        public uint ImageID {
            get {
                return XVars.ImageID;
            }
        }
        
        public DateTime UnlockTime {
            get {
                return XVars.UnlockTime;
            }
            set {
                // Changes only XVars; Update writes this value to the stream as a file time.
                XVars.UnlockTime = value;
            }
        }
        
        public bool Edited {
            get {
                return ((XVars.Flags & ResourceReader.ReadInt32(32040)) 
                            == ResourceReader.ReadInt32(32044));
            }
            set {
                if ((value != Edited)) {
                    XVars.Flags = (XVars.Flags ^ ((uint)(ResourceReader.ReadInt32(32048))));
                }
            }
        }
        
        /// <summary>
        /// Variables is a struct, so this returns a copy. Changing the copy leaves XVars as it was;
        /// use the setters and then Update.
        /// </summary>
        public Variables Info {
            get {
                return XVars;
            }
        }
        
        public Image GetImage() {
            // If neither unlock flag is set, the built-in default icon is returned instead of the
            // image held in the GPD.
            if (((UnlockedOffline == true) 
                        || (UnlockedOnline == true))) {
                return gpd.GetAchievementImage(ID);
            }
            return Properties.Resources.DefaultIcon;
        }
        
        public bool SetImage(Image xImage, bool AutomaticOverwrite) {
            return gpd.WriteAchievementImage(xImage, ID, AutomaticOverwrite);
        }
        
        public bool DeleteImage() {
            try {
                // Any exception from the GPD is turned into false.
                return gpd.DeleteAchievementImage(ID);
            }
            catch (Exception) {
                return false;
            }
        }
        
        public bool Update() {
            try {
                // Writes only the six fixed fields, in the order the constructor reads them; the
                // three strings are not rewritten. Any exception makes the method return false.
                gpd.IO.Seek(Offset);
                gpd.IO.Write(XVars.Structsize);
                gpd.IO.Write(XVars.AchievementID);
                gpd.IO.Write(XVars.ImageID);
                gpd.IO.Write(XVars.Gamerscore);
                gpd.IO.Write(XVars.Flags);
                gpd.IO.Write(XVars.UnlockTime.ToFileTime());
                // Flush comes before UpdateSync so the new bytes have reached the stream when the
                // entry is signed.
                gpd.IO.Flush();
                // ID is a ulong and is cast to uint for the sync call.
                return gpd.UpdateSync(((ushort)(ResourceReader.ReadInt32(32100))), ((uint)(ID)), ((SyncType)((byte)(ResourceReader.ReadInt32(32104)))));
            }
            catch (Exception) {
                return false;
            }
        }
        
        /// <summary>
        /// Holds one achievement's values in memory. Type is kept alongside Flags and must match
        /// the type bits inside Flags.
        /// </summary>
        public struct Variables {
            
            public uint AchievementID;
            
            public uint Flags;
            
            public int Gamerscore;
            
            public uint ImageID;
            
            public string LockedDescription;
            
            public string Name;
            
            public uint Structsize;
            
            public AchievementTypes Type;
            
            public DateTime UnlockTime;
            
            public string UnlockedDescription;
        }
    }
}
