namespace Dark_Souls_II_Save_Editor.Tools
{
    using System.Collections.Generic;
    using Dark_Souls_II_Save_Editor.Controls;
    using Dark_Souls_II_Save_Editor.SaveStuff;

    /// <summary>
    /// What the equipment page asks of the program around it: the items a slot can be given, and
    /// the records of the character it shows.
    /// </summary>
    public class EquipmentManager
    {
        private readonly EquipmentUI owner;

        public EquipmentManager(EquipmentUI owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The program the page is shown in.
        /// </summary>
        public Host HostedApplication
        {
            get { return new Host(); }
        }

        /// <summary>
        /// Every equipment record of the page's character, in the order the entry holds them.
        /// </summary>
        public ItemEntry[] GetItemEntries()
        {
            Equipment equipment = owner.SlotInstance.Equipment;
            List<ItemEntry> entries = new List<ItemEntry>();
            entries.AddRange(equipment.Weapons);
            entries.AddRange(equipment.Armor);
            entries.AddRange(equipment.Talismans);
            entries.AddRange(new[]
            {
                equipment.PrimaryGear1, equipment.PrimaryGear2, equipment.PrimaryGear3,
                equipment.PrimaryGear4, equipment.PrimaryGear5, equipment.PrimaryGear6,
                equipment.QuickItem1, equipment.QuickItem2, equipment.QuickItem3, equipment.QuickItem4,
                equipment.Ammo1, equipment.Ammo2, equipment.Ammo3, equipment.Ammo4
            });
            return entries.ToArray();
        }

        /// <summary>
        /// Marks the item a slot held before a new choice as equipped or not.
        /// </summary>
        public void PresetEquipmentUI(ItemEntry entry, bool equipped)
        {
            entry.Equipped = equipped;
        }

        public class Host
        {
            /// <summary>
            /// The file open in the main window.
            /// </summary>
            public SaveData SaveDataManager
            {
                get { return new SaveData(MainForm.Mainpage.OpenFile); }
            }
        }

        public class SaveData
        {
            private readonly MainFile file;

            internal SaveData(MainFile file)
            {
                this.file = file;
            }

            /// <summary>
            /// The items the current character's slots are chosen from: the file's item database.
            /// </summary>
            public ItemEntry[] CurrentCharacter
            {
                get { return file.Database.Items; }
            }
        }
    }
}
