using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Dark_Souls_II_Save_Editor;
using Dark_Souls_II_Save_Editor.Controls;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls.UI;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    /// <summary>
    /// Builds a BND4 save in memory and checks how MainFile reads it, edits it and writes it back.
    /// </summary>
    public class ModelTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        static readonly string Resource1 = Path.Combine(Data, "resource1.dat");
        static readonly string Resource2 = Path.Combine(Data, "resource2.dat");
        const int SlotSize = 0x400;

        // A character entry: name, level at 0x28, Vigor at 0x34, a Dagger as first weapon, and
        // five Lifegems in the inventory (offsets from the table in SaveSlot).
        static byte[] Character(string name, int level, short vigor)
        {
            // Entries are exactly SlotSize (0x400) bytes long. Unwritten bytes stay zero, so the
            // name needs no terminator of its own.
            var d = new byte[SlotSize];
            // Encoding.Unicode is little-endian UTF-16, so "Vendrick" fills bytes 0 to 15.
            Encoding.Unicode.GetBytes(name).CopyTo(d, 0);
            BitConverter.GetBytes(level).CopyTo(d, 0x28);
            BitConverter.GetBytes(vigor).CopyTo(d, 0x34);
            // 1000000 is read back as the Dagger in the first weapon slot.
            BitConverter.GetBytes(1000000).CopyTo(d, 0x50);
            BitConverter.GetBytes(1).CopyTo(d, 0x54);
            BitConverter.GetBytes(1).CopyTo(d, 0x1A0);
            // 50010000 with quantity 5 at 0x1A8 is read back as five Lifegems, the only inventory
            // item.
            BitConverter.GetBytes(50010000).CopyTo(d, 0x1A4);
            BitConverter.GetBytes(5).CopyTo(d, 0x1A8);
            return d;
        }

        // A BND4 container: two characters and a short entry that holds none. Returns the data
        // offset of each entry through offsets.
        static byte[] BuildSave(out int[] offsets)
        {
            string[] names = { "USER_DATA000", "USER_DATA001", "USER_DATA010" };
            // The third entry is only 0x60 bytes, so it yields no slot. Slots holds just the two
            // characters.
            byte[][] data = { Character("Aldia", 12, 9), Character("Vendrick", 150, 40), new byte[0x60] };
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            int n = names.Length, nameAt = 0x40 + n * 0x20;
            // Each name is 12 characters, stored as UTF-16 with a terminator: (12 + 1) * 2 = 26
            // bytes. With nameAt = 0x40 + 3 * 0x20 = 0xA0, dataAt = 160 + 78 = 238.
            int dataAt = nameAt + names.Sum(s => (s.Length + 1) * 2);
            w.Write(Encoding.ASCII.GetBytes("BND4")); w.Write(0); w.Write(0); w.Write(n);
            // 0x40 is where the entry table starts and 0x20 is the size of one entry record;
            // dataAt is where entry data begins.
            w.Write(0x40L); w.Write(Encoding.ASCII.GetBytes("00000001")); w.Write(0x20L); w.Write((long)dataAt);
            w.Write((byte)1); w.Write((byte)0x74); w.Write((short)0); w.Write(0); w.Write(0L);
            offsets = new int[n];
            for (int i = 0, name = nameAt, at = dataAt; i < n; i++)
            {
                offsets[i] = at;
                // 4 + 4 + 8 + 4 + 4 + 8 = 32 bytes, matching the 0x20 record size written in the
                // header.
                w.Write(0x50); w.Write(-1); w.Write((long)data[i].Length); w.Write(at); w.Write(name); w.Write(0L);
                // Name offsets advance by the UTF-16 length plus terminator, in the same order the
                // names are written at the end.
                name += (names[i].Length + 1) * 2;
                at += data[i].Length;
            }
            foreach (string s in names) w.Write(Encoding.Unicode.GetBytes(s + "\0"));
            foreach (byte[] d in data) w.Write(d);
            return ms.ToArray();
        }

        static string WriteSave(byte[] bytes)
        {
            // GetTempFileName creates the empty file, which is then overwritten in full.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            return path;
        }

        static MainFile Open(string path)
        {
            return new MainFile(path, Resource1, Resource2, MainFile.ConsoleType.PC, new Progressor());
        }

        [Fact]
        public void OpensBothCharactersAndSavesAChangedStatLeavingTheOtherSlot()
        {
            byte[] before = BuildSave(out int[] offsets);
            string path = WriteSave(before);
            MainFile file = Open(path);

            Assert.Equal(new[] { "Aldia", "Vendrick" }, file.Slots.Select(s => s.PlayerName));
            Assert.Equal(new[] { 12, 150 }, file.Slots.Select(s => s.BaseLevel));
            Assert.Equal("Dagger", file.Slots[0].Equipment.Weapons[0].Name);
            ItemEntry gems = file.Slots[0].Inventory.Items.Single();
            Assert.Equal(new object[] { "Lifegem", 5 }, new object[] { gems.Name, gems.Quantity });
            Assert.False(file.HasChanges);

            file.Slots[0].Vigor = 33;
            gems.Quantity = 7;
            Assert.True(file.HasChanges);
            // Save reports through FileActionHandler; capturing the action shows Saved was raised.
            FileMain.FileAction? raised = null;
            file.FileActionHandler = (sender, action) => raised = action;
            file.Save();
            Assert.Equal(FileMain.FileAction.Saved, raised);
            Assert.False(file.HasChanges);

            MainFile reopened = Open(path);
            Assert.Equal(33, reopened.Slots[0].Vigor);
            Assert.Equal(7, reopened.Slots[0].Inventory.Items[0].Quantity);
            Assert.Equal(40, reopened.Slots[1].Vigor);
            byte[] after = File.ReadAllBytes(path);
            // Saving rewrites in place, so the file keeps its length and offsets stay comparable
            // byte by byte.
            Assert.Equal(before.Length, after.Length);
            // Only bytes of the first character's entry changed.
            Assert.All(Enumerable.Range(0, before.Length).Where(i => before[i] != after[i]),
                i => Assert.InRange(i, offsets[0], offsets[0] + SlotSize - 1));
            File.Delete(path);
        }

        static T Field<T>(object owner, string name)
        {
            // Reaches private designer fields of the control, which have no public accessor.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void TheFileWidePagesTakeTheLoadedContainerAndFile()
        {
            string path = WriteSave(BuildSave(out int[] offsets));
            MainFile file = Open(path);

            var objects = new AllObjects();
            var list = Field<RadListView>(objects, "radListView1");
            // Typed before a file is loaded, a search finds nothing.
            Field<RadTextBox>(objects, "radTextBoxControl1").Text = "data";
            Assert.Empty(list.Items);
            Field<RadTextBox>(objects, "radTextBoxControl1").Text = "";
            objects.ViewBNDS(file.Bnd4, null);
            Assert.Equal(new[] { "USER_DATA000", "USER_DATA001", "USER_DATA010" }, list.Items.Select(i => i.Text));
            // "data 01" keeps USER_DATA010 but not USER_DATA001, though both contain "data" and
            // "01".
            objects.ViewBNDS(file.Bnd4, "data 01");
            Assert.Equal("USER_DATA010", list.Items.Single().Text);
            // Clearing the search box lists every entry again.
            var search = Field<RadTextBox>(objects, "radTextBoxControl1");
            search.Text = "data 01";
            search.Text = "";
            Assert.Equal(new[] { "USER_DATA000", "USER_DATA001", "USER_DATA010" }, list.Items.Select(i => i.Text));
            // A search typed while the list is being filled replaces that listing.
            objects.CreateControl();
            objects.BeginInvoke((Action)(() => search.Text = "data 01"));
            objects.ViewBNDS(file.Bnd4, null);
            Assert.Equal("USER_DATA010", list.Items.Single().Text);

            // Import refuses data of another size; accepted data is what the slot then reads.
            var entries = file.Bnd4.Files;
            var second = new MemoryStream();
            // Entry 1's raw bytes are the right size to import into entry 0.
            entries[1].Save(second);
            // 10 bytes differs from the 0x400-byte entry, so the import is refused.
            Assert.False(entries[0].Load(new byte[10]));
            Assert.True(entries[0].Load(second.ToArray()));
            Assert.Equal("Vendrick", file.Slots[0].PlayerName);
            Assert.True(file.HasChanges);

            var add = new AddDBItemControl();
            add.LoadInstance(file);
            // Ammo's category 16 is at or past CATEGORY_ARROWS, so it is left out.
            Assert.Equal(new[] { "Weapon", "Armor", "Ring", "Item", "Material", "Spell" },
                Field<RadDropDownList>(add, "cboItemType").Items.Select(i => i.Text));
            File.Delete(path);
        }

        [Theory]
        [InlineData(true, "does not start with a BND4 header")]
        [InlineData(false, "cut short")]
        public void ADamagedFileGivesItsMessage(bool wrongMagic, string message)
        {
            byte[] bytes = BuildSave(out int[] offsets);
            // Turns the magic into "BND3".
            if (wrongMagic) bytes[3] = (byte)'3';
            else Array.Resize(ref bytes, offsets[1] + 10);
            string path = WriteSave(bytes);
            var e = Assert.Throws<InvalidDataException>(() => Open(path));
            Assert.Contains(message, e.Message);
            File.Delete(path);
        }
    }
}
