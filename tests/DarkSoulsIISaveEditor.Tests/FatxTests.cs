using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using App.Holders;
using Dark_Souls_II_Save_Editor.Controls;
using NorveTor.Fatx;
using NorveTor.IOPackage;
using NorveTor.STFSPackage;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using FileEntry = NorveTor.Fatx.FileEntry;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class FatxTests
    {
        // Writes a disk image, names it in the FATX_IMAGE setting and scans the drives.
        private static FatxDrive[] Scan(byte[] image)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, image);
            Environment.SetEnvironmentVariable("FATX_IMAGE", path);
            return FatxDrive.GetAllXDrives();
        }

        private static byte[] XtafImage()
        {
            byte[] image = new byte[0x4000];
            Encoding.ASCII.GetBytes("XTAF").CopyTo(image, 0);
            return image;
        }

        [Fact]
        public void ScanOpensTheImageAsADriveAndStopsAtPartitionHiddenValues()
        {
            Assert.Empty(Scan(new byte[0x4000]));

            FatxDrive[] drives = Scan(XtafImage());
            FatxDrive drive = Assert.Single(drives);
            Assert.True(drive.Connected);
            Assert.Equal(DriveTypes.MemoryUnit, drive.Type);
            var ex = Assert.Throws<NotSupportedException>(() => drive.RootFolder);
            Assert.Contains("26600", ex.Message);
            drive.Dispose();
            Assert.False(drive.Connected);
        }

        [Fact]
        public void UsbTileOpensThePageWhoseSearchStopsAtPartitionHiddenValueWithItsMessage()
        {
            // A blank image is no drive; an XTAF image is one, and its scan stops at the header, once.
            var shown = new List<string>();
            RadMessageBox.ShowHandler = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.OK; };
            var main = new FileMain();
            var tile = (RadTileElement)typeof(FileMain).GetField("usbTile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            tile.PerformClick();
            USBManager page = main.UsbPage;
            Assert.Equal(page.Parent.ClientSize, page.Size);
            var search = page.Controls.OfType<Button>().Single();
            Assert.Empty(Scan(new byte[0x4000]));
            search.PerformClick();
            Assert.Equal(new[] { "Unable to locate drice!" }, shown);

            foreach (FatxDrive drive in Scan(XtafImage()))
                drive.Dispose();
            search.PerformClick();
            Assert.Contains("26600", shown[1]);
            Assert.Equal(2, shown.Count);
            Assert.Equal("Search Again", search.Text);
            Assert.False(page.IsBusy);

            // A listed save's replace (raised with false) and status change leave the page free to search.
            foreach (string handler in new[] { "SaveFile_Replaced", "SaveFile_Deleted" })
            {
                typeof(USBManager).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, handler == "SaveFile_Deleted" });
                search.PerformClick();
                Assert.Contains("26600", shown.Last());
            }
            Assert.Equal(4, shown.Count);
        }

        [Theory]
        [InlineData(2)]
        [InlineData(4)]
        public void FatTableReadsAllocatesWritesAndFreesChains(int width)
        {
            var kind = (FatType)width;
            byte[] image = XtafImage();
            // Cluster 0 is reserved; the chain 1 -> 3 -> 2 ends with all ones.
            uint[] entries = { 0xFFF8, 3, 0xFFFFFFFF, 2 };
            for (int i = 0; i < entries.Length; i++)
                for (int b = 0; b < width; b++)
                    image[0x200 + i * width + b] = (byte)(entries[i] >> (8 * (width - 1 - b)));
            FatxDrive drive = Scan(image)[0];
            drive.Open();
            var fat = new FatTable(drive, 0x200, 0x1000, 16, kind);

            Assert.Equal(new uint[] { 1, 3, 2 }, fat.GetClusterChain(1));
            uint[] chain = fat.FindFreeClusters(3, 1);
            Assert.Equal(new uint[] { 4, 5, 6 }, chain);
            Assert.True(fat.WriteClusterData(ref chain));
            Assert.Equal(chain, fat.GetClusterChain(4));
            drive.IO.Position = 0x200 + 4 * width;
            Assert.Equal(new byte[] { 0, 5 }, drive.IO.ReadBytes(width).Skip(width - 2).ToArray());
            // The end of the chain is not free, and the last cluster of the table can be taken.
            Assert.Equal(Enumerable.Range(7, 9).Select(c => (uint)c), fat.FindFreeClusters(9, 4));
            Assert.Empty(fat.FindFreeClusters(10, 4));

            uint[] old = fat.GetClusterChain(1);
            Assert.True(fat.WriteChain(ref old));
            Assert.Equal(new uint[] { 1, 2, 3 }, fat.FindFreeClusters(3, 1));
            drive.Dispose();
        }

        [Fact]
        public void FileEntryStreamFollowsItsChainAndStopsAtClusterOffsetHiddenValues()
        {
            FileEntry entry = ChainedEntry<FileEntry>(out FatxDrive drive);
            // Opened for writing, as reading the partition does.
            drive.Open();
            entry.FileSize = 100;

            // Opening the file moves the drive to its first byte, which stops at the cluster offset.
            Assert.Contains("26524", Assert.Throws<NotSupportedException>(() => new FatxFileStream(entry)).Message);
            Assert.Contains("26524", Assert.Throws<NotSupportedException>(() => Utils.StfsFatxDecompressed(entry)).Message);

            // The same file emptied but still holding its chain: its end (0, a whole number of
            // clusters) maps to no cluster, reads there give the end of the stream, and seeks and
            // writes outside it are refused without touching the drive.
            entry.FileSize = 0;
            var stream = new FatxFileStream(entry);
            Assert.Equal(new uint[] { 2, 7 }, stream.ClusterChain);
            Assert.Equal(0, stream.Seek(0, SeekOrigin.End));
            Assert.Equal(-1, stream.ReadByte());
            byte[] buffer = { 9, 9, 9, 9 };
            Assert.Equal(0, stream.Read(buffer, 0, 4));
            Assert.Equal(new byte[] { 9, 9, 9, 9 }, buffer);
            Assert.Throws<IOException>(() => stream.Seek(-1, SeekOrigin.Begin));
            Assert.Throws<IOException>(() => stream.Seek(1, SeekOrigin.End));
            long at = drive.drive.Position;
            byte kept = drive.IO.ReadBytes(1)[0];
            drive.IO.Position = at;
            Assert.Throws<IOException>(() => stream.WriteByte(0x5A));
            drive.IO.Position = at;
            Assert.Equal(kept, drive.IO.ReadBytes(1)[0]);

            // A new length stops where the entry is written (hidden value 25044); the stop is passed
            // on, and the entry and both chains are as they were.
            Assert.Contains("25044", Assert.Throws<NotSupportedException>(() => stream.SetLength(100)).Message);
            Assert.Equal(2u, entry.FirstBlock);
            Assert.Equal(0, entry.FileSize);
            Assert.Equal(new uint[] { 2, 7 }, entry.Partition.Fat.GetClusterChain(2));
            Assert.Equal(new uint[] { 3 }, entry.Partition.Fat.FindFreeClusters(1, 0));
            drive.Dispose();
        }

        // An entry of type T starting at cluster 2, whose chain is 2 -> 7, on a partition of 16384-byte clusters
        // where cluster 0 is reserved and cluster 1 is a one-cluster root.
        private static T ChainedEntry<T>(out FatxDrive drive) where T : FatxEntry
        {
            byte[] image = XtafImage();
            image[0x200] = 0xFF;
            image[0x201] = 0xF8;
            image[0x202] = 0xFF;
            image[0x203] = 0xFF;
            image[0x200 + 2 * 2 + 1] = 7;
            image[0x200 + 7 * 2] = 0xFF;
            image[0x200 + 7 * 2 + 1] = 0xFF;
            drive = Scan(image)[0];
            var part = (Partition)FormatterServices.GetUninitializedObject(typeof(Partition));
            part.Drive = drive;
            part.SectorsPerCluster = 32;
            part.Fat = new FatTable(drive, 0x200, 0x1000, 16, FatType.Fat16);
            var entry = (T)FormatterServices.GetUninitializedObject(typeof(T));
            entry.Drive = drive;
            entry.PartitionRef = part;
            entry.FirstBlock = 2;
            entry.IsLoaded = true;
            return entry;
        }

        [Fact]
        public void FileEntryExtractKeepsTheEntrySizeWhenItStops()
        {
            FileEntry entry = ChainedEntry<FileEntry>(out FatxDrive drive);
            entry.FileSize = 100000;
            // 50000 bytes need four clusters and the chain has two; 100 bytes stop at the cluster offset's hidden value.
            Assert.Empty(entry.Extract(50000L));
            Assert.Equal(100000, entry.Size);
            Assert.Empty(entry.Extract(100L));
            Assert.Equal(100000, entry.Size);
            drive.Dispose();
        }

        [Fact]
        public void AddFileAndReplaceCloseTheHostFile()
        {
            var folder = ChainedEntry<NorveTor.Fatx.FolderEntry>(out FatxDrive drive);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            // The folder's listing and the file's cluster writes stop at the cluster offset's hidden value.
            Assert.False(folder.AddFile(path, false));
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            drive.Dispose();
            FileEntry file = ChainedEntry<FileEntry>(out drive);
            file.FileSize = 100;
            Assert.False(file.Replace(path));
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.WriteAllBytes(path, new byte[0]);
            Assert.False(file.Replace(path));
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.Delete(path);
            drive.Dispose();
        }

        [Fact]
        public void StfsHelpersReadAndChangeTheHeaderFields()
        {
            byte[] package = new byte[0x971A];
            Encoding.ASCII.GetBytes("CON ").CopyTo(package, 0);
            package[0x347] = 1;
            package[0x34B] = 1;
            new byte[] { 1, 2, 3, 4, 5 }.CopyTo(package, 0x36C);
            package[0x378] = 0x42;
            package[0x3FD] = 0xDD;
            Encoding.BigEndianUnicode.GetBytes("Old Title").CopyTo(package, 0x1691);
            package[0x1715] = 4;
            package[0x1719] = 4;
            package[0x171A] = 0xAA;
            package[0x571A] = 0xBB;
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, package);

            Stfs stfs = Utils.StfsFatxDecompressed(path);
            HeaderData header = Utils.GetHeaderData(stfs);
            Assert.Equal(ContentType.SavedGame, header.ContentType);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, header.ConsoleID);
            Assert.Equal(0x42UL, header.ProfileID);
            Assert.Equal(0xDD, header.DeviceID[0]);
            Assert.Equal("Old Title", header.TitleName);

            header.ProfileID = 0xE000000011223344;
            header.ConsoleID = new byte[] { 9, 8, 7, 6, 5 };
            header.DeviceID = new byte[] { 0x11 };
            header.TitleName = "New";
            Utils.RemoveMetaDataFromPackage(stfs);
            Utils.CloseStfsPackage(stfs);

            byte[] saved = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0xE0, 0, 0, 0, 0x11, 0x22, 0x33, 0x44 }, saved.Skip(0x371).Take(8));
            Assert.Equal(new byte[] { 9, 8, 7, 6, 5 }, saved.Skip(0x36C).Take(5));
            Assert.Equal(new byte[] { 0x11, 0 }, saved.Skip(0x3FD).Take(2));
            Assert.Equal(Encoding.BigEndianUnicode.GetBytes("New\0"), saved.Skip(0x1691).Take(8));
            Assert.All(new[] { 0x1715, 0x1719, 0x171A, 0x571A }, o => Assert.Equal(0, saved[o]));

            File.WriteAllBytes(path, new byte[0x2000]);
            Assert.Throws<InvalidDataException>(() => Utils.StfsFatxDecompressed(path));
            File.Delete(path);
        }
    }
}
