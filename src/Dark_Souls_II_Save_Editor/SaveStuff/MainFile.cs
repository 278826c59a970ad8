using System;
using System.Collections.Generic;
using System.IO;
using Dark_Souls_II_Save_Editor.BND4;
using Dark_Souls_II_Save_Editor.Controls;
using NorveTor.Fatx;

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// An opened save: its BND4 container, the characters in it, and the item database and item
    /// types read from the two Data files. Loading and saving report through Progress.
    /// </summary>
    public class MainFile
    {
        public enum ConsoleType
        {
            PC,
            PS3
        }

        /// <summary>
        /// Where Save writes: a file path, or the USB drive's file entry.
        /// </summary>
        private readonly string savePath;
        private readonly FileEntry usbEntry;

        public MainFile(string path, string resourceFile1, string resourceFile2, ConsoleType type, Progressor progress)
        {
            Progress = progress;
            savePath = path;
            // A PS3 save folder's file is decrypted first, then opened like a PC save.
            Load(type == ConsoleType.PS3 ? PS3FileSystem.Ps3File.ReadSave(path) : File.ReadAllBytes(path), resourceFile1, resourceFile2);
        }

        /// <summary>
        /// Downloads the save to its local path, then opens that copy as a PC save.
        /// </summary>
        public MainFile(FTPSaveInfo save, string localPath, string resourceFile1, string resourceFile2, Progressor progress)
        {
            Progress = progress;
            save.Download();
            savePath = localPath;
            Load(File.ReadAllBytes(localPath), resourceFile1, resourceFile2);
        }

        /// <summary>
        /// Reads the file from the USB drive and opens it as a PC save; Save writes it back there.
        /// </summary>
        public MainFile(FileEntry entry, string resourceFile1, string resourceFile2, Progressor progress)
        {
            Progress = progress;
            usbEntry = entry;
            Load(entry.Extract(), resourceFile1, resourceFile2);
        }

        public Progressor Progress { get; private set; }

        /// <summary>
        /// Raised with Saved after Save has written the file.
        /// </summary>
        public FileMain.FileActionArg FileActionHandler { get; set; }

        public MainBnd4 Bnd4 { get; private set; }

        public SaveSlot[] Slots { get; private set; }

        /// <summary>
        /// The character the pages work on; the first slot until another is chosen.
        /// </summary>
        public SaveSlot Character { get; set; }

        public ItemDatabase Database { get; private set; }

        public ItemTypeInstance[] ItemTypes { get; private set; }

        public bool HasChanges
        {
            get { return Bnd4.HasChanges; }
        }

        /// <summary>
        /// Writes the container back where it came from; entries nobody changed keep their bytes.
        /// </summary>
        public void Save()
        {
            Report("Writing the save file", 0, 0, 1);
            byte[] data = Bnd4.Write();
            if (usbEntry != null)
            {
                if (!usbEntry.Replace(new MemoryStream(data)))
                {
                    throw new IOException("The save could not be written to the USB drive.");
                }
            }
            else
            {
                File.WriteAllBytes(savePath, data);
            }
            Report("The save file was written", 100, 1, 1);
            if (FileActionHandler != null)
            {
                FileActionHandler(this, FileMain.FileAction.Saved);
            }
        }

        private void Load(byte[] data, string resourceFile1, string resourceFile2)
        {
            Report("Reading the item types", 0, 0, 3);
            List<ItemTypeInstance> types = new List<ItemTypeInstance>();
            foreach (string[] fields in ReadTable(resourceFile2))
            {
                types.Add(new ItemTypeInstance
                {
                    Type = (ItemType)Enum.Parse(typeof(ItemType), fields[0]),
                    StartID = uint.Parse(fields[1]),
                    EndID = uint.Parse(fields[2]),
                    Category = uint.Parse(fields[3]),
                    TypeOfItemInstance = (ItemTypeInstance.InstanceEntryType)Enum.Parse(typeof(ItemTypeInstance.InstanceEntryType), fields[4])
                });
            }
            ItemTypes = types.ToArray();

            Report("Reading the item database", 25, 1, 3);
            List<ItemEntry> items = new List<ItemEntry>();
            foreach (string[] fields in ReadTable(resourceFile1))
            {
                ItemEntry item = new ItemEntry
                {
                    ID = uint.Parse(fields[0]),
                    Name = fields[1],
                    ItemDescription = fields[2],
                    Category = uint.Parse(fields[3]),
                    MaxCount = int.Parse(fields[4]),
                    Index = (uint)items.Count
                };
                item.TypeInstance = ItemTypeInstance.FromCategory(ItemTypes, item.Category);
                if (fields[5].Length > 0)
                {
                    item.ImageStream = new MemoryStream(Convert.FromBase64String(fields[5]));
                }
                items.Add(item);
            }
            Database = new ItemDatabase { Items = items.ToArray() };

            Report("Reading the save file", 50, 2, 3);
            Bnd4 = new MainBnd4(data);
            List<SaveSlot> slots = new List<SaveSlot>();
            foreach (BndEntry entry in Bnd4.Files)
            {
                if (SaveSlot.HoldsCharacter(entry))
                {
                    slots.Add(new SaveSlot(entry, Database));
                }
            }
            Slots = slots.ToArray();
            Character = Slots.Length > 0 ? Slots[0] : null;
            Report("The save file was read", 100, 3, 3);
        }

        /// <summary>
        /// The Data files are tab-separated text, one record a line; lines starting with # are
        /// notes.
        /// </summary>
        private static IEnumerable<string[]> ReadTable(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Length > 0 && line[0] != '#')
                {
                    yield return line.Split('\t');
                }
            }
        }

        private void Report(string message, int percent, long current, long max)
        {
            if (Progress != null)
            {
                Progress.ReportProgress(message, percent, current, max);
            }
        }
    }

    /// <summary>
    /// The items of Data\resource1.dat.
    /// </summary>
    public class ItemDatabase
    {
        public ItemEntry[] Items { get; internal set; }

        /// <summary>
        /// The first item with this ID, or null.
        /// </summary>
        internal ItemEntry Find(uint id)
        {
            foreach (ItemEntry item in Items)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
