using System;
using System.Collections.Generic;
using System.IO;
using NorveTor.IOPackage;

namespace NorveTor.Fatx
{
    /// <summary>
    /// A console-formatted device: the raw disk stream, a big-endian reader over it, and the FATX
    /// partitions its kind lays out. Partitions are read the first time they are asked for.
    /// </summary>
    public sealed class FatxDrive : IDisposable
    {
        /// <summary>"XTAF", the first word of every FATX partition read big-endian.</summary>
        public const uint Magic = 0x58544146;

        internal DiskIO drive;
        internal StreamIO IO;
        private DriveTypes type;
        private List<Partition> partitions;

        internal FatxDrive(ref DiskIO io)
        {
            this.drive = io;
            this.IO = new StreamIO(io, true);
            FATXManagement.IsFATX(io, out this.type, io.device);
        }

        /// <summary>Every console-formatted drive the scan finds; see FATXManagement.GetFATXDrives.</summary>
        public static FatxDrive[] GetAllXDrives()
        {
            return FATXManagement.GetFATXDrives();
        }

        public DriveTypes Type { get { return this.type; } }

        public bool Connected { get { return this.drive.Accessed; } }

        internal int BytesPerSector { get { return (int)this.drive.Geometry.BytesPerSector; } }

        /// <summary>
        /// The partitions at the offsets of the drive's kind (USB, MU or HDD); each one reaches to
        /// the next, and the last to the end of the drive.
        /// </summary>
        public Partition[] Partitions
        {
            get
            {
                if (this.partitions == null)
                {
                    Type layout = this.type == DriveTypes.USBFlashDrive ? typeof(USB) : this.type == DriveTypes.MemoryUnit ? typeof(MU) : typeof(HDD);
                    List<long> starts = new List<long>();
                    foreach (object value in Enum.GetValues(layout))
                    {
                        if (!value.Equals(HDD.SecuritySector))
                            starts.Add(Convert.ToInt64(value));
                    }
                    List<Partition> found = new List<Partition>();
                    for (int i = 0; i < starts.Count; i++)
                    {
                        long end = i + 1 < starts.Count ? starts[i + 1] : this.drive.Length;
                        found.Add(new Partition(starts[i], end - starts[i], this, Enum.GetName(layout, starts[i])));
                    }
                    this.partitions = found;
                }
                return this.partitions.ToArray();
            }
        }

        /// <summary>The root folder of the data partition, the last one of the drive.</summary>
        public FolderEntry RootFolder
        {
            get
            {
                Partition[] parts = this.Partitions;
                Partition data = parts[parts.Length - 1];
                FatxDrive self = this;
                return new FolderEntry(new FatxEntry("", data.FirstCluster, data.ClusterSize, data.ClusterToOffset(data.FirstCluster), true, data, ref self), ref self);
            }
        }

        /// <summary>Opens the device for reading and writing when it is closed or read-only.</summary>
        internal void Open()
        {
            if (!this.drive.CanWrite)
                this.drive.ReOpen();
        }

        internal void Flush()
        {
            this.drive.Flush();
        }

        public void Dispose()
        {
            this.drive.Close();
        }
    }
}
