/*
 * Holds folder listings and device descriptions. FolderContent collects folder entries, file
 * entries and sub-partitions in internal lists filled by code in this assembly and gives callers
 * array copies of them. Device pairs a byte index with a DeviceType and builds a display name from
 * the two.
 */
namespace NorveTor.Fatx
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Win32.SafeHandles;
    using System.Runtime.CompilerServices;
    using App.Holders;

    public sealed class FolderContent
    {
        /// <summary>
        /// folderEntries and fileEntries start out null and must be assigned before Folders or
        /// Files is read, or ToArray throws; only partitions starts as an empty list.
        /// </summary>
        internal List<FolderEntry> folderEntries;
        internal List<FileEntry> fileEntries;
       internal List<Partition> partitions = new List<Partition>();

        internal FolderContent()
        {
        }

        public FileEntry[] Files
        {
            get
            {
                // ToArray builds a new array on every call, so changing the returned array leaves
                // the internal list untouched.
                return fileEntries.ToArray();
            }
        }

        public FolderEntry[] Folders
        {
            get
            {
                return folderEntries.ToArray();
            }
        }

        public Partition[] SubPartitions
        {
            get
            {
                return partitions.ToArray();
            }
        }
    }
    public sealed class Device
    {
        internal byte index;
        private DeviceType deviceType;

        internal Device(byte deviceIndex, DeviceType type)
        {
            index = deviceIndex;
            deviceType = type;
        }

        public DeviceType Type
        {
            get
            {
                return deviceType;
            }
        }

        public byte Index
        {
            get
            {
                return index;
            }
        }

        public string DeviceName
        {
            get
            {
                // A physical drive is named by the enum name followed by the decimal index, so
                // index 1 gives "PhysicalDrive1"; for any other type the index is treated as a
                // character code, so 67 gives "C" followed by the StringTable text.
                if (deviceType == DeviceType.PhysicalDrive)
                    return string.Concat(deviceType.ToString(), index.ToString());
                else
                {
                    char c = (char)index;
                    return string.Concat(
                       c.ToString(),
                        StringTable.ReadString(18987));
                }
            }
        }
    }
}
