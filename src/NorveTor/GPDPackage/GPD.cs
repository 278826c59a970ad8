using System;
using System.Collections.Generic;
using System.IO;
using NorveTor.IOPackage;
using System.Drawing;

namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Used to Edit XDBF's
    /// </summary>
    public class GPD
    {
        public List<Title> GPDStorage = new List<Title>();

        /// <summary>
        /// All the Images inside of the XDBF
        /// </summary>
        public List<ImageEntry> ImageList = new List<ImageEntry>();

        /// <summary>
        /// All the Sync Data inside of the XDBF
        /// </summary>
        public List<SyncData> SyncDataList = new List<SyncData>();

        /// <summary>
        /// The Sync list in the XDBF
        /// </summary>
        public List<SyncList> Synclist = new List<SyncList>();

        /// <summary>
        /// The Achievements inside of the XDBF
        /// </summary>
        public List<Achievement> xAchievements = new List<Achievement>();

        /// <summary>
        /// The Settings inside of the XDBF
        /// </summary>
        public List<SettingEntry> xSettings = new List<SettingEntry>();

        /// <summary>
        /// All Strings inside of the XDBF
        /// </summary>
        public List<Strings> xStrings = new List<Strings>();

        /// <summary>
        /// Used for the Avatar Award Image
        /// </summary>
        public List<AvatarAward> xavatarAwards = new List<AvatarAward>();

        /// <summary>
        /// Loads an XDBF File
        /// </summary>
        /// <param name="GPDFile">The Location of the XDBF File</param>
        /// <param name="_TitleId">The Title ID of the File</param>
        public GPD(string GPDFile, uint _TitleId)
        {
            // The file is opened for reading and writing, shared for both, and parsed at once.
            IO = new StreamIO(GPDFile, true, System.IO.FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            XStreamType = StreamType.LocalFile;
            // The title ID comes from the caller and is never read from the file.
            xTitleID = _TitleId;
            InitStream();
        }

        public GPD(List<byte> GpdData, uint _TitleID)
        {
            IO = new StreamIO(new IOListStream(GpdData, IOListStream.EndianType.Big), true);
            XStreamType = StreamType.Buffer;
            xTitleID = _TitleID;
            InitStream();
        }

        public GPD(StreamIO GpdStream, uint _TitleID)
        {
            // The caller's stream is switched to big-endian and used directly, so this object
            // shares its position.
            IO = GpdStream;
            IO.IsBigEndian = true;
            XStreamType = StreamType.Stream;
            xTitleID = _TitleID;
            InitStream();
        }

        public GPD(Stream gpdstream, uint _TitleID)
        {
            IO = new StreamIO(gpdstream, true);
            XStreamType = StreamType.Stream;
            xTitleID = _TitleID;
            InitStream();
        }

        /// <summary>
        /// The Header for GPD With Important File Info
        /// </summary>
        public Header Headers;
        public StreamIO IO;
        /// <summary>
        /// The Type of File The Stream is Using
        /// </summary>
        public StreamType XStreamType;
        public uint xTitleID;

        // Parses the header, the entry table and the free space table.
        void InitStream()
        {
            try
            {
                IO.Seek(0L, SeekOrigin.Begin);
                // The file must start with the GPD magic value. Anything else throws before any
                // list is filled.
                if (IO.ReadUInt32() != 1481263876U)
                {
                    throw new Exception("Error: File did not contain GPD magic.\n");
                }
                Header.MainHeader headerStruct;
                headerStruct.Magic = 1481263876U;
                headerStruct.version = IO.ReadUInt32();
                headerStruct.EntryTableLength = IO.ReadUInt32();
                headerStruct.EntryCount = IO.ReadUInt32();
                headerStruct.FreeSpaceTableLength = IO.ReadUInt32();
                headerStruct.FreespaceTableEntryCount = IO.ReadUInt32();
                // Entry offsets count from the end of the tables, which take a 24-byte header, 18
                // bytes per entry slot and 8 bytes per free-space slot. With 512 slots in each
                // table the data area starts at 24 + 9216 + 4096 = 13336.
                long dataStart = 24L + headerStruct.EntryTableLength * 18L + headerStruct.FreeSpaceTableLength * 8L;
                // Counts may not exceed their table sizes, and both tables must fit in the file.
                if (headerStruct.EntryCount > headerStruct.EntryTableLength ||
                    headerStruct.FreespaceTableEntryCount > headerStruct.FreeSpaceTableLength ||
                    dataStart > IO.Length)
                {
                    throw new Exception("Error: GPD tables do not fit in the file.\n");
                }
                Headers = new Header(headerStruct);
                // The count is widened to long, so an EntryCount of 0 gives a bound of -1 and the
                // loop is skipped instead of wrapping to uint.MaxValue.
                for (long i = 0L; i <= (long)headerStruct.EntryCount - 1L; i += 1L)
                {
                    IO.Seek(24L + 18L * i, SeekOrigin.Begin);
                    ushort NameSpace = IO.ReadUInt16();
                    ulong ID = IO.ReadUInt64();
                    uint Offset = IO.ReadUInt32();
                    uint Length = IO.ReadUInt32();
                    // Offset and Length are added as long, so two large uint values cannot wrap
                    // past the check. Each entry must end inside the data area: with dataStart
                    // 13336 and a 20000-byte file, Offset + Length may be at most 6664.
                    if ((long)Offset + (long)Length > IO.Length - dataStart)
                    {
                        throw new Exception("Error: GPD entry lies outside the file.\n");
                    }
                    AddEntry(new Entry(NameSpace, ID, Offset, Length, this));
                }
                // The free-space table begins right after all entry slots, used or not.
                IO.Seek(24U + headerStruct.EntryTableLength * 18U, SeekOrigin.Begin);
                xFreeSpaceEntries = new List<FreeSpaceEntry>();
                // The count includes the totals record that UpdateXDBF writes after the free
                // blocks, so one record fewer is read as a free block.
                for (int i = 0; i <= (int)headerStruct.FreespaceTableEntryCount - 2; i += 1)
                {
                    xFreeSpaceEntries.Add(new FreeSpaceEntry(IO.ReadUInt32(), IO.ReadUInt32(), this));
                }
                // The two totals are read from the eight bytes after the last free block.
                _FreespaceInfo.TotalLength = IO.ReadUInt32();
                _FreespaceInfo.NegativeTotalLength = IO.ReadInt32();
                IO.Seek(60, SeekOrigin.Begin);
            }
            catch (Exception pe)
            {
                throw pe;
            }
        }

        public GPD.FreeSpaceInfo _FreespaceInfo;
        public List<FreeSpaceEntry> xFreeSpaceEntries;


        public bool IsErase = false;
        /// <summary>
        /// Builds the entries in the order the entry table is written. Each group is sorted by ID,
        /// and only the first sync list and first sync data of each namespace are included. When eraseMode
        /// is true, achievements come before the achievement sync list and sync data; otherwise
        /// they come after them. UpdateXDBF and IncreaseMaxXDBFCount write only what is in this
        /// list, and AllocateData counts only these entries against the table size.
        /// </summary>
        List<Entry> Sort_Data(bool eraseMode)
        {
            List<Entry> list = new List<Entry>();
            if (eraseMode)
            {
                list.AddRange(SortById(Achievements));
            }
            foreach (SyncList syncList in Synclist)
            {
                if (syncList.XNameSpace == (ushort)NameSpaces.Achievement)
                {
                    list.Add(syncList);
                    break;
                }
            }
            foreach (SyncData syncData in SyncDataList)
            {
                if (syncData.XNameSpace == (ushort)NameSpaces.Achievement)
                {
                    list.Add(syncData);
                    break;
                }
            }
            if(!eraseMode)
            {
                list.AddRange(SortById(Achievements));
            }
            list.AddRange(SortById(Images));
            list.AddRange(SortById(Settings));
            foreach (SyncList syncList in Synclist)
            {
                if (syncList.XNameSpace == (ushort)NameSpaces.Settings)
                {
                    list.Add(syncList);
                    break;
                }
            }
            foreach (SyncData syncData in SyncDataList)
            {
                if (syncData.XNameSpace == (ushort)NameSpaces.Settings)
                {
                    list.Add(syncData);
                    break;
                }
            }
            list.AddRange(SortById(GPDStorage.ToArray()));
            foreach (SyncList syncList in Synclist)
            {
                if (syncList.XNameSpace == (ushort)NameSpaces.Title)
                {
                    list.Add(syncList);
                    break;
                }
            }
            foreach (SyncData syncData in SyncDataList)
            {
                if (syncData.XNameSpace == (ushort)NameSpaces.Title)
                {
                    list.Add(syncData);
                    break;
                }
            }
            list.AddRange(SortById(Strings));
            list.AddRange(SortById(AvatarAwards));
            return list;
        }

        void AddEntry(Entry entry)
        {
            try
            {
                // Zero-length entries are never added to a list, so the next table rewrite drops
                // them. Namespaces not handled below are dropped the same way.
                if (entry.Length == 0U) return;
                switch ((NameSpaces)entry.XNameSpace)
                {
                    // Achievements
                    case NameSpaces.Achievement:
                        // Within each namespace, two fixed IDs mark the sync data and the sync
                        // list. Every other ID is a regular record of that namespace.
                        if (entry.ID == 10001UL)
                        {
                            SyncDataList.Add(new SyncData(entry));
                            if (Achievements.Length == 0) IsErase = false;
                        }
                        else if (entry.ID == 10002UL)
                            Synclist.Add(new SyncList(entry));
                        else xAchievements.Add(new Achievement(entry));
                        break;
                    // Images
                    case NameSpaces.Image:
                        ImageList.Add(new ImageEntry(entry));
                        break;
                    // Settings
                    case NameSpaces.Settings:
                        if (entry.ID == 20001UL)
                            SyncDataList.Add(new SyncData(entry));
                        else if (entry.ID == 20002UL)
                            Synclist.Add(new SyncList(entry));
                        else xSettings.Add(new SettingEntry(entry));
                        break;
                    // GPD Storage
                    case NameSpaces.Title:
                        if (entry.ID == 30001UL)
                            SyncDataList.Add(new SyncData(entry));
                        else if (entry.ID == 30002UL)
                            Synclist.Add(new SyncList(entry));
                        else GPDStorage.Add(new Title(entry));
                        break;
                    // Strings
                    case NameSpaces.String:
                        xStrings.Add(new Strings(entry));
                        break;
                    // Avatar Awards
                    case NameSpaces.AvatarAward:
                        xavatarAwards.Add(new AvatarAward(entry));
                        break;
                }
            }
            catch (Exception pe)
            {
                throw pe;
            }
        }

        int EntryIdCompare(Entry x, Entry y)
        {
            return x.ID.CompareTo(y.ID);
        }

        int FreeSpaceCompare(FreeSpaceEntry x, FreeSpaceEntry y)
        {
            return x.Offset.CompareTo(y.Offset);
        }

        int AchievementSort(Achievement x, Achievement y)
        {
            return x.XVars.UnlockTime.CompareTo(y.XVars.UnlockTime);
        }

        /// <summary>
        /// Sorts any entry array by ID, not only achievements. It returns a new array, so the
        /// caller's list keeps its order.
        /// </summary>
        Entry[] SortById(Entry[] entries)
        {
            List<Entry> sorted = new List<Entry>();
            sorted.AddRange(entries);
            sorted.Sort(new Comparison<Entry>(EntryIdCompare));
            return sorted.ToArray();
        }

        int AchievementIdSort(Achievement x, Achievement y)
        {
            return x.ID.CompareTo(y.ID);
        }

        int NameSpaceCompare(Entry x, Entry y)
        {
            // Convert.ToByte throws for a namespace above 255.
            return Convert.ToByte(x.XNameSpace).CompareTo(Convert.ToByte(y.XNameSpace));
        }

        // Gets the data type id of value and returns the length.
        int GetDataLength(object value, ref DataTypes type)
        {
            // Chooses the setting type from the runtime type name. A type not listed maps to Null
            // with length 0, which AddSetting rejects. A null value throws at GetType.
            string typeName = value.GetType().Name;
            if (typeName != null)
            {
                switch (typeName)
                {
                    case "Int32":
                        type = DataTypes.Int32;
                        return 4;
                    case "Double":
                        type = DataTypes.Double;
                        return 8;
                    case "Int64":
                        type = DataTypes.Int64;
                        return 8;
                    case "Single":
                        type = DataTypes.Float;
                        return 4;
                    case "Boolean":
                        type = DataTypes.Context;
                        return 1;
                    case "DateTime":
                        type = DataTypes.DateTime;
                        return 8;
                    case "Byte[]":
                        type = DataTypes.Binary;
                        // Binary length is a 4-byte size field plus the payload, so 10 bytes give
                        // 14.
                        return 4 + ((byte[])value).Length;
                    case "String":
                        type = DataTypes.String;
                        // Strings count as UTF-16 with a two-byte terminator: "abc" gives (3 + 1)
                        // * 2 = 8.
                        return (Convert.ToString(value).Length + 1) * 2;
                }
            }
            type = DataTypes.Null;
            return 0;
        }

        /// <summary>
        /// Updates the Gamers Score Data (GSData)
        /// </summary>
        public bool UpdateGS()
        {
            // The unlocked total is updated only after the possible total returned true.
            if (UpdateTotalGS(TotalGS()))
            {
                return (UpdateTotalUnlockedGS(TotalUnlockedGS()));
            }
            return false;
        }

        private bool UpdateTotalUnlockedGS(uint total)
        {
            // An existing setting is changed in place and marked for partial sync. A missing one
            // is added without sync.
            SettingEntry setting = GetSetting(IDs.SyncGSData, DataTypes.Int32);
            if (setting == null)
            {
                return AddSetting(IDs.SyncGSData, (int)total, false, SyncType.None);
            }
            else
            {
                setting.vars.Data = (int)total;
                setting.ChangeSetting(SyncType.Locale);
            }
            return true;
        }

        private bool UpdateTotalGS(uint total)
        {
            SettingEntry setting = GetSetting(IDs.GSD, DataTypes.Int32);
            if (setting == null)
            {
                return AddSetting(IDs.GSD, (int)total, false, SyncType.None);
            }
            else
            {
                setting.vars.Data = (int)total;
                setting.ChangeSetting(SyncType.Locale);
            }
            return true;
        }

        /// <summary>
        /// Adds A Setting to the XDBF
        /// </summary>
        /// <param name="ID">Type of Setting to add</param>
        /// <param name="Data">The Value of the Setting</param>
        /// <param name="AutomaticOverwrite">Tells if it should overwrite the setting if one already exists</param>
        /// <param name="xSync">The Type of Syncing to apply</param>
        public bool AddSetting(IDs ID, object Data, bool AutomaticOverwrite, SyncType xSync)
        {
            try
            {
                int existingIndex = ContainsSetting(ID);
                if (existingIndex != -1 && !AutomaticOverwrite)
                {
                    return false;
                }
                DataTypes dataTypes = DataTypes.Null;
                int dataLength = GetDataLength(Data, ref dataTypes);
                if (dataTypes == DataTypes.Null)
                {
                    return false;
                }
                // When overwriting, the old setting's space is freed first, so the new value may
                // be allocated into it.
                if (existingIndex != -1)
                {
                    xFreeSpaceEntries.Add(new FreeSpaceEntry(xSettings[existingIndex]));
                    FreeSort();
                    xSettings.RemoveAt(existingIndex);
                }
                // The record is the 10-byte header, 8 bytes (a value, or a length and 4 zero bytes),
                // then any text or payload.
                int recordLength = 18 + (dataTypes == DataTypes.String ? dataLength : dataTypes == DataTypes.Binary ? dataLength - 4 : 0);
                int dataOffset = AllocateData(recordLength);
                if (dataOffset == (int)Constants.FreeSpaceErrorCode)
                {
                    return false;
                }
                // Seek and write the data to size
                IO.Seek(dataOffset + HeaderSize, SeekOrigin.Begin);
                IO.WriteUInt32((uint)ID);
                IO.Write(new byte[4]);
                IO.WriteByte(Convert.ToByte(dataTypes));
                // One pad byte, as SettingEntry reads it, so the value starts 10 bytes in.
                IO.Write(new byte[1]);
                switch (dataTypes)
                {
                    // Float, Int and Context values are followed by four zero bytes, so every
                    // numeric value takes eight bytes.
                    case DataTypes.Float:
                        IO.WriteSingle((float)Data);
                        IO.WriteUInt32(0);
                        break;
                    case DataTypes.Double:
                        IO.WriteDouble((double)Data);
                        break;
                    case DataTypes.Int32:
                        IO.WriteInt32((int)Data);
                        IO.WriteInt32(0);
                        break;
                    case DataTypes.Context:
                        IO.WriteUInt32(Convert.ToUInt32(Data));
                        IO.WriteInt32(0);
                        break;
                    case DataTypes.Int64:
                        IO.WriteInt64((long)Data);
                        break;
                    case DataTypes.DateTime:
                        // DateTime is stored in ToBinary form, as SettingEntry reads it.
                        IO.WriteInt64(((DateTime)Data).ToBinary());
                        break;
                    case DataTypes.Binary:
                        {
                            byte[] array = (byte[])Data;
                            IO.WriteInt32(array.Length);
                            IO.Write(new byte[4]);
                            IO.Write(array);
                            break;
                        }
                    case DataTypes.String:
                        {
                            string text = Convert.ToString(Data);
                            IO.WriteInt32(dataLength);
                            IO.Write(new byte[4]);
                            IO.WriteString(text + "\0", StringType.Unicode);
                            break;
                        }
                    default:
                        return false;
                }
                // The data is flushed before the record is registered and the tables are
                // rewritten.
                IO.Flush();
                xSettings.Add(new SettingEntry(new Entry((ushort)NameSpaces.Settings, (ulong)ID, (uint)dataOffset, (uint)recordLength, this)));
                if (xSync != SyncType.None)
                {
                    UpdateSync((ushort)NameSpaces.Settings, (int)ID, xSync);
                }
                // The tables are rewritten in the current IsErase order.
                if (UpdateXDBF(IsErase))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Adds an Image to the XDBF
        /// </summary>
        /// <param name="ximage">The Image to add</param>
        /// <param name="ID">The ImageID to use</param>
        /// <param name="AutomaticOverWrite">Tells if it should overwrite the image if one already exists</param>
        public bool AddImage(System.Drawing.Image ximage, uint ID, bool AutomaticOverWrite)
        {
            int existingIndex = -1;
            try
            {
                int index = 0;
                while (index <= ImageList.Count - 1)
                {
                    if (ID == ImageList[index].ID)
                    {
                        if (!AutomaticOverWrite)
                        {
                            return false;
                        }
                        existingIndex = index;
                        break;
                    }
                    else
                    {
                        index += 1;
                    }
                }
                // Makes a stream from the image
                MemoryStream memoryStream = new MemoryStream();
                // Images are always stored as PNG, whatever their source format.
                ximage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                byte[] buffer = memoryStream.ToArray();
                memoryStream.Close();
                // Encoded images over 16384 bytes are rejected before any space is allocated.
                if (buffer.Length > 16384)
                {
                    return false;
                }
                int dataOffset = AllocateData(buffer.Length);
                if (dataOffset == (int)Constants.FreeSpaceErrorCode)
                {
                    return false;
                }
                // The old image's space is freed only after the new allocation has succeeded. The
                // new image therefore never reuses it, and a failed allocation leaves the old
                // image in place.
                if (existingIndex != -1)
                {
                    xFreeSpaceEntries.Add(new FreeSpaceEntry(ImageList[existingIndex]));
                    FreeSort();
                    ImageList.RemoveAt(existingIndex);
                }
                // Writes data
                IO.Seek(dataOffset + HeaderSize, SeekOrigin.Begin);
                IO.Write(buffer);
                IO.Flush();
                ImageEntry imageEntry = new ImageEntry(new Entry((ushort)NameSpaces.Image, ID, (uint)dataOffset, (uint)buffer.Length, this));
                if (imageEntry == null)
                {
                    return false;
                }
                ImageList.Add(imageEntry);
                // The table is written here, as UpdateGS rewrites it only when it adds a setting or
                // resizes a sync list.
                return UpdateXDBF(IsErase) && UpdateGS();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the location of setting in GPD Header
        /// </summary>
        /// <param name="ID">ID of Setting to Find</param>
        public int ContainsSetting(IDs ID)
        {
            for (int i = 0; i <= xSettings.Count - 1; i += 1)
            {
                if (xSettings[i].ID == (ulong)ID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Removes a Setting from the XDBF and frees its space
        /// </summary>
        /// <param name="ID">ID of Setting to Remove</param>
        public bool RemoveSetting(IDs ID)
        {
            int index = ContainsSetting(ID);
            if (index == -1)
            {
                return false;
            }
            xFreeSpaceEntries.Add(new FreeSpaceEntry(xSettings[index]));
            FreeSort();
            xSettings.RemoveAt(index);
            return UpdateXDBF(IsErase);
        }

        /// <summary>
        /// Returns a Setting by giving an ID
        /// </summary>
        /// <param name="xIDType">The ID Type of Setting to Find</param>
        public SettingEntry GetSetting(IDs xIDType)
        {
            foreach (SettingEntry setting in xSettings)
            {
                if (setting.ID == (ulong)xIDType)
                {
                    return setting;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns Setting by giving an ID
        /// </summary>
        /// <param name="xIDType">ID Type of Setting To Find</param>
        /// <param name="Type">The DataType of Setting To Find</param>
        public SettingEntry GetSetting(IDs xIDType, DataTypes Type)
        {
            // An undefined DataTypes value always returns null.
            if (Enum.IsDefined(typeof(DataTypes), Type))
            {
                foreach (SettingEntry setting in xSettings)
                {
                    if (setting.entryId == (ulong)xIDType && setting.SettingType == Type)
                    {
                        return setting;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts Data from a Entry
        /// </summary>
        public Byte[] ExtractEntryData(Entry Entry)
        {
            return (Entry.Extract());
        }

        /// <summary>
        /// Gets an Image by giving an ImageID
        /// </summary>
        /// <param name="ImageID">The ImageID to Locate</param>
        public System.Drawing.Image GetImage(ulong ImageID)
        {
            foreach (ImageEntry image in ImageList)
            {
                if (ImageID == image.ID)
                {
                    return image.ExtractImage();
                }
            }
            // Never returns null; a missing ID yields the default icon.
            return Properties.Resources.DefaultIcon;
        }

        /// <summary>
        /// Gets an Image's Index in the File By Giving it's ImageID
        /// </summary>
        /// <param name="ImageID">the ImageID to Find</param>
        public int GetImageIndex(uint ImageID)
        {
            for (int i = 0; i <= ImageList.Count - 1; i += 1)
            {
                if (ImageList[i].ID == ImageID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the Title Image from Image
        /// </summary>
        public System.Drawing.Image GetTitleImage()
        {
            // The title image uses image ID 32768, the one image EraseGPD keeps.
            return GetImage(32768UL);
        }

        // The achievement with this ID, or null.
        Achievement GetAchievement(ulong ID)
        {
            foreach (Achievement achievement in xAchievements)
            {
                if (achievement.ID == ID)
                {
                    return achievement;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the image of an achievement, or the default icon
        /// </summary>
        /// <param name="ID">ID of the Achievement</param>
        public System.Drawing.Image GetAchievementImage(ulong ID)
        {
            Achievement ach = GetAchievement(ID);
            return ach == null ? Properties.Resources.DefaultIcon : GetImage(ach.ImageID);
        }

        /// <summary>
        /// Adds or replaces the image of an achievement under its ImageID
        /// </summary>
        public bool WriteAchievementImage(System.Drawing.Image ximage, ulong ID, bool AutomaticOverWrite)
        {
            Achievement ach = GetAchievement(ID);
            return ach != null && AddImage(ximage, ach.ImageID, AutomaticOverWrite);
        }

        /// <summary>
        /// Removes the image of an achievement and frees its space
        /// </summary>
        public bool DeleteAchievementImage(ulong ID)
        {
            Achievement ach = GetAchievement(ID);
            int index = ach == null ? -1 : GetImageIndex(ach.ImageID);
            if (index == -1)
            {
                return false;
            }
            xFreeSpaceEntries.Add(new FreeSpaceEntry(ImageList[index]));
            FreeSort();
            ImageList.RemoveAt(index);
            return UpdateXDBF(IsErase);
        }

        /// <summary>
        /// Gets a string by an ID
        /// </summary>
        /// <param name="xID">ID of the String to Find</param>
        public string GetStringByID(IDs xID)
        {
            foreach (Strings stringEntry in xStrings)
            {
                if (stringEntry.ID == (ulong)xID)
                {
                    return stringEntry.Title;
                }
            }
            return null;
        }

        /// <summary>
        /// Allocates new space in the XDBF for Data
        /// </summary>
        /// <param name="Size">The Size of the Data</param>
        public int AllocateData(int Size)
        {
            // The default is the end of the current data, relative to the data area. A 20000-byte
            // file with a 13336-byte HeaderSize appends at 6664.
            int result = (int)(((IO.Length - HeaderSize)));
            // First fit: the first free block large enough is used from its start. A block whose
            // length reaches zero after Allocate is removed from the list.
            for (int i = 0; i <= xFreeSpaceEntries.Count - 1; i += 1)
            {
                if (xFreeSpaceEntries[i].Length >= Size)
                {
                    result = (int)xFreeSpaceEntries[i].startOffset;
                    xFreeSpaceEntries[i].Allocate(Size);
                    if (xFreeSpaceEntries[i].Length == 0L)
                    {
                        xFreeSpaceEntries.RemoveAt(i);
                    }
                    return result;
                }
            }
            // Appending also needs a free entry slot, so FreeSpaceErrorCode comes back only when no free block
            // fits and the entry table is full.
            if (GetEntries().Count < Headers.EntryTableLength)
            {
                return result;
            }
            return (int)Constants.FreeSpaceErrorCode;
        }

        /// <summary>
        /// Gets All Entries in the file.
        /// </summary>
        /// <returns>A List of all Entries in XDBF</returns>
        public List<Entry> GetEntries()
        {
            return (Sort_Data(IsErase));
        }

        /// <summary>
        /// Sorts the Free Entries for Use in the XDBF
        /// </summary>
        public bool FreeSort()
        {
            // Sorts by offset and merges each block that touches or overlaps the one before it, so
            // [100, 50] and [150, 30] become [100, 80]. The list shrinks while it is walked, so
            // the index steps back after each merge.
            xFreeSpaceEntries.Sort(new Comparison<FreeSpaceEntry>(FreeSpaceCompare));
            int i = 0;
            while (i <= xFreeSpaceEntries.Count - 1)
            {
                if (i > FreeSpaceEntries.Length - 1)
                {
                    break;
                }
                if (i != 0)
                {
                    if ((xFreeSpaceEntries[i - 1]).Offset + xFreeSpaceEntries[i - 1].Length >= xFreeSpaceEntries[i].Offset)
                    {
                        xFreeSpaceEntries[i - 1].availableLength = xFreeSpaceEntries[i].Offset + xFreeSpaceEntries[i].Length - xFreeSpaceEntries[i - 1].Offset;
                        xFreeSpaceEntries.RemoveAt(i);
                        i -= 1;
                    }
                }
                i += 1;
            }
            return true;
        }

        /// <summary>
        /// Update's SyncLists and Sync Datas
        /// </summary>
        /// <param name="NS">Entry's NameSpace to Update</param>
        /// <param name="ID">Entry's ID to Update</param>
        /// <param name="xType">Type of Syncing being Completed</param>
        public bool UpdateSync(ushort NS, long ID, SyncType xType)
        {
            // NoSync returns false before anything is looked up or allocated.
            if (xType == SyncType.None)
            {
                return false;
            }
            int listIndex = -1;
            int dataIndex = -1;
            // Find
            for (int i = 0; i <= Synclist.Count - 1; i += 1)
            {
                if (Synclist[i].nameSpace == NS)
                {
                    listIndex = i;
                    break;
                }
            }
            for (int i = 0; i <= SyncDataList.Count - 1; i += 1)
            {
                if (SyncDataList[i].nameSpace == NS)
                {
                    dataIndex = i;
                    break;
                }
            }
            if (listIndex == -1 || dataIndex == -1)
            {
                // Each namespace has its own pair of IDs for its sync data and sync list.
                ulong syncIDs = NS == (ushort)NameSpaces.Settings ? 20000UL : NS == (ushort)NameSpaces.Title ? 30000UL : 10000UL;
                SyncList syncList = null;
                SyncData syncData = null;
                if (listIndex == -1)
                {
                    int listLength;
                    if (NS != (ushort)NameSpaces.Achievement)
                    {
                        listLength = 24;
                    }
                    else
                    {
                        // A new achievement sync list takes 12 bytes per achievement, so 40
                        // achievements need 480 bytes. Any other namespace gets 24 bytes.
                        listLength = 12 * xAchievements.Count;
                    }
                    int listOffset = this.AllocateData(listLength);
                    if (listOffset == (int)Constants.FreeSpaceErrorCode)
                    {
                        return false;
                    }
                    // The list's place is written now, so the sync data is not given it too.
                    IO.Seek(listOffset + HeaderSize, SeekOrigin.Begin);
                    IO.Write(new byte[listLength]);
                    syncList = new SyncList(new List<SyncList.Vars>(), new Entry(NS, syncIDs + 2UL, (uint)listOffset, (uint)listLength, this));
                    if (NS == (ushort)NameSpaces.Achievement)
                    {
                        // A new achievement sync list gets one record per achievement, numbered
                        // from 1 in list order. With 40 achievements the sync IDs run from 1 to
                        // 40, and LastSyncID becomes 41 below.
                        for (int i = 0; i <= xAchievements.Count - 1; i += 1)
                        {
                            SyncList.Vars value = default(SyncList.Vars);
                            value._EntryID = (int)(xAchievements[i].ID);
                            value._SyncID = i + 1;
                            syncList.XSyncList.Add(value);
                        }
                    }
                }
                // The new list is registered before the sync data is allocated, so that allocation
                // counts the list's table slot.
                if (syncList != null)
                {
                    Synclist.Add(syncList);
                    // Sorting by namespace can move the new element, so its index is looked up
                    // again after the sort.
                    Synclist.Sort(new Comparison<SyncList>(NameSpaceCompare));
                    listIndex = Synclist.IndexOf(syncList);
                }
                if (dataIndex == -1)
                {
                    int dataOffset = AllocateData(24);
                    if (dataOffset == (int)Constants.FreeSpaceErrorCode)
                    {
                        return false;
                    }
                    syncData = new SyncData(0UL, 0UL, 0L, new Entry(NS, syncIDs + 1UL, (uint)dataOffset, 24U, this));
                    if (NS == (ushort)NameSpaces.Achievement)
                    {
                        syncData.NextSyncID = 1UL;
                        syncData.LastSyncID = (ulong)(xAchievements.Count + 1);
                    }
                }
                if (syncData != null)
                {
                    SyncDataList.Add(syncData);
                    SyncDataList.Sort(new Comparison<SyncData>(NameSpaceCompare));
                    dataIndex = SyncDataList.IndexOf(syncData);
                }
            }
            ulong lastSyncID = SyncDataList[dataIndex].LastSyncID;
            SyncList.Vars record;
            for (int i = 0; i <= Synclist[listIndex].XSyncList.Count - 1; i += 1)
            {
                if (Synclist[listIndex].XSyncList[i]._EntryID == ID)
                {
                    Synclist[listIndex].XSyncList.RemoveAt(i);
                }
            }
            // A full sync gives the entry the next sync ID after LastSyncID; a partial sync
            // records it with sync ID 0. The new LastSyncID is stored only when the sync list's
            // Changed() returns true.
            if (xType == SyncType.Server)
            {
                lastSyncID += 1UL;
                record._EntryID = (int)ID;
                record._SyncID = (int)lastSyncID;
                Synclist[listIndex].XSyncList.Add(record);
            }
            else
            {
                record._EntryID = (int)ID;
                record._SyncID = 0;
                Synclist[listIndex].XSyncList.Add(record);
            }
            if (Synclist[listIndex].Update())
            {
                SyncDataList[dataIndex].LastSyncID = lastSyncID;
                return SyncDataList[dataIndex].Update();
            }
            return false;
        }

        /// <summary>
        /// Updates XDBF data with a New Index when a change is made
        /// </summary>
        /// <param name="EraseMode">The Type of XDBF this is</param>
        /// <returns>true if worked, false if didn't</returns>
        public bool UpdateXDBF(bool EraseMode)
        {
            try
            {
                List<Entry> entries = Sort_Data(EraseMode);

                // Updates the Entry Table
                IO.Seek(0L, SeekOrigin.Begin);
                IO.WriteUInt32(1481263876U);
                IO.WriteUInt32(Headers.Version);
                IO.WriteUInt32(Headers.EntryTableLength);
                Headers._Info.EntryCount = (uint)entries.Count;
                IO.WriteUInt32((uint)entries.Count);
                IO.WriteUInt32(Headers.FreeSpaceTableLength);
                // The free-space count includes one extra record for the totals written after the
                // free blocks.
                Headers._Info.FreespaceTableEntryCount = (uint)(xFreeSpaceEntries.Count + 1);
                IO.WriteUInt32(Headers._Info.FreespaceTableEntryCount);
                foreach (Entry entry in entries)
                {
                    IO.WriteUInt16(entry.nameSpace);
                    IO.WriteUInt64(entry.entryId);
                    IO.WriteUInt32(entry.offset);
                    IO.WriteUInt32(entry.length);
                }
                // Unused entry slots are zero-filled up to EntryTableLength. More entries than
                // slots gives a negative array size, which throws and makes this method return
                // false.
                IO.Write(new byte[18 * ((int)Headers.EntryTableLength - entries.Count)]);

                // Updates the Freespace Table
                foreach (FreeSpaceEntry freeSpace in xFreeSpaceEntries)
                {
                    if ((freeSpace.Length != 0))
                    {
                        IO.WriteUInt32(freeSpace.startOffset);
                        IO.WriteUInt32(freeSpace.availableLength);
                    }
                }
                // The trailer holds the data-area length and its negation. A 20000-byte file with
                // HeaderSize 13336 stores 6664 and -6664.
                uint dataLength = (uint)(IO.Length - HeaderSize);
                _FreespaceInfo.TotalLength = dataLength;
                _FreespaceInfo.NegativeTotalLength = (int)(0 - (long)dataLength);
                IO.WriteUInt32(dataLength);
                IO.WriteInt32((int)(0 - (long)dataLength));
                // The remaining free-space slots are zero-filled, so every slot of the table is
                // overwritten.
                IO.Write(new byte[8 * ((int)Headers.FreeSpaceTableLength - (xFreeSpaceEntries.Count + 1))]);
                IO.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }

        // A Quick Update Call
        public bool UpdateXDBF() { return (UpdateXDBF(IsErase)); }

        /// <summary>
        /// Increases Max Number of entries in a XDBF
        /// </summary>
        /// <param name="Count">The amount of Entries to Add</param>
        public bool IncreaseMaxXDBFCount(ushort Count)
        {
            IOListStream rebuilt = new IOListStream(IOListStream.EndianType.Big);
            try
            {
                // The data area is copied to where it will sit once the entry table has grown by
                // Count slots, which is the old HeaderSize plus 18 * Count. This must happen
                // before EntryTableLength is raised below, because HeaderSize reads that length.
                // Entry offsets are relative to the data area, so they need no change. Growing by
                // 10 slots moves the data 180 bytes.
                rebuilt.WriteBytes(new byte[HeaderSize + 18 * Count]);
                IO.Seek(HeaderSize, SeekOrigin.Begin);
                int dataLength = (int)((IO.Length - HeaderSize));
                rebuilt.WriteBytes(IO.ReadBytes(dataLength), IOListStream.EndianType.Little);
                rebuilt.Seek(0L, SeekOrigin.Begin);
                rebuilt.WriteUInt32(1481263876U);
                rebuilt.WriteUInt32(Headers.Version);
                Headers._Info.EntryTableLength = EntryTableLength + Count;
                rebuilt.WriteUInt32(EntryTableLength);
                rebuilt.WriteUInt32(EntryCount);
                rebuilt.WriteUInt32(FreespaceTableLength);
                rebuilt.WriteUInt32(FreeSpaceEntryCount);
                List<Entry> list = GetEntries();
                foreach (Entry entry in list)
                {
                    rebuilt.WriteUInt16(entry.XNameSpace);
                    rebuilt.WriteUInt64(entry.ID);
                    rebuilt.WriteUInt32(entry.offset);
                    rebuilt.WriteUInt32(entry.Length);
                }
                rebuilt.WriteBytes(new byte[18 * ((int)EntryTableLength - list.Count)]);
                foreach (FreeSpaceEntry freeSpace in xFreeSpaceEntries)
                {
                    if (freeSpace.Length != 0)
                    {
                        rebuilt.WriteUInt32(freeSpace.startOffset);
                        rebuilt.WriteUInt32(freeSpace.Length);
                    }
                }
                dataLength = (int)((rebuilt.Length - HeaderSize));
                rebuilt.WriteUInt32((uint)dataLength);
                rebuilt.WriteInt32(0 - dataLength);
                rebuilt.WriteBytes(new byte[8 * ((int)FreespaceTableLength - (xFreeSpaceEntries.Count + 1))]);
                rebuilt.Flush();
                IO.Seek(0L, SeekOrigin.Begin);
                // The rebuilt image replaces the stream content from offset 0 and is 18 * Count
                // bytes longer than before.
                IO.WriteBytes(rebuilt.ToArray());
                rebuilt.Close();
                rebuilt.Dispose();
                return true;
            }
            catch
            {
                rebuilt.Close();
                rebuilt.Dispose();
                return false;
            }
        }

        /// <summary>
        /// returns total unlocked GS
        /// </summary>
        public uint TotalUnlockedGS()
        {
            uint total = 0;
            foreach (Achievement achievement in Achievements)
            {
                // Synced achievements count as unlocked here, as in TotalUnlockedAchievements.
                if ((achievement.UnlockedOffline || achievement.UnlockedOnline))
                {
                    total += (uint)achievement.GamerScore;
                }
            }
            return total;
        }

        /// <summary>
        /// Gamers Score that would be possible total
        /// </summary>
        public uint TotalGS()
        {
            uint total = 0;
            foreach (Achievement achievement in Achievements)
            {
                total += (uint)achievement.GamerScore;
            }
            return total;
        }

        /// <summary>
        /// Total Unlocked Achievements in File
        /// </summary>
        public uint TotalUnlockedAchievements()
        {
            uint count = 0;
            foreach (Achievement achievement in Achievements)
            {
                if ((achievement.UnlockedOffline || achievement.UnlockedOnline))
                {
                    count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Erases Entries that are not needed, leaves the required entries.
        /// </summary>
        public bool EraseGPD()
        {
            for (int i = 0; i <= ImageList.Count - 1; i += 1)
            {
                if (i > ImageList.Count - 1)
                {
                    break;
                }
                // Every image except the title image (ID 32768) is removed and its space marked
                // free.
                if ((long)ImageList[i].ID != 32768L)
                {
                    xFreeSpaceEntries.Add(new FreeSpaceEntry(ImageList[i]));
                    ImageList.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i <= SyncDataList.Count - 1; i += 1)
            {
                // Only achievement and settings sync data are reset; storage sync data is left as
                // it is.
                if (SyncDataList[i].XNameSpace == (ushort)NameSpaces.Achievement || SyncDataList[i].XNameSpace == (ushort)NameSpaces.Settings)
                {
                    SyncDataList[i].NextSyncID = 0UL;
                    SyncDataList[i].LastSyncID = 0UL;
                    SyncDataList[i].LastSyncTime = new DateTime(0L);
                    SyncDataList[i].Update();
                }
            }
            foreach (Achievement achievement in xAchievements)
            {
                // Only achievements that are unlocked or synced are rewritten.
                if (achievement.UnlockedOffline || achievement.UnlockedOnline)
                {
                    achievement.UnlockedOnline = false;
                    achievement.UnlockedOffline = false;
                    achievement.Update();
                }
            }
            for (int i = 0; i <= Settings.Length - 1; i += 1)
            {
                if (i > Settings.Length - 1)
                {
                    break;
                }
                RemoveSetting((IDs)Settings[i].ID);
                i -= 1;
            }
            for (int i = 0; i <= Synclist.Count - 1; i += 1)
            {
                if (i > Synclist.Count - 1)
                {
                    break;
                }
                // The achievement sync list is emptied but kept. The settings sync list is removed
                // and its space freed.
                if (Synclist[i].XNameSpace == (ushort)NameSpaces.Achievement)
                {
                    Synclist[i].XSyncList.Clear();
                    Synclist[i].Update();
                }
                else if (Synclist[i].nameSpace == (ushort)NameSpaces.Settings)
                {
                    xFreeSpaceEntries.Add(new FreeSpaceEntry(Synclist[i]));
                    Synclist.RemoveAt(i);
                    i -= 1;
                }
            }
            // Free blocks are merged before the tables are rewritten in erase order, with
            // achievements ahead of their sync records.
            if (FreeSort())
            {
                return UpdateXDBF(true);
            }
            return false;
        }

        /// <summary>
        /// Gets the Title Specific Settings in the XDBF
        /// </summary>
        public SettingEntry[] GetTitleSpecifics()
        {
            List<SettingEntry> list = new List<SettingEntry>();
            // Collects the three title-specific settings in order 1 to 3 and skips missing ones.
            // The result may be empty but is never null.
            SettingEntry setting = GetSetting(IDs.TitleSpecific1);
            if (setting != null)
            {
                list.Add(setting);
            }
            setting = GetSetting(IDs.TitleSpecific2);
            if (setting != null)
            {
                list.Add(setting);
            }
            setting = GetSetting(IDs.TitleSpecific3);
            if (setting != null)
            {
                list.Add(setting);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Writes each Title Specific Setting to a file in a folder
        /// </summary>
        /// <param name="Outpath">The folder to write to</param>
        public bool ExtractTitleSpecifics(string Outpath)
        {
            try
            {
                SettingEntry[] settings = GetTitleSpecifics();
                if (settings == null || settings.Length == 0)
                {
                    return false;
                }
                foreach (SettingEntry setting in settings)
                {
                    // Each setting goes to a file named after its ID, replacing any existing file.
                    // A setting whose data is not a byte array throws, and the method returns
                    // false after writing the earlier files.
                    File.WriteAllBytes(Outpath + "\\" + ((IDs)setting.ID).ToString(), (byte[])setting.vars.Data);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Close()
        {
            // After Close the stream is closed and all lists are empty, so the object cannot be
            // used again.
            IO.Close();
            ClearLists();
            GC.SuppressFinalize(this);
        }

        void ClearLists()
        {
            xFreeSpaceEntries.Clear();
            Synclist.Clear();
            SyncDataList.Clear();
            xAchievements.Clear();
            GPDStorage.Clear();
            xStrings.Clear();
            xSettings.Clear();
            ImageList.Clear();
            xavatarAwards.Clear();
        }

        public void Dispose()
        {
            // Unlike Close, this leaves IO open.
            ClearLists();
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Forced);
        }

        /// <summary>
        /// Gets the Size of the Header, the Entry Table and the Free Space Table
        /// </summary>
        public int HeaderSize { get { return (int)Headers._Info.EntryTableLength * 18 + (int)Headers._Info.FreeSpaceTableLength * 8 + 24; } }

        public StreamType CurrentStreamType { get { return XStreamType; } }

        public uint TitleID { get { return xTitleID; } }

        public StreamIO Stream {get { return IO; }}

        /// <summary>
        /// Gets the Achievements in the XDBF
        /// </summary>
        public Achievement[] Achievements
        {
            get
            {
                return xAchievements.ToArray();
            }
        }

        /// <summary>
        /// Gets the AvatarAwards in the XDBF
        /// </summary>
        public AvatarAward[] AvatarAwards
        {
            get { return xavatarAwards.ToArray(); }
        }

        /// <summary>
        /// Gets the Free Space Entries in the XDBF
        /// </summary>
        public FreeSpaceEntry[] FreeSpaceEntries { get { return xFreeSpaceEntries.ToArray(); } }

        /// <summary>
        /// Gets the Images in the XDBF
        /// </summary>
        public ImageEntry[] Images { get { return ImageList.ToArray(); } }

        /// <summary>
        /// Gets the Settings in the XDBF
        /// </summary>
        public SettingEntry[] Settings { get { return xSettings.ToArray(); } }

        /// <summary>
        /// Gets the Strings in the XDBF
        /// </summary>
        public Strings[] Strings { get { return xStrings.ToArray(); } }

        /// <summary>
        /// Gets the Sync Data in the XDBF
        /// </summary>
        public SyncData[] SyncData { get { return SyncDataList.ToArray(); } }

        /// <summary>
        /// Gets the SyncLists in the XDBF
        /// </summary>
        public SyncList[] xSyncList { get { return Synclist.ToArray(); } }

        /// <summary>
        /// Gets the Version of the GPD File
        /// </summary>
        public uint Version { get { return Headers.Version; } }

        /// <summary>
        /// Gets the Max Amount of Entries that the XDBF can hold without increasing
        /// </summary>
        public uint EntryTableLength { get { return Headers.EntryTableLength; } }

        /// <summary>
        /// Gets the Current Entry Count of the Entries in the XDBF
        /// </summary>
        public uint EntryCount { get { return Headers.EntryCount; } }

        /// <summary>
        /// Gets the Max number of Free Space Entries the XDBF can hold without increasing
        /// </summary>
        public uint FreespaceTableLength { get { return Headers.FreeSpaceTableLength; } }

        /// <summary>
        /// Gets the Current Free Space Entry Count in the XDBF
        /// </summary>
        public uint FreeSpaceEntryCount { get { return Headers.FreespaceTableEntryCount; } }

        /// <summary>
        /// Trailer of the free-space table: TotalLength is the data-area length and
        /// NegativeTotalLength is its negation, such as 6664 and -6664.
        /// </summary>
        public struct FreeSpaceInfo
        {
            public int NegativeTotalLength;
            public uint TotalLength;
        }
    }
}
