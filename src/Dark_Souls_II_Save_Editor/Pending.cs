// What the files under src/Dark_Souls_II_Save_Editor call of types that belong to other issues (the
// save model, the FTP page, the USB drive and STFS package types, the character page helpers), with
// only the members called. Each body throws NotSupportedException until its real type lands; then
// delete that type's group here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

// ---- issue 4: the save model ----

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    public class MainFile
    {
        public enum ConsoleType { PC, PS3 }

        public MainFile(string path, string resourceFile1, string resourceFile2, ConsoleType console, Progressor progress) { throw new NotSupportedException(); }
        public MainFile(FTPSaveInfo save, string localPath, string resourceFile1, string resourceFile2, Progressor progress) { throw new NotSupportedException(); }
        public MainFile(NorveTor.Fatx.FileEntry file, string resourceFile1, string resourceFile2, Progressor progress) { throw new NotSupportedException(); }

        public Controls.FileMain.FileActionArg FileActionHandler;
        public Progressor Progress { get { throw new NotSupportedException(); } }
        public SaveSlot[] Slots { get { throw new NotSupportedException(); } }
        public bool HasChanges { get { throw new NotSupportedException(); } }
        public void Save() { throw new NotSupportedException(); }
        public ItemTypeInstance[] itemCache { get { throw new NotSupportedException(); } }
        public Database Database { get { throw new NotSupportedException(); } }
        public ItemEntry[] ItemDatabase { get { throw new NotSupportedException(); } }
        public SaveSlot Character { get { throw new NotSupportedException(); } }
        public BND4.MainBnd4 Bnd4 { get { throw new NotSupportedException(); } }
    }

    public class Database
    {
        public ItemEntry[] Items { get { throw new NotSupportedException(); } }
    }

    public class SaveSlot
    {
        public enum Class { }
        public enum Gender { }

        public string PlayerName { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public Class StartClass { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public Gender Sex { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Vigor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Endurance { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Vitality { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Attunement { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Strength { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Dexterity { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Adaptability { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Intelligence { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int Faith { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int BaseLevel { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int SoulsTotal { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int PlayTimeSeconds { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int SecondaryLevel { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int MultiplayMax { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public Equipment Equipment { get { throw new NotSupportedException(); } }
        public Inventory Inventory { get { throw new NotSupportedException(); } }
    }

    public class Inventory
    {
        public ItemEntry[] Items { get { throw new NotSupportedException(); } }
    }

    public class Equipment
    {
        public ItemEntry[] Weapons { get { throw new NotSupportedException(); } }
        public ItemEntry[] Armor { get { throw new NotSupportedException(); } }
        public ItemEntry[] Talismans { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear1 { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear2 { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear3 { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear4 { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear5 { get { throw new NotSupportedException(); } }
        public ItemEntry PrimaryGear6 { get { throw new NotSupportedException(); } }
        public ItemEntry QuickItem1 { get { throw new NotSupportedException(); } }
        public ItemEntry QuickItem2 { get { throw new NotSupportedException(); } }
        public ItemEntry QuickItem3 { get { throw new NotSupportedException(); } }
        public ItemEntry QuickItem4 { get { throw new NotSupportedException(); } }
        public ItemEntry Ammo1 { get { throw new NotSupportedException(); } }
        public ItemEntry Ammo2 { get { throw new NotSupportedException(); } }
        public ItemEntry Ammo3 { get { throw new NotSupportedException(); } }
        public ItemEntry Ammo4 { get { throw new NotSupportedException(); } }
    }

    public class LegitStats
    {
        public LegitStats(SaveSlot slot, Controls.PlayerStatus owner) { throw new NotSupportedException(); }
    }

    public class ItemEntry
    {
        public string Name { get { throw new NotSupportedException(); } }
        public string DisplayName { get { throw new NotSupportedException(); } }
        public string GetDisplayName(bool value) { throw new NotSupportedException(); }
        public uint ID { get { throw new NotSupportedException(); } }
        public uint ItemId { get { throw new NotSupportedException(); } }
        public int Quantity { get; set; }
        public bool Equipped { get; set; }
        public ItemEntry Previous { get; set; }
        public bool Selected { get; set; }
        public long Category { get; set; }
        public Parameters.ItemParameter Parameters { get { throw new NotSupportedException(); } }
        public string ItemName { get; set; }
        public int MaxCount { get; set; }
        public int ItemCount { get; set; }
        public string ItemDesc { get; set; }
        public string ItemDescription { get { throw new NotSupportedException(); } }
        public uint Index { get; set; }
        public ItemTypeInstance TypeInstance { get; set; }
        public Stream ImageStream { get; set; }
        public Image ItemImage { get { throw new NotSupportedException(); } }
        public bool IsWeapon { get { throw new NotSupportedException(); } }
        public void SetDefaultQuantity() { throw new NotSupportedException(); }
        public string GetGame() { throw new NotSupportedException(); }
        public string GetName() { throw new NotSupportedException(); }
    }

    public class ItemTypeInstance
    {
        public enum InstanceEntryType { Weapon, Rune, Ash, Bolt, Arrow }

        public uint ItemType { get; set; }
        public uint ItemId { get; set; }
        public InstanceEntryType TypeOfItemInstance { get { throw new NotSupportedException(); } }
        public uint StartID { get { throw new NotSupportedException(); } }
        public uint EndID { get { throw new NotSupportedException(); } }
        public uint MinID { get { throw new NotSupportedException(); } }
        public uint MaxID { get { throw new NotSupportedException(); } }
        public SaveStuff.ItemType Type { get { throw new NotSupportedException(); } }
        public uint Category { get { throw new NotSupportedException(); } }
        public static ItemTypeInstance FromCategory(ItemTypeInstance[] types, long category) { throw new NotSupportedException(); }
    }

    public enum ItemType { Item, Material, Ammo, CATEGORY_ARROWS, CATEGORY_SOULS, CATEGORY_RESTOREFP, CATEGORY_SCROLLSORDERS }
}

namespace Dark_Souls_II_Save_Editor.SaveStuff.PropertyDescriptors
{
}

namespace Dark_Souls_II_Save_Editor.BND4
{
    public class MainBnd4
    {
        public IEnumerable<BndEntry> Files { get { throw new NotSupportedException(); } }
    }

    public class BndEntry
    {
        public string Path { get { throw new NotSupportedException(); } }
        public long Size { get { throw new NotSupportedException(); } }
        public bool Save(Stream output) { throw new NotSupportedException(); }
        public bool Load(byte[] data) { throw new NotSupportedException(); }
    }
}

namespace Dark_Souls_II_Save_Editor.Parameters
{
    public class ItemParameter
    {
        public int Ammos { get { throw new NotSupportedException(); } }
    }

    public class SpellParameter
    {
        public short Quantity { get; set; }
        public short Level { get; set; }
        public int Index { get; set; }
        public object Effects { get { throw new NotSupportedException(); } }
    }
}

// ---- issue 5: the character page helpers ----

namespace Dark_Souls_II_Save_Editor.Forms
{
    public class Set_Quantity : Telerik.WinControls.UI.RadForm
    {
        public Set_Quantity(SaveStuff.ItemEntry entry, SaveStuff.ItemTypeInstance type) { throw new NotSupportedException(); }
    }
}

namespace Dark_Souls_II_Save_Editor.Util
{
}

namespace Dark_Souls_II_Save_Editor.Tools
{
    using Dark_Souls_II_Save_Editor.SaveStuff;

    public static class GameSettings
    {
        public static int TileMenuEntryShowText { get { throw new NotSupportedException(); } }
        public static int TileMenuImageLayout { get { throw new NotSupportedException(); } }
        public static int TileShapeMode { get { throw new NotSupportedException(); } }
    }

    public class RandomShapes
    {
        public Telerik.WinControls.ElementShape Roundrectangle(int width, int height) { throw new NotSupportedException(); }
    }

    public class Reference
    {
        public string Item_Name(ItemEntry entry) { throw new NotSupportedException(); }
        public string Item_Name(ItemEntry entry, string text, string name) { throw new NotSupportedException(); }
    }

    public partial class References
    {
        public class ItemImages
        {
            public Image Lookup(ItemEntry entry, bool value) { throw new NotSupportedException(); }
        }
    }

    public class EquipmentManager
    {
        public EquipmentManager(Controls.EquipmentUI owner) { throw new NotSupportedException(); }
        public Host HostedApplication { get { throw new NotSupportedException(); } }
        public ItemEntry[] GetItemEntries() { throw new NotSupportedException(); }
        public void PresetEquipmentUI(ItemEntry entry, bool value) { throw new NotSupportedException(); }

        public class Host
        {
            public SaveData SaveDataManager { get { throw new NotSupportedException(); } }
        }

        public class SaveData
        {
            public ItemEntry[] CurrentCharacter { get { throw new NotSupportedException(); } }
        }
    }
}

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class InventoryFilterContext
    {
        public SaveStuff.ItemTypeInstance ItemType { get; set; }
        public InventoryViewer Owner { get; set; }
        public bool MatchesPrimaryRange(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
        public bool MatchesSecondaryRange(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
    }

    public partial class EquipmentUI
    {
        private static class RefreshedEquipmentMenu
        {
            public static int RightHand1 { get { throw new NotSupportedException(); } }
        }
    }
}

namespace Dark_Souls_II_Save_Editor
{
    public static class ItemIdentity
    {
        public static long GetId(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
    }

    public static class ImageUtilities
    {
        public static Image ImageFromBytes(SaveStuff.ItemEntry entry, bool value) { throw new NotSupportedException(); }
    }

    public static class ObjectExtensions
    {
        public static T AsType<T>(this object value) where T : class { throw new NotSupportedException(); }
    }
}
