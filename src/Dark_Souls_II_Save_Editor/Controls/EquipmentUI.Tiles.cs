/*
 * Draws equipment slots as tiles and handles clicks on them. SetTileItem stores a tile's entry and
 * slot type in its Tag, picks text, image and shape from GameSettings (or the empty-slot image),
 * and hooks the mouse handler. A left click on a filled tile shows the entry on the main page and,
 * for rune, ash, bolt and arrow slots, opens a quantity dialog and then redraws the tile. A right
 * click opens ItemEquiper; on OK it updates the flags of the chosen and previous entries, and for
 * weapons it redraws a run of tiles. GetItemCategory maps a slot type's ID range to a category
 * number.
 */
#region Imports

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Versioning;
using Dark_Souls_II_Save_Editor;
using Dark_Souls_II_Save_Editor.Forms;
using Dark_Souls_II_Save_Editor.Parameters;
using Dark_Souls_II_Save_Editor.SaveStuff;

using System.Media;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Dark_Souls_II_Save_Editor.Tools;
using App.Holders;

#endregion

namespace Dark_Souls_II_Save_Editor.Controls
{
    public partial class EquipmentUI : UserControl
    {
        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when called through Dispose(), so the designer components
            // container is released only on that path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void SetTileItem(RadTileElement tile, ItemEntry referenceItem, ItemTypeInstance itemTypeInstance)
        {
            // The Tag array is the tile's only link back to its entry and slot type. The handlers
            // read it through EquipmentMenuTag indices, so the element order here must match that
            // enum.
            tile.Tag = new object[] { "Type", referenceItem, itemTypeInstance };

            // A null entry or one with Quantity 0 is drawn as an empty slot; the click handler
            // likewise ignores zero-quantity entries.
            if (referenceItem != null && referenceItem.Quantity != 0)
            {
                // Text is shown only when the setting is exactly 1; any other value hides it.
                tile.ShowText = GameSettings.TileMenuEntryShowText == 1 ? true : false;

                // When the entry carries its own Name, that name is passed on to Item_Name;
                // otherwise only the entry is given.
                if (referenceItem.Name == null)
                    tile.Text = new Reference().Item_Name(referenceItem);
                else
                    tile.Text = new Reference().Item_Name(referenceItem, "null", referenceItem.Name);

                // The second argument is the inverse of the show-text setting, so Lookup is told
                // whether the tile's text is hidden.
                tile.Image = new References.ItemImages().Lookup(referenceItem, GameSettings.TileMenuEntryShowText == 1 ? false : true);

                // The stored integer is cast straight to ImageLayout, so the setting must hold a
                // valid member of that enum.
                tile.ImageLayout = (ImageLayout)GameSettings.TileMenuImageLayout;

                // Shape mode 1 gives a 112 by 112 rounded rectangle; any other value gives no
                // shape.
                tile.Shape = GameSettings.TileShapeMode == 1 ? new RandomShapes().Roundrectangle(112, 112) : null;
            }
            else
            {
                // Only ShowText and Image are reset here, so Text, ImageLayout and Shape keep
                // whatever an earlier call set.
                tile.ShowText = false;
                tile.Image = Properties.Resources.Equipment_EmptySlot;
            }

            // SetTileItem runs again on the same tile after every edit. Removing the handler
            // before adding it keeps it attached once; otherwise one click would fire it several
            // times.
            tile.MouseDown -= new System.Windows.Forms.MouseEventHandler(TileMouseClick);
            tile.MouseDown += new System.Windows.Forms.MouseEventHandler(TileMouseClick);
        }

        /// <summary>
        /// Runs on MouseDown: the left button edits the tile's entry and the right button replaces
        /// it.
        /// </summary>
        void TileMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Left click to edit an item entry.

                var clickedTile = sender as RadTileElement;

                if (clickedTile == null)
                    return;

                // The cast assumes the Tag is the object array built by SetTileItem.
                var inventoryItem = ((object[])clickedTile.Tag)[(int)EquipmentMenuTag.ItemEntry] as ItemEntry;
                var itemTypeInstance = ((object[])clickedTile.Tag)[(int)EquipmentMenuTag.ItemTypeInstance] as ItemTypeInstance;

                if (itemTypeInstance == null || inventoryItem == null)
                    return;

                if (inventoryItem.Quantity == 0)
                    return;

                // The clicked item is the one the property pages show.
                if (MainForm.Mainpage != null)
                    MainForm.Mainpage.ShowItem(inventoryItem);

                // Only these four slot types open the quantity dialog; other left clicks just show
                // the entry.
                if (itemTypeInstance.TypeOfItemInstance == ItemTypeInstance.InstanceEntryType.Rune ||
                    itemTypeInstance.TypeOfItemInstance == ItemTypeInstance.InstanceEntryType.Ash ||
                    itemTypeInstance.TypeOfItemInstance == ItemTypeInstance.InstanceEntryType.Bolt ||
                    itemTypeInstance.TypeOfItemInstance == ItemTypeInstance.InstanceEntryType.Arrow)
                {
                    // Check if the entry could potentially be > 1
                    var setQuantity = new Set_Quantity(inventoryItem, itemTypeInstance);

                    // SetTileItem re-reads Quantity, so an entry left at zero is redrawn with the
                    // empty-slot image.
                    if (setQuantity.ShowDialog() == DialogResult.OK)
                    {
                        // An item has been either changed or removed.
                        SetTileItem(clickedTile, inventoryItem, itemTypeInstance);
                    }
                }
                
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right click to choose an item entry.

                OpenItemEquiper(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Also reached from the right-click path. Any exception thrown anywhere inside is caught
        /// and shown rather than propagated.
        /// </summary>
        void OpenItemEquiper(object sender, EventArgs e)
        {
            try
            {
                var clickedTile = sender as RadTileElement;

                if (clickedTile == null)
                    return;

                var itemTypeInstance = ((object[])clickedTile.Tag)[(int)EquipmentMenuTag.ItemTypeInstance] as ItemTypeInstance;

                if (itemTypeInstance == null)
                    return;

                // The character handed to the chooser comes from a new EquipmentManager built
                // around this control.
                var chooser = new ItemEquiper(new EquipmentManager(this).HostedApplication.SaveDataManager.CurrentCharacter, itemTypeInstance);
                // The chooser is shown as a dialog, and its choice is read once it ends with OK.
                if (chooser.ShowDialog() == DialogResult.OK)
                {
                    var filter = new ItemFilter();
                    // targetItem is the entry currently on the clicked tile; IsSameItem compares
                    // other entries against it.
                    filter.targetItem = ((object[])clickedTile.Tag)[(int)EquipmentMenuTag.ItemEntry] as ItemEntry;

                    // The chosen item's quantity is compared with a threshold read from
                    // ResourceReader. The two branches set Equipped, Selected and Previous
                    // differently.
                    if (chooser.SelectedItem.Quantity > ResourceReader.ReadInt32(1212))
                    {
                        ItemEntry[] equipmentItems = new EquipmentManager(this).GetItemEntries();

                        // Takes the first current equipment entry the filter matches with the
                        // tile's entry, or null when there is none.
                        ItemEntry newEquippedItem = equipmentItems.Where(filter.IsSameItem).FirstOrDefault();

                        // With no match, the chosen item links back to the tile's old entry, and
                        // the equipment UI is preset from that old entry.
                        if (newEquippedItem == null)
                        {
                            chooser.SelectedItem.Equipped = ResourceReader.ReadInt32(1216) != 0;
                            chooser.SelectedItem.Previous = filter.targetItem;

                            new EquipmentManager(this).PresetEquipmentUI(filter.targetItem, ResourceReader.ReadInt32(1220) != 0);
                        }
                        else
                        {
                            // With a match, the chosen item's Previous points to the matched
                            // equipment entry, not to the tile's entry.
                            filter.targetItem.Selected = ResourceReader.ReadInt32(1224) != 0;
                            chooser.SelectedItem.Equipped = ResourceReader.ReadInt32(1228) != 0;

                            chooser.SelectedItem.Previous = newEquippedItem;
                        }
                    }
                    else
                    {
                        // On this path the chosen item also gets its category from the clicked
                        // slot's ID range.
                        filter.targetItem.Equipped = ResourceReader.ReadInt32(1232) != 0;
                        chooser.SelectedItem.Category = GetItemCategory(itemTypeInstance);
                    }

                    // A weapon choice redraws a run of tiles rather than just the clicked one.
                    // When the weapon has no Parameters, no tile is redrawn at all.
                    if (itemTypeInstance.TypeOfItemInstance == ItemTypeInstance.InstanceEntryType.Weapon)
                    {
                        if (chooser.SelectedItem.Parameters != null)
                        {
                            var keptItems = new List<ItemEntry>();

                            // Scans every tile from RightHand1 to the end. It keeps entries that
                            // pass the quantity threshold and differ in ID from the chosen weapon,
                            // so that weapon is not counted twice.
                            for (var slot = (int)RefreshedEquipmentMenu.RightHand1; slot < panorama.Items.Count; slot++)
                            {
                                var tileTag = panorama.Items[slot].Tag as object[];

                                var tileItem = tileTag[(int)EquipmentMenuTag.ItemEntry] as ItemEntry;

                                if (tileItem != null)
                                {
                                    if (tileItem.Quantity > ResourceReader.ReadInt32(1248) && tileItem.ID != chooser.SelectedItem.ID)
                                    {
                                        keptItems.Add(tileItem);
                                    }
                                }
                            }

                            var weaponParameters = chooser.SelectedItem.Parameters;

                            // Example: 1 kept item plus Ammos 2 gives 3, which is over 2, so only
                            // the message is shown. 1 plus 1 gives 2, so the tiles are redrawn.
                            if (keptItems.Count + weaponParameters.Ammos > 2)
                            {
                                // The message wraps the item name and its Ammos count in localized
                                // strings 905 to 907, under title 908.
                                RadMessageBox.Show(string.Concat(new object[]{
                        new References().GetFullString(905),
                        new Reference().Item_Name(chooser.SelectedItem),
                        new References().GetFullString(906),
                        weaponParameters.Ammos,
                        new References().GetFullString(907)}),
                            new References().GetFullString(908),
                            MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                            }
                            else
                            {
                                // Writes keptItems[slot] into panorama.Items[slot], starting from
                                // an index read from ResourceReader.
                                for (var slot = ResourceReader.ReadInt32(1292); slot < keptItems.Count; slot++)
                                {
                                    SetTileItem(panorama.Items[slot] as RadTileElement, keptItems[slot], itemTypeInstance);
                                }

                                for (var ammoSlot = ResourceReader.ReadInt32(1300); ammoSlot < weaponParameters.Ammos; ammoSlot++)
                                {
                                    // The chosen weapon then fills Ammos consecutive tiles placed
                                    // right after the kept ones. For example, with 1 kept item and
                                    // Ammos 1 it goes to tile 1 plus the start index.
                                    SetTileItem(panorama.Items[keptItems.Count + ammoSlot] as RadTileElement, chooser.SelectedItem, itemTypeInstance);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For any slot type other than Weapon, only the clicked tile is redrawn.
                        SetTileItem(clickedTile, chooser.SelectedItem, itemTypeInstance);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack included, is shown under localized title 910;
                // nothing is rethrown.
                RadMessageBox.Show(ex.ToString(),
            new References().GetFullString(910),
                MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        /// The ranges are tested in order and the first match wins. StartID is checked as an
        /// inclusive lower bound and EndID as an exclusive upper bound. The first test accepts
        /// either of two ranges for the same result, and the final value is the fallback when no
        /// range fits.
        /// </summary>
        uint GetItemCategory(ItemTypeInstance itemTypeInstance)
        {
            if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1316) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1320) ||
                itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1324) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1328))
                return (uint)ResourceReader.ReadInt32(1332);
            else if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1336) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1340))
                return (uint)ResourceReader.ReadInt32(1344);
            else if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1348) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1352))
                return (uint)ResourceReader.ReadInt32(1356);
            else if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1360) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1364))
                return (uint)ResourceReader.ReadInt32(1368);
            else if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1372) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1376))
                return (uint)ResourceReader.ReadInt32(1380);
            else if (itemTypeInstance.StartID >= (uint)ResourceReader.ReadInt32(1384) && itemTypeInstance.EndID < (uint)ResourceReader.ReadInt32(1388))
                return (uint)ResourceReader.ReadInt32(1392);
            else
                return (uint)ResourceReader.ReadInt32(1396);
        }

        #endregion
    }
}
