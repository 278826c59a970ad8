using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor;
using Dark_Souls_II_Save_Editor.Controls;
using Dark_Souls_II_Save_Editor.Forms;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class PagesTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        /// <summary>
        /// Static is included so BuildSave, a private static method of ModelTests, can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Any).Invoke(owner, args);
        }

        static List<string> CatchMessages()
        {
            var shown = new List<string>();
            // Message boxes are recorded instead of shown and always answer OK, so tests run
            // without blocking.
            RadMessageBox.ShowHandler = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.OK; };
            return shown;
        }

        /// <summary>The save ModelTests builds, opened with the Data files (or other item types).</summary>
        static MainFile Open(string resource2 = null)
        {
            string path = Path.GetTempFileName();
            // The one-element array takes BuildSave's out parameter; the offsets are not needed
            // here.
            File.WriteAllBytes(path, (byte[])typeof(ModelTests).GetMethod("BuildSave", Any).Invoke(null, new object[1]));
            return new MainFile(path, Path.Combine(Data, "resource1.dat"), resource2 ?? Path.Combine(Data, "resource2.dat"), MainFile.ConsoleType.PC, new Progressor());
        }

        /// <summary>A shown main window given the file as FileMain hands on a loaded one.</summary>
        static MainForm Loaded(MainFile file)
        {
            var form = new MainForm();
            form.Show();
            // Calls the private handler the same way FileMain does after loading a file.
            Call(form, "FileMain_OnMainFileChange", file, FileMain.FileAction.Loaded);
            return form;
        }

        static TabPage Tab(MainForm form, string title)
        {
            var tabs = form.Controls.OfType<TabControl>().Single();
            // Pages are built when their tab is selected, so selecting one is what opens it.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == title);
            return tabs.SelectedTab;
        }

        static ItemEntry Item(uint id, string name, int max)
        {
            return new ItemEntry { ID = id, Name = name, MaxCount = max };
        }

        static void Choose(RadListView list, string text)
        {
            list.Items.Single(i => i.Text == text).Selected = true;
        }

        [Fact]
        public void ItemEquiperListsTheTypesRangeNarrowsBySearchAndTakesAQuantity()
        {
            // The Item range 50000000 to 59999999 takes Lifegem and Divine Blessing, the upper
            // bound included. Dagger and Titanite Shard fall outside.
            ItemEntry dagger = Item(1000000, "Dagger", 1), gem = Item(50000000, "Lifegem", 99), blessing = Item(59999999, "Divine Blessing", 5);
            ItemEntry[] db = { dagger, gem, blessing, Item(60000000, "Titanite Shard", 99) };
            // Set_Quantity is answered from the idle loop of its modal dialog: Cancel first, then 3.
            var answers = new Queue<decimal?>(new decimal?[] { null, 3 });
            var answered = new HashSet<Form>();
            // Idle fires repeatedly while a modal dialog waits. Adding each form to answered
            // ensures it is answered only once, taking the next queued reply; null means Cancel.
            EventHandler answer = (s, e) =>
            {
                foreach (Set_Quantity q in Application.OpenForms.OfType<Set_Quantity>().Where(answered.Add).ToArray())
                {
                    decimal? n = answers.Count > 0 ? answers.Dequeue() : null;
                    if (n.HasValue) Field<RadSpinEditor>(q, "Spin_Quantity").Value = n.Value;
                    Field<RadButton>(q, n.HasValue ? "Button_OK" : "Button_Cancel").PerformClick();
                }
            };
            Application.Idle += answer;
            try
            {
                var items = new ItemTypeInstance { Type = ItemType.Item, StartID = 50000000, EndID = 59999999 };
                using (var equiper = new ItemEquiper(db, items))
                {
                    equiper.Show();
                    var list = Field<RadListView>(equiper, "ItemListView");
                    Assert.Equal(new[] { "[No Item]", "Lifegem", "Divine Blessing" }, list.Items.Select(i => i.Text));
                    // A stray ")" still matches, and "[No Item]" always stays in the list.
                    Field<RadTextBox>(equiper, "TextBox_Search").Text = "Divine)";
                    Assert.Equal(new[] { "[No Item]", "Divine Blessing" }, list.Items.Select(i => i.Text));
                    // "(Search)" is the placeholder text.
                    Field<RadTextBox>(equiper, "TextBox_Search").Text = "(Search)";
                    // A click on the placeholder clears it.
                    typeof(Control).GetMethod("OnClick", Any).Invoke(Field<RadTextBox>(equiper, "TextBox_Search"), new object[] { EventArgs.Empty });
                    Assert.Equal("", Field<RadTextBox>(equiper, "TextBox_Search").Text);

                    // Cancelled: the default quantity is taken back and the chooser stays open.
                    Choose(list, "Lifegem");
                    Assert.Equal(new object[] { gem, 0, DialogResult.None }, new object[] { equiper.SelectedItem, gem.Quantity, equiper.DialogResult });
                    Choose(list, "Divine Blessing");
                    Assert.Equal(new object[] { blessing, 3, DialogResult.OK }, new object[] { equiper.SelectedItem, blessing.Quantity, equiper.DialogResult });
                }
                // A weapon is chosen at once, without a quantity.
                using (var equiper = new ItemEquiper(db, new ItemTypeInstance { Type = ItemType.Weapon, StartID = 1000000, EndID = 9999999 }))
                {
                    equiper.Show();
                    Choose(Field<RadListView>(equiper, "ItemListView"), "Dagger");
                    Assert.Equal(new object[] { dagger, DialogResult.OK }, new object[] { equiper.SelectedItem, equiper.DialogResult });
                }
                // Two Set_Quantity dialogs in all: cancelled and 3. The weapon asked for none.
                Assert.Equal(2, answered.Count);
            }
            finally
            {
                // Application.Idle is static; leaving the handler attached would answer dialogs in
                // other tests.
                Application.Idle -= answer;
            }
        }

        [Fact]
        public void AddItemPageAddsToTheLoadedFilesDatabaseAndRefusesAnEmptyName()
        {
            var shown = CatchMessages();
            MainFile file = Open();
            using (MainForm form = Loaded(file))
            {
                var add = (AddDBItemControl)Tab(form, "Add Item").Controls[0];
                // An item whose ID equals the quantity chosen below is no reason to refuse.
                file.Database.Items = file.Database.Items.Concat(new[] { Item(5, "Pebble", 1) }).ToArray();
                int count = file.Database.Items.Length;
                Field<RadTextBox>(add, "txtItemName").Text = "";
                Field<RadSpinEditor>(add, "numQuantity").Value = 5;
                // Index 3 is "Item" in Weapon, Armor, Ring, Item, Material, Spell.
                Field<RadDropDownList>(add, "cboItemType").SelectedIndex = 3;
                Field<RadTextBox>(add, "txtItemDesc").Text = "Heals over time.";
                var button = Field<RadButton>(add, "butAddItem");
                button.PerformClick();
                Assert.Equal(new[] { "You must enter a name." }, shown);
                Assert.Equal(count, file.Database.Items.Length);

                Field<RadTextBox>(add, "txtItemName").Text = "Estus Flask";
                button.PerformClick();
                Assert.Single(shown);
                ItemEntry added = file.Database.Items.Last();
                // The Item type's category 3 is stored as 7, as the page adds 4.
                Assert.Equal(new object[] { count + 1, "Estus Flask", "Heals over time.", 5, (uint)count, 7u },
                    new object[] { file.Database.Items.Length, added.Name, added.ItemDescription, added.MaxCount, added.Index, added.Category });
                Assert.NotNull(added.ItemImage);

                // The quantity may be 1 or the maximum.
                foreach (decimal quantity in new[] { 1m, Field<RadSpinEditor>(add, "numQuantity").Maximum })
                {
                    Field<RadSpinEditor>(add, "numQuantity").Value = quantity;
                    button.PerformClick();
                    Assert.Equal((int)quantity, file.Database.Items.Last().MaxCount);
                }
                Assert.Single(shown);
                // Three items are added: Estus Flask, then quantity 1, then the maximum.
                Assert.Equal(count + 3, file.Database.Items.Length);
            }

            // A type whose only ID the Lifegem takes is full.
            string types = Path.GetTempFileName();
            // Replaces the Item type line with a one-ID range, 50010000 to 50010000, so no free ID
            // remains.
            File.WriteAllLines(types, File.ReadAllLines(Path.Combine(Data, "resource2.dat")).Select(l => l.StartsWith("Item\t") ? "Item\t50010000\t50010000\t3\tNone" : l));
            file = Open(types);
            using (MainForm form = Loaded(file))
            {
                var add = (AddDBItemControl)Tab(form, "Add Item").Controls[0];
                int count = file.Database.Items.Length;
                Field<RadTextBox>(add, "txtItemName").Text = "Estus Flask";
                Field<RadDropDownList>(add, "cboItemType").SelectedIndex = 3;
                Field<RadTextBox>(add, "txtItemDesc").Text = "Heals over time.";
                Field<RadButton>(add, "butAddItem").PerformClick();
                Assert.Equal("Can't add this item because that particular subsection is at its max size.", shown.Last());
                Assert.Equal(count, file.Database.Items.Length);
            }
        }

        [Fact]
        public void AChosenCharacterIsTheFilesAndEachCharacterPageStopsAtItsHiddenValue()
        {
            var shown = CatchMessages();
            MainFile file = Open();
            using (MainForm form = Loaded(file))
            {
                // SlotChanged is private; the slot it is given becomes the file's Character.
                Call(Field<FileMain>(form, "fileMain"), "SlotChanged", file.Slots[1]);
                Assert.Same(file.Slots[1], file.Character);
                foreach (string title in new[] { "Character", "Equipment", "Inventory", "Item Parameters", "Spell" })
                    Assert.Empty(Tab(form, title).Controls);
                // One message for each of the five pages, in the order they were selected.
                Assert.Equal(new[] { 36122, 1400, 6690, 7280, 8544 }.Select(n => "Hidden value " + n + " is not in this source."), shown);
                Assert.NotEmpty(Tab(form, "Add Item").Controls);
            }
            // Given a file by itself, the inventory lists its first type and stops at the captions.
            var e = Assert.Throws<NotSupportedException>(() => new InventoryViewer().CurrentSave = file);
            Assert.Contains("5798", e.Message);
        }
    }
}
