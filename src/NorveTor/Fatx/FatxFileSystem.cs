/*
 * Finds drives that hold a FATX file system and wraps each match in a FatxDrive. GetFATXDrives
 * gets a disk count from WMI. GetDrives opens read-only DiskIO handles for that many physical
 * drive indices plus every logical drive letter. IsFATX checks each handle for the FATX magic
 * number. Handles that match pass to FatxDrive and the rest are disposed. DiskGeometry describes
 * an image as a flat run of sectors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using NorveTor.IOPackage;

namespace NorveTor.Fatx
{
    public struct DiskGeometry
    {
        public uint BytesPerSector { get { return Bsize; } }
        /// <summary>
        /// With one head and one cylinder this is Sectors times Bsize, so the size is the length
        /// rounded down to whole sectors: a length of 1000 at 512 bytes per sector gives 1 sector
        /// and 512 bytes.
        /// </summary>
        public Int64 DiskSize { get { return Sectors * Heads * Cylinders * Bsize; } }
        /// <summary>A disk image's geometry: its length in whole sectors of one head and cylinder.</summary>
        internal DiskGeometry(long length, uint bytesPerSector)
        {
            Sectors = length / bytesPerSector;
            Reserved = 0;
            Cylinders = 1;
            Heads = 1;
            Bsize = bytesPerSector;
        }
        Int64 Sectors;
        uint Reserved;
        uint Cylinders;
        uint Heads;
        uint Bsize;
    }

    public static class FATXManagement
    {
        public static DiskIO[] GetDrives(byte maxcount)
        {
            List<DiskIO> ret = new List<DiskIO>();
            // Indices run from 0 to maxcount - 1; when DiskIO.Get returns null for an index, that
            // index is skipped.
            for (byte i = 0; i < maxcount; i++)
            {
                Device dev = new Device(i, DeviceType.PhysicalDrive);

                DiskIO IO = DiskIO.Get(dev, FileAccess.Read);
                if (IO != null)
                {
                    ret.Add(IO);
                }
            }
            foreach (DriveInfo drv in DriveInfo.GetDrives())
            {
                // Subtracting 65, the code of 'A', turns the upper-cased drive letter into a
                // zero-based index, so "C:\" gives 2. Logical drives are scanned whatever maxcount
                // is.
                Device dev = new Device((byte)(drv.Name.ToUpper()[0] - 65), DeviceType.LogicalDrive);
                DiskIO IO = DiskIO.Get(dev, FileAccess.Read);
                if (IO != null)
                {
                    ret.Add(IO);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Probes run in a fixed order and the first match wins: drive magic at offset 0, then the
        /// volume path. Each probe's exceptions are swallowed so an unreadable or short source
        /// falls through; with no match, xType stays Unknown.
        /// </summary>
        public static bool IsFATX(Stream stream, out DriveTypes xType, Device device)
        {
            StreamIO IO = new StreamIO(stream, true);
            xType = DriveTypes.Unknown;
            try
            {
                // First probe: the magic at offset 0 of the given stream marks a memory unit.
                IO.Seek(0x0, SeekOrigin.Begin);
                if (IO.ReadUInt32() == FatxDrive.Magic)
                {
                    xType = DriveTypes.MemoryUnit;
                    return true;
                }
            }
            catch { }
            try
            {
                // Second probe: the device is reopened by name, going on only when the full path
                // is an existing directory and StreamIO reports it valid; a match there marks a
                // USB flash drive.
                string path = Path.GetFullPath(device.DeviceName);
                if (!Directory.Exists(path)) throw new Exception();
                StreamIO IO2 = new StreamIO(path, true);
                if (!IO2.Valid) throw new Exception();
                IO2.Seek(0, SeekOrigin.Begin);
                try
                {
                    if (IO2.ReadUInt32() == FatxDrive.Magic)
                    {
                        xType = DriveTypes.USBFlashDrive;
                        IO2.Dispose();
                        return true;
                    }
                }
                catch
                {

                }
                IO2.Dispose();
            }
            catch
            {

            }
            return false;
        }

        public static bool IsFATX(Device device, out DriveTypes xType)
        {
            return IsFATX(DiskIO.Get(device, FileAccess.Read), out xType, device);
        }

        public static FatxDrive[] GetFATXDrives(byte maxcount)
        {
            DiskIO[] ios = GetDrives(maxcount);
            List<FatxDrive> Drives = new List<FatxDrive>();
            for (int i = 0; i != ios.Length; ++i)
            {
                DriveTypes dt = DriveTypes.Unknown;
                // The drive type found is discarded; only the yes or no result decides.
                if (IsFATX(ios[i], out dt, ios[i].device))
                {
                    // The handle goes to the FatxDrive by ref, so it is not disposed here.
                    Drives.Add(new FatxDrive(ref ios[i]));
                }
                else
                {
                    ios[i].Dispose();
                }
            }
            return Drives.ToArray();

        }
        public static FatxDrive[] GetFATXDrives()
        {
            byte count;
            try
            {
                ManagementObjectCollection drives = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive").Get();
                // This count bounds only the physical index scan, so with zero physical drives the
                // logical drives are still probed.
                count = (byte)drives.Count;
            }
            catch (NotImplementedException)
            {
                // Where WMI can't run, the disk image DiskIO.ImagePath names is the one physical drive.
                count = (byte)(DiskIO.ImagePath == null ? 0 : 1);
            }
            return GetFATXDrives(count);
        }
    }
}
