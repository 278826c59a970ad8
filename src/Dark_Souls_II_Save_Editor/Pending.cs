// What the files under src/Dark_Souls_II_Save_Editor call of types that belong to other issues (the
// save model, the FTP page, the USB drive and STFS package types, the character page helpers), with
// only the members called. Each body throws NotSupportedException until its real type lands; then
// delete that type's group here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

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
