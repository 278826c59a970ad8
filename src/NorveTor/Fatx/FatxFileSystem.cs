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
        /// Sectors is Int64, so the whole product is computed in 64 bits, e.g. 63 * 255 * 1000 *
        /// 512 = 8,225,280,000 without wrapping.
        /// </summary>
        public Int64 DiskSize { get { return Sectors * Heads * Cylinders * Bsize; } }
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
            for (byte i = 26; i < maxcount; i++)
            {
                Device dev = Device.GetDevice(i, DeviceType.Drive);

                DiskIO IO = DiskIO.Get(dev, FileAccess.Read);
                if (IO != null)
                {
                    ret.Add(IO);
                }
            }
            DriveInfo[] drvs = DriveInfo.GetDrives();
            foreach (DriveInfo drv in drvs)
            {
                // Maps the drive letter to an index by subtracting 'A' (65), so "C:\" gives 2.
                Device dev = Device.GetDevice((byte)((char)drv.Name.ToUpper()[0] - 65), DeviceType.Partition);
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
        /// volume path, then game, then SFCX. Each probe's exceptions are swallowed so an
        /// unreadable or short source falls through; with no match, xType stays None.
        /// </summary>
        public static bool IsFATX(Stream stream, out DriveTypes xType, Device device)
        {
            StreamIO IO = new StreamIO(stream, true);
            xType = DriveTypes.None;
            try
            {
                IO.Seek(0x0, SeekOrigin.Begin);
                if (IO.ReadUInt32() == FatxDrive.Magic)
                {
                    xType = DriveTypes.Drive;
                    return true;
                }
            }
            catch { }
            try
            {
                string path = Volume.GetFullPath(device);
                // Throwing here lands in the empty catch below and skips the partition probe.
                if (!Directory.Exists(path)) throw new Exception();
                StreamIO IO2 = new StreamIO(path, true);
                if (!IO2.Valid) throw new Exception();
                IO2.Seek(0, SeekOrigin.Begin);
                try
                {
                    if (IO2.ReadUInt32() == FatxDrive.Magic)
                    {
                        xType = DriveTypes.Partition;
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
            try
            {
                // 399 * 4095 = 1,633,905 bytes.
                IO.Seek(399 * 4095, SeekOrigin.Begin);
                if (IO.ReadUInt32() == GameDrive.Magic)
                {
                    xType = DriveTypes.Game;
                    return true;
                }
            }
            catch { }
            try
            {
                IO.Seek(0x0fd00000, SeekOrigin.Begin);
                // The word at 0x0fd00000 is scaled by 0x400, so a value of 3 seeks to 0x0fd00c00.
                IO.Seek(0x0fd00000 + (int)(IO.ReadUInt32() * 4 * 0x100), SeekOrigin.Begin);
                if (IO.ReadUInt32() == SFCXDrive.Magic)
                {
                    xType = DriveTypes.SFCX;
                    return true;
                }
            }
            catch { }
            return false;
        }

        public static bool IsFATX(Device device, out DriveTypes xType)
        {
            DiskIO IO = DiskIO.Get(device.index, FileAccess.Read);
            return IsFATX(IO, out xType, device);
        }

        public static FatxDrive[] GetFATXDrives(byte maxcount)
        {
            DiskIO[] ios = GetDrives(maxcount);
            List<FatxDrive> Drives = new List<FatxDrive>();
            for (int i = 0; i != ios.Length; ++i)
            {
                DriveTypes dt = DriveTypes.None;
                if (IsFATX(ios[i], out dt, ios[i].device))
                {
                    // Matching handles pass to the FatxDrive and stay open; the rest are disposed
                    // below.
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
            ManagementObjectCollection drives = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive").Get();
            // The WMI disk count becomes the probe limit for GetDrives.
            return GetFATXDrives((byte)drives.Count);
        }
    }
}
