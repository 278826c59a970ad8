using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using NorveTor.FTP.Proxy;
using NorveTor.Functions;
using NorveTor.GPDPackage;
using NorveTor.IOPackage;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class GpdTests
    {
        /// <summary>
        /// Id of the one string entry; the tests look it up by casting it to IDs.
        /// </summary>
        const ulong StringId = 0x8001;

        // A big-endian GPD with 8 entry slots and 4 free-space slots. The free-space table holds
        // only the trailer record (data length and its negation), counted as the writer counts it.
        static byte[] Build(params Tuple<ushort, ulong, byte[]>[] entries)
        {
            var io = new StreamIO(new MemoryStream(), true);
            // Six 32-bit header values: 8 entry slots, the entries used, 4 free-space slots and 1
            // used. The data region starts 24 + 8*18 + 4*8 = 200 bytes in.
            io.WriteUInt32(1481263876U);
            io.WriteUInt32(0x10000);
            io.WriteUInt32(8);
            io.WriteUInt32((uint)entries.Length);
            io.WriteUInt32(4);
            io.WriteUInt32(1);
            // Offsets count from the start of the data region, so entries lie end to end. For
            // example, lengths 22 and 10 give offsets 0 and 22.
            uint offset = 0;
            foreach (var e in entries)
            {
                // Each entry record is 18 bytes: namespace 2, id 8, offset 4, length 4.
                io.WriteUInt16(e.Item1);
                io.WriteUInt64(e.Item2);
                io.WriteUInt32(offset);
                io.WriteUInt32((uint)e.Item3.Length);
                offset += (uint)e.Item3.Length;
            }
            // Unused slots are zero-filled so the table is always 8 records. More than 8 entries
            // makes this size negative and the allocation throws.
            io.Write(new byte[18 * (8 - entries.Length)]);
            // For 40 data bytes the trailer holds 40 and -40.
            io.WriteUInt32(offset);
            io.WriteInt32(-(int)offset);
            // The other three free-space slots are left zero.
            io.Write(new byte[8 * 3]);
            // Data goes in entry order, matching the running offsets.
            foreach (var e in entries)
            {
                io.Write(e.Item3);
            }
            return ((MemoryStream)io.Stream).ToArray();
        }

        static Tuple<ushort, ulong, byte[]> E(NameSpaces ns, ulong id, byte[] data)
        {
            return Tuple.Create((ushort)ns, id, data);
        }

        // Binary setting as SettingEntry reads it: id, time, unknown, type, one pad byte, length,
        // unknown2, payload.
        static byte[] BinarySetting(IDs id, byte[] payload)
        {
            // The fixed part is 4+4+1+1+4+4 = 18 bytes, so a 4-byte payload gives a 22-byte entry.
            var io = new StreamIO(new MemoryStream(), true);
            io.WriteInt32((int)id);
            io.WriteUInt32(0);
            io.WriteByte((byte)DataTypes.Binary);
            io.WriteByte(0);
            io.WriteUInt32((uint)payload.Length);
            io.WriteUInt32(0);
            io.Write(payload);
            return ((MemoryStream)io.Stream).ToArray();
        }

        /// <summary>
        /// Only the top-left pixel is set, and Pixel reads that pixel back, so the colour tells
        /// which image was stored.
        /// </summary>
        static byte[] Png(Color color)
        {
            using (var bitmap = new Bitmap(2, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, color);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        static int Pixel(Image image)
        {
            return ((Bitmap)image).GetPixel(0, 0).ToArgb();
        }

        static Tuple<ushort, ulong, byte[]> Hello()
        {
            return E(NameSpaces.String, StringId, System.Text.Encoding.BigEndianUnicode.GetBytes("Hello\0"));
        }

        /// <summary>
        /// Settings, image and string entries in that order, then any extra ones. The caller
        /// deletes the temporary file.
        /// </summary>
        static string Sample(params Tuple<ushort, ulong, byte[]>[] more)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, Build(new[] {
                E(NameSpaces.Settings, (ulong)IDs.TitleSpecific1, BinarySetting(IDs.TitleSpecific1, new byte[] { 1, 2, 3, 4 })),
                E(NameSpaces.Image, 32768, Png(Color.Red)),
                Hello() }.Concat(more).ToArray()));
            return path;
        }

        [Fact]
        public void OpensListsChangesASettingAndReopensWithTheChange()
        {
            string path = Sample();
            var gpd = new GPD(path, 0x4D5307E6);
            List<Entry> entries = gpd.GetEntries();
            // Namespaces come back in the order the file lists them.
            Assert.Equal(new ushort[] { 2, 3, 5 }, entries.ConvertAll(e => e.XNameSpace).ToArray());
            Assert.Equal("Hello", gpd.GetStringByID((IDs)StringId));
            Assert.Equal(Color.Red.ToArgb(), Pixel(gpd.GetTitleImage()));
            SettingEntry setting = gpd.GetSetting(IDs.TitleSpecific1);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, (byte[])setting.Data);
            // Data longer than the setting's entry is refused, so the image after it stays whole.
            setting.vars.Data = new byte[] { 9, 8, 7, 6, 5 };
            Assert.False(setting.ChangeSetting(SyncType.None));
            setting.vars.Data = new byte[] { 9, 8, 7, 6 };
            Assert.True(setting.ChangeSetting(SyncType.None));
            gpd.Close();

            // Reopens from the bytes on disk through the list constructor, so the checks see what
            // Close wrote.
            gpd = new GPD(new List<byte>(File.ReadAllBytes(path)), 0x4D5307E6);
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])gpd.GetSetting(IDs.TitleSpecific1).Data);
            Assert.Equal("Hello", gpd.GetStringByID((IDs)StringId));
            Assert.Equal(Color.Red.ToArgb(), Pixel(gpd.GetTitleImage()));
            File.Delete(path);
        }

        [Fact]
        public void AddedAndReplacedImagesReadBackAfterReopen()
        {
            string path = Sample();
            var gpd = new GPD(path, 1);
            Assert.True(gpd.AddImage(Image.FromStream(new MemoryStream(Png(Color.Blue))), 7, false));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(gpd.GetImage(7)));
            // Without the replace flag an id already in use is refused. With it, the title image
            // is swapped.
            Assert.False(gpd.AddImage(Image.FromStream(new MemoryStream(Png(Color.Lime))), 32768, false));
            Assert.True(gpd.AddImage(Image.FromStream(new MemoryStream(Png(Color.Lime))), 32768, true));
            Assert.True(gpd.UpdateXDBF());
            gpd.Close();

            gpd = new GPD(path, 1);
            Assert.Equal(Color.Blue.ToArgb(), Pixel(gpd.GetImage(7)));
            Assert.Equal(Color.Lime.ToArgb(), Pixel(gpd.GetTitleImage()));
            // The replaced image's space is the one free block.
            Assert.Single(gpd.FreeSpaceEntries);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, (byte[])gpd.GetSetting(IDs.TitleSpecific1).Data);
            // Only the encoded PNG is stored, so its end chunk is the last thing in the entry.
            byte[] stored = gpd.ExtractEntryData(gpd.Images[gpd.GetImageIndex(7)]);
            // A PNG ends with the IEND chunk: a 4-byte length, the type, then a 4-byte CRC. The
            // type therefore starts 8 bytes from the end.
            Assert.Equal("IEND", System.Text.Encoding.ASCII.GetString(stored, stored.Length - 8, 4));
            // With both gamerscore settings present, an added image is still written to the table.
            var large = new Bitmap(Image.FromStream(new MemoryStream(Png(Color.Green))), 16, 16);
            Assert.True(gpd.AddImage(large, 9, false));
            gpd.Close();

            gpd = new GPD(path, 1);
            Assert.Equal(Pixel(large), Pixel(gpd.GetImage(9)));
            gpd.Close();
            File.Delete(path);
        }

        [Fact]
        public void RemoveSettingRemovesTheSettingAndFreesItsSpace()
        {
            string path = Sample();
            var gpd = new GPD(path, 1);
            uint length = gpd.GetSetting(IDs.TitleSpecific1).Length;
            // An id with no setting reports false instead of throwing.
            Assert.False(gpd.RemoveSetting(IDs.TitleSpecific2));
            Assert.True(gpd.RemoveSetting(IDs.TitleSpecific1));
            gpd.Close();

            gpd = new GPD(path, 1);
            Assert.Null(gpd.GetSetting(IDs.TitleSpecific1));
            // The freed block is exactly the removed entry's length, 22 bytes here.
            Assert.Equal(length, Assert.Single(gpd.FreeSpaceEntries).Length);
            // Only the image and string entries remain.
            Assert.Equal(2, gpd.GetEntries().Count);
            gpd.Close();
            File.Delete(path);
        }

        // Big-endian 64-bit values, as sync lists (entry ID, sync ID) and sync data hold them.
        static byte[] Longs(params long[] values)
        {
            var io = new StreamIO(new MemoryStream(), true);
            foreach (long value in values)
            {
                io.WriteInt64(value);
            }
            return ((MemoryStream)io.Stream).ToArray();
        }

        [Fact]
        public void AddedSettingsSyncAStringChangeAndAGrownTableReadBackAfterReopen()
        {
            string path = Path.GetTempFileName();
            // Four of the 8 slots are used: a setting, the string, a sync list with one 16-byte
            // record, and sync data of three longs (24 bytes).
            File.WriteAllBytes(path, Build(
                E(NameSpaces.Settings, (ulong)IDs.TitleSpecific1, BinarySetting(IDs.TitleSpecific1, new byte[] { 1, 2, 3, 4 })),
                Hello(),
                E(NameSpaces.Settings, 20002, Longs((long)IDs.TitleSpecific1, 1)),
                E(NameSpaces.Settings, 20001, Longs(2, 1, 0))));
            var when = new DateTime(2022, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var gpd = new GPD(path, 1);
            Assert.True(gpd.AddSetting(IDs.TitleSpecific2, "abc", false, SyncType.None));
            Assert.True(gpd.AddSetting(IDs.TitleSpecific3, when, false, SyncType.None));
            // A longer text than the setting's entry holds is refused.
            gpd.GetSetting(IDs.TitleSpecific2).vars.Data = "abcd";
            Assert.False(gpd.GetSetting(IDs.TitleSpecific2).ChangeSetting(SyncType.None));
            // After these two settings, all 8 slots are taken.
            Assert.True(gpd.AddSetting((IDs)1, 1234, false, SyncType.None));
            Assert.True(gpd.AddSetting((IDs)2, 5678, false, SyncType.None));
            // An id already present is refused when overwriting is off.
            Assert.False(gpd.AddSetting((IDs)2, 99, false, SyncType.None));
            // A value of no setting type leaves the setting it would overwrite as it was.
            Assert.False(gpd.AddSetting((IDs)2, 99u, true, SyncType.None));
            // No room for the gamerscore settings is reported.
            Assert.False(gpd.UpdateGS());
            // The table is full; growing it makes room for the two gamerscore settings.
            Assert.True(gpd.IncreaseMaxXDBFCount(4));
            Assert.True(gpd.AddSetting((IDs)3, true, false, SyncType.None));
            Assert.True(gpd.UpdateGS());
            // Syncing adds a record to the full 16-byte list, so the list has to move.
            Assert.True(gpd.GetSetting((IDs)1).ChangeSetting(SyncType.Server));
            Strings text = gpd.Strings[0];
            // A title longer than its entry is refused; one that fills it is written.
            text.Title = "A title far longer than its entry";
            Assert.False(text.Update());
            text.Title = "Howdy";
            Assert.True(text.Update());
            text.Title = "Bye";
            // A shorter title is written in place, and the file length stays the same.
            long size = gpd.IO.Length;
            Assert.True(text.Update());
            Assert.Equal(size, gpd.IO.Length);
            gpd.Close();

            gpd = new GPD(path, 1);
            // The 8 slots were grown by 4.
            Assert.Equal(12u, gpd.Headers.EntryTableLength);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, (byte[])gpd.GetSetting(IDs.TitleSpecific1).Data);
            Assert.Equal("abc", gpd.GetSetting(IDs.TitleSpecific2).Data);
            Assert.Equal(when, gpd.GetSetting(IDs.TitleSpecific3).Data);
            Assert.Equal(1234, gpd.GetSetting((IDs)1).Data);
            Assert.Equal(5678, gpd.GetSetting((IDs)2).Data);
            // The entry covers the whole record: header, value and its four zero bytes.
            Assert.Equal(18u, gpd.GetSetting((IDs)2).Length);
            // A bool setting reads back as the unsigned value 1, in an 18-byte entry like an
            // Int32.
            Assert.Equal(1u, gpd.GetSetting((IDs)3).Data);
            Assert.Equal(18u, gpd.GetSetting((IDs)3).Length);
            // The two settings UpdateGS added hold Int32 zero.
            Assert.Equal(0, gpd.GetSetting(IDs.GSD, DataTypes.Int32).Data);
            Assert.Equal(0, gpd.GetSetting(IDs.SyncGSData, DataTypes.Int32).Data);
            Assert.Equal("Bye", gpd.GetStringByID((IDs)StringId));
            // The sync list moved to a larger place with the new record; only its old place is free.
            SyncList list = Assert.Single(gpd.xSyncList);
            // The old TitleSpecific1 record stays first. The new one pairs entry 1 with sync id 2,
            // which is also the last sync id.
            Assert.Equal(new long[] { (long)IDs.TitleSpecific1, 1, 1, 2 }, Records(list));
            Assert.Equal(2UL, Assert.Single(gpd.SyncData).LastSyncID);
            FreeSpaceEntry free = Assert.Single(gpd.FreeSpaceEntries);
            Assert.Equal(16u, free.Length);
            Assert.NotEqual(list.Offset, free.Offset);
            gpd.Close();
            File.Delete(path);
        }

        static long[] Records(SyncList list)
        {
            return list.XSyncList.SelectMany(v => new[] { v._EntryID, v._SyncID }).ToArray();
        }

        [Fact]
        public void FirstSyncOfANamespaceCreatesItsListAndDataAndTheNextSyncAddsToThem()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, Build(Hello()));
            var gpd = new GPD(path, 1);
            Assert.True(gpd.AddSetting((IDs)1, 11, false, SyncType.None));
            Assert.True(gpd.AddSetting((IDs)2, 22, false, SyncType.None));
            SettingEntry first = gpd.GetSetting((IDs)1);
            first.vars.Data = 12;
            Assert.True(first.ChangeSetting(SyncType.Server));
            gpd.Close();

            gpd = new GPD(path, 1);
            SyncList list = Assert.Single(gpd.xSyncList);
            // The list holds one 16-byte record and the data three longs; the first sync gets id
            // 1.
            Assert.Equal(new[] { 20002UL, 16UL }, new ulong[] { list.ID, list.Length });
            Assert.Equal(new long[] { 1, 1 }, Records(list));
            SyncData data = Assert.Single(gpd.SyncData);
            Assert.Equal(new[] { 20001UL, 24UL, 1UL }, new[] { data.ID, data.Length, data.LastSyncID });
            Assert.Equal(12, gpd.GetSetting((IDs)1).Data);
            Assert.Equal(22, gpd.GetSetting((IDs)2).Data);
            Assert.Equal("Hello", gpd.GetStringByID((IDs)StringId));
            // The list's surplus 8 bytes are the only free block.
            FreeSpaceEntry free = Assert.Single(gpd.FreeSpaceEntries);
            Assert.Equal(new[] { list.Offset + 16, 8u }, new[] { free.Offset, free.Length });
            // The second sync adds to the same list instead of creating another.
            Assert.True(gpd.GetSetting((IDs)2).ChangeSetting(SyncType.Server));
            gpd.Close();

            gpd = new GPD(path, 1);
            Assert.Equal(new long[] { 1, 1, 2, 2 }, Records(Assert.Single(gpd.xSyncList)));
            Assert.Equal(2UL, Assert.Single(gpd.SyncData).LastSyncID);
            Assert.Equal("Hello", gpd.GetStringByID((IDs)StringId));
            gpd.Close();

            // With one entry slot left there is no room for both, so the first sync fails and the
            // table keeps within its slots.
            File.WriteAllBytes(path, Build(Hello()));
            gpd = new GPD(path, 1);
            // With the string entry, 7 of the 8 slots are used, and a first sync needs two more,
            // for the list and the data.
            for (int i = 1; i <= 6; i++)
            {
                Assert.True(gpd.AddSetting((IDs)i, i, false, SyncType.None));
            }
            Assert.False(gpd.GetSetting((IDs)1).ChangeSetting(SyncType.Server));
            gpd.Close();

            gpd = new GPD(path, 1);
            // The failed sync leaves all six settings in place.
            Assert.Equal(6, gpd.Settings.Length);
            gpd.Close();
            File.Delete(path);
        }

        [Fact]
        public void EraseKeepsOnlyTheTitleImageAndDropsTheSettings()
        {
            // An achievement sync list of two records is emptied in place.
            string path = Sample(E(NameSpaces.Achievement, 10002, Longs(5, 1, 6, 2)));
            var gpd = new GPD(path, 1);
            // The erase removes this added image too.
            Assert.True(gpd.AddImage(Image.FromStream(new MemoryStream(Png(Color.Blue))), 7, false));
            Assert.True(gpd.EraseGPD());
            gpd.Close();

            gpd = new GPD(path, 1);
            Assert.Equal(32768UL, Assert.Single(gpd.Images).ID);
            Assert.Empty(gpd.Settings);
            Assert.Equal("Hello", gpd.GetStringByID((IDs)StringId));
            gpd.Close();
            File.Delete(path);
        }

        static void Stops(int number, Action action)
        {
            // Spaces around the number keep it from matching inside a longer one, for example 3211
            // inside 32112.
            Assert.Contains(" " + number + " ", Assert.Throws<NotSupportedException>(action).Message);
        }

        [Fact]
        public void HiddenValuePathsStopWithTheirNumber()
        {
            // Achievement and title records read hidden layout values while the file is parsed.
            Stops(32112, () => new GPD(new List<byte>(Build(E(NameSpaces.Achievement, 5, new byte[64]))), 1));
            Stops(33716, () => new GPD(new List<byte>(Build(E(NameSpaces.Title, 5, new byte[64]))), 1));
            // An empty GPD is enough to reach the stop.
            Stops(33556, () => new DashGPD(new MemoryStream(Build())));
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                Stops(29292, () => new Socks5Proxy(socket, "user", "pass").Connect("proxy.invalid", 21));
            }
            // BackupFile wraps every failure in a plain Exception carrying the message.
            Exception backup = Assert.Throws<Exception>(() => FileAndFolder.BackupFile("x.sav"));
            Assert.Contains(" 25814 ", backup.Message);
            Stops(25987, () => new WriteBookmark("a", "b").Write("name", 1, 2));
        }
    }
}
