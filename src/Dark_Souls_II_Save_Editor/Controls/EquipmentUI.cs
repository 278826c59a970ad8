/*
 * Shows a save slot's equipped items as tiles in several Telerik panoramas: weapons, armor,
 * talismans, primary gear, quick items and ammo. The constructor builds the control tree and then
 * applies the dark theme to it. LoadEquipments stores the slot and builds item-type descriptors
 * from values read through ResourceReader. It then passes each tile, with its matching entry from
 * the slot's Equipment, to SetTileItem. Tiles are reached by position in each panorama's Items and
 * cast to RadTileElement, so their order must match the indices used.
 */
using System.Windows.Forms;
using App.Holders;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public partial class EquipmentUI : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutRoot;
        /// <summary>
        /// Holds the weapon tiles. LoadEquipments uses one index both for Items here and for
        /// Equipment.Weapons, so tile order must follow the order of the list.
        /// </summary>
        private RadPanorama panorama;
        private RadTileElement weaponTile1;
        private RadTileElement weaponTile2;
        private RadTileElement weaponTile3;
        private RadTileElement weaponTile4;
        private RadTileElement weaponTile5;
        private RadTileElement weaponTile6;
        private RadTileElement weaponTile7;
        private RadTileElement weaponTile8;
        private RadTileElement weaponTile9;
        private RadTileElement weaponTile10;
        private RadTileElement weaponTile11;
        private RadTileElement weaponTile12;
        private RadTileElement weaponTile13;
        private RadTileElement weaponTile14;
        private RadPanel weaponPanel;
        private TableLayoutPanel weaponLayout;
        private PictureBox weaponPicture;
        private RadPanorama primaryGearPanorama;
        private RadTileElement primaryGearTile1;
        private RadTileElement primaryGearTile2;
        private RadTileElement primaryGearTile3;
        private RadTileElement primaryGearTile4;
        private RadTileElement primaryGearTile5;
        private RadTileElement primaryGearTile6;
        private PictureBox gearPicture;
        /// <summary>
        /// Holds the armor tiles, indexed the same way as Equipment.Armor, so tile order must
        /// follow the order of that list.
        /// </summary>
        private RadPanorama armorPanorama;
        private RadTileElement armorTile1;
        private RadTileElement armorTile2;
        private RadTileElement armorTile3;
        private RadTileElement armorTile4;
        private RadTileElement armorTile5;
        private RadTileElement armorTile6;
        private RadTileElement armorTile7;
        private RadTileElement armorTile8;
        private RadTileElement armorTile9;
        private RadTileElement armorTile10;
        private RadPanorama ammoPanorama;
        private RadTileElement ammoTile1;
        private RadTileElement ammoTile2;
        private RadTileElement ammoTile3;
        private RadTileElement ammoTile4;
        private RadPanorama talismanPanorama;
        private RadTileElement talismanTile1;
        private RadTileElement talismanTile2;
        private RadTileElement talismanTile3;
        private RadTileElement talismanTile4;
        private RadPanorama quickItemPanorama;
        private RadTileElement quickItemTile1;
        private RadTileElement quickItemTile2;
        private RadTileElement quickItemTile3;
        private RadTileElement quickItemTile4;
        /// <summary>
        /// Backing field for SlotInstance; it is null until LoadEquipments runs.
        /// </summary>
        private SaveSlot currentSlot;

        public EquipmentUI()
        {
            InitializeComponent();
            // This runs after InitializeComponent so the tree it walks already holds the child
            // controls. Run earlier, it would find no child controls to theme.
            ThemeResolutionService.ApplyThemeToControlTree(this, Themes.VisualStudio2012DarkTheme.ThemeName);
        }

        /// <summary>
        /// Callers can read this, but only code inside the class can set it. LoadEquipments is the
        /// only place shown that assigns it.
        /// </summary>
        public SaveStuff.SaveSlot SlotInstance
        {
            get { return currentSlot; }
            private set { currentSlot = value; }
        }

        public void LoadEquipments(SaveSlot slot)
        {
            // The slot is stored first because the Equipment read below goes through SlotInstance.
            // A null slot makes that read throw NullReferenceException.
            this.SlotInstance = slot;

            // Each ItemTypeInstance pairs an ItemType with an ItemId. Both are read as signed ints
            // from ResourceReader and cast to uint, so a negative value wraps to a large unsigned
            // one: -1 becomes 4294967295.
            ItemTypeInstance gear_itype = new ItemTypeInstance();
            gear_itype.ItemType = (uint)ResourceReader.ReadInt32(944);
            gear_itype.ItemId = (uint)ResourceReader.ReadInt32(948);
            ItemTypeInstance talisman_itype = new ItemTypeInstance();
            talisman_itype.ItemType = (uint)ResourceReader.ReadInt32(960);
            talisman_itype.ItemId = (uint)ResourceReader.ReadInt32(964);
            ItemTypeInstance weapon_itype = new ItemTypeInstance();
            weapon_itype.ItemType = (uint)ResourceReader.ReadInt32(968);
            weapon_itype.ItemId = (uint)ResourceReader.ReadInt32(972);
            ItemTypeInstance armor_itype = new ItemTypeInstance();
            armor_itype.ItemType = (uint)ResourceReader.ReadInt32(976);
            armor_itype.ItemId = (uint)ResourceReader.ReadInt32(980);
            ItemTypeInstance ammo_itype = new ItemTypeInstance();
            ammo_itype.ItemType = (uint)ResourceReader.ReadInt32(984);
            ammo_itype.ItemId = (uint)ResourceReader.ReadInt32(988);
            // Each of the four quick-item slots gets its own descriptor. Gear, talismans and ammo
            // each share one descriptor across all their tiles.
            ItemTypeInstance quick1_itype = new ItemTypeInstance();
            quick1_itype.ItemType = (uint)ResourceReader.ReadInt32(992);
            quick1_itype.ItemId = (uint)ResourceReader.ReadInt32(996);
            ItemTypeInstance quick2_itype = new ItemTypeInstance();
            quick2_itype.ItemType = (uint)ResourceReader.ReadInt32(1000);
            quick2_itype.ItemId = (uint)ResourceReader.ReadInt32(1004);
            ItemTypeInstance quick3_itype = new ItemTypeInstance();
            quick3_itype.ItemType = (uint)ResourceReader.ReadInt32(1008);
            quick3_itype.ItemId = (uint)ResourceReader.ReadInt32(1012);
            ItemTypeInstance quick4_itype = new ItemTypeInstance();
            quick4_itype.ItemType = (uint)ResourceReader.ReadInt32(1016);
            quick4_itype.ItemId = (uint)ResourceReader.ReadInt32(1020);

            Equipment equipment = SlotInstance.Equipment;

            // Start, end and step all come from ResourceReader, and the end and step are re-read
            // on every pass. The step must be positive for the loop to end. The end must not
            // exceed the length of either Weapons or panorama.Items, or indexing throws.
            for (int i = ResourceReader.ReadInt32(1024); i < ResourceReader.ReadInt32(1032); i += ResourceReader.ReadInt32(1028)) // Weapons
            {
                // The same index i picks both the save entry and the tile, so entry i always lands
                // on tile i.
                ItemEntry itemEntry = equipment.Weapons[i];
                SetTileItem((RadTileElement)panorama.Items[i], itemEntry, weapon_itype);
            }

            // Bounds and step come from ResourceReader, as in the weapon loop, and need the same
            // positive step and in-range end, here for both Armor and armorPanorama.Items.
            for (int i = ResourceReader.ReadInt32(1036); i < ResourceReader.ReadInt32(1044); i += ResourceReader.ReadInt32(1040)) // Armor
            {
                ItemEntry itemEntry = equipment.Armor[i];
                SetTileItem((RadTileElement)armorPanorama.Items[i], itemEntry, armor_itype);
            }

            // The tile position and the talisman position come from separate reads. The pairing of
            // tile to talisman is therefore set by those values, not by a shared counter.
            SetTileItem((RadTileElement)talismanPanorama.Items[ResourceReader.ReadInt32(1048)], equipment.Talismans[ResourceReader.ReadInt32(1052)], talisman_itype);
            SetTileItem((RadTileElement)talismanPanorama.Items[ResourceReader.ReadInt32(1056)], equipment.Talismans[ResourceReader.ReadInt32(1060)], talisman_itype);
            SetTileItem((RadTileElement)talismanPanorama.Items[ResourceReader.ReadInt32(1064)], equipment.Talismans[ResourceReader.ReadInt32(1068)], talisman_itype);
            SetTileItem((RadTileElement)talismanPanorama.Items[ResourceReader.ReadInt32(1072)], equipment.Talismans[ResourceReader.ReadInt32(1076)], talisman_itype);

            // Primary gear, quick items and ammo come from named properties rather than lists.
            // Only the tile index is read from ResourceReader.
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1080)], equipment.PrimaryGear1, gear_itype);
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1084)], equipment.PrimaryGear2, gear_itype);
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1088)], equipment.PrimaryGear3, gear_itype);
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1092)], equipment.PrimaryGear4, gear_itype);
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1096)], equipment.PrimaryGear5, gear_itype);
            SetTileItem((RadTileElement)primaryGearPanorama.Items[ResourceReader.ReadInt32(1100)], equipment.PrimaryGear6, gear_itype);

            SetTileItem((RadTileElement)quickItemPanorama.Items[ResourceReader.ReadInt32(1104)], equipment.QuickItem1, quick1_itype);
            SetTileItem((RadTileElement)quickItemPanorama.Items[ResourceReader.ReadInt32(1108)], equipment.QuickItem2, quick2_itype);
            SetTileItem((RadTileElement)quickItemPanorama.Items[ResourceReader.ReadInt32(1112)], equipment.QuickItem3, quick3_itype);
            SetTileItem((RadTileElement)quickItemPanorama.Items[ResourceReader.ReadInt32(1116)], equipment.QuickItem4, quick4_itype);

            // Ammo is set last. If any earlier index is out of range or a cast fails, the
            // exception ends the method before this point, and the ammo tiles are not updated.
            SetTileItem((RadTileElement)ammoPanorama.Items[ResourceReader.ReadInt32(1120)], equipment.Ammo1, ammo_itype);
            SetTileItem((RadTileElement)ammoPanorama.Items[ResourceReader.ReadInt32(1124)], equipment.Ammo2, ammo_itype);
            SetTileItem((RadTileElement)ammoPanorama.Items[ResourceReader.ReadInt32(1128)], equipment.Ammo3, ammo_itype);
            SetTileItem((RadTileElement)ammoPanorama.Items[ResourceReader.ReadInt32(1132)], equipment.Ammo4, ammo_itype);
        }
    }
}
