/*
 * Fills the inventory viewer's two item lists from the current save and rewrites its count labels
 * and button captions. A filter context built from the item type decides what goes where.
 * Inventory items in its id range feed the available list. Database items that belong to this
 * viewer and match its category feed the item list. Each list is narrowed by its own name filter
 * and rebuilt between BeginUpdate and EndUpdate, with each row's ItemEntry kept in Tag. Button
 * captions embed the type name and the counts computed here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Holders;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public partial class InventoryViewer : UserControl
    {
        /// <summary>
        /// With no save loaded it returns before any control changes. A null filter skips the
        /// available-list block entirely, so that list, the count label and the add caption keep
        /// their previous content. An empty filter lists every entry in the id range.
        /// </summary>
        private void PopulateItemLists(ItemTypeInstance type, string filter, string listFilter)
        {
            InventoryFilterContext filterContext = new InventoryFilterContext();
            filterContext.ItemType = type;
            filterContext.Owner = this;
            if (CurrentSave == null)
            {
                return;
            }

            if (filter != null)
            {
                ItemEntry[] actualItems =
                    CurrentSave.Character.Inventory.Items.
                    Where(filterContext.MatchesIdRange).ToArray();
                // The count label reports the full inventory length, while the id-range subset
                // count appears only in the add button caption.
                CountLabel.Text = string.Concat(StringTable.ReadString(5798), CurrentSave.Character.Inventory.Items.Length, StringTable.ReadString(5853));

                AddItemButton.Text = string.Concat(new object[]
                {
                    StringTable.ReadString(5856),
                    type.Type.ToString(),
                    StringTable.ReadString(5873),
                    actualItems.Length,
                    StringTable.ReadString(5878)
                });

                AvailableItemsList.Sort(CompareItemsByName);
                AvailableItemsList.BeginUpdate();
                AvailableItemsList.Items.Clear();

                if (actualItems != null)
                {
                    if (actualItems.Length > 0)
                    {
                        foreach (ItemEntry entry in actualItems)
                        {
                            // A row passes when the filter is empty or equals a fixed table
                            // string. Otherwise the lowercased name, with one table string
                            // removed, must contain the lowercased filter.
                            if (string.IsNullOrEmpty(filter) || filter == StringTable.ReadString(5881) || entry.Name.ToLower().Replace(StringTable.ReadString(59), "").Contains(filter.ToLower()))
                            {
                                ListViewDataItem listItem = new ListViewDataItem();
                                // Which display-name form is used depends on whether a resource
                                // integer is nonzero.
                                listItem.Text = entry.GetDisplayName(ResourceReader.ReadInt32(3992) != 0);
                                listItem.TextAlignment = ContentAlignment.MiddleLeft;
                                listItem.Tag = entry;
                                listItem.Font = new Font(Font, FontStyle.Regular);
                                // Value holds the plain name and Text the display form, so what is
                                // shown can differ from the stored name.
                                listItem.Value = entry.Name;
                                listItem.TextImageRelation = TextImageRelation.TextBeforeImage;
                                AvailableItemsList.Items.Add(listItem);
                            }
                        }
                    }
                }
                AvailableItemsList.EndUpdate();
            }

            // Two counts are shown: every database entry belonging to this viewer, and the subset
            // in the type's category that fills the list.
            ItemEntry[] viewerItems = CurrentSave.Database.Items.Where(BelongsToViewer).ToArray();
            // For example, if 40 database entries belong to this viewer and 12 also match the
            // category, the label shows 40 and 12, and the remove captions below use 12.
            ItemEntry[] actualList = viewerItems.Where(filterContext.MatchesCategory).ToArray();
            // The label's opening text switches on IsStorageView, and a resource integer is placed
            // between the viewer total and the type name.
            FilteredCountLabel.Text = string.Concat(new object[]
            {
                IsStorageView ? StringTable.ReadString(5923) : StringTable.ReadString(5904),
                StringTable.ReadString(5938),
                viewerItems.Length,
                StringTable.ReadString(5983),
                ResourceReader.ReadInt32(4036),
                StringTable.ReadString(5986),
                type.Type.ToString(),
                StringTable.ReadString(6007),
                actualList.Length,
                StringTable.ReadString(5853)
            });

            ItemListView.BeginUpdate();
            ItemListView.Items.Clear();
            if (actualList != null)
            {
                if (actualList.Length > 0)
                {
                    foreach (ItemEntry entry in actualList)
                    {
                        // The same matching rule as the available list, but driven by listFilter,
                        // so each list can be narrowed separately.
                        if (string.IsNullOrEmpty(listFilter) || listFilter == StringTable.ReadString(5881) || entry.Name.ToLower().Replace(StringTable.ReadString(59), "").Contains(listFilter.ToLower()))
                        {
                            ListViewDataItem listItem = new ListViewDataItem();
                            // Unlike the available list, rows here use the entry's DisplayName
                            // property directly.
                            listItem.Text = entry.DisplayName;
                            listItem.TextAlignment = ContentAlignment.MiddleLeft;
                            listItem.Tag = entry;
                            listItem.Font = new Font(Font, FontStyle.Regular);
                            listItem.Value = entry.Name;
                            listItem.TextImageRelation = TextImageRelation.TextBeforeImage;
                            ItemListView.Items.Add(listItem);
                        }
                    }
                }
            }
            ItemListView.EndUpdate();

            // With an empty category list, the remove captions keep only their prefix and type
            // name and drop the count and closing text.
            if (actualList.Length > 0)
            {
                RemoveItemButton.Text = string.Concat(new object[]
                {
                    StringTable.ReadString(6014),
                    type.Type.ToString(),
                    StringTable.ReadString(6037),
                    actualList.Length,
                    StringTable.ReadString(5878)
                });
                RemoveAllButton.Text = string.Concat(new object[]
                {
                    StringTable.ReadString(6048),
                    type.Type.ToString(),
                    StringTable.ReadString(6065),
                    actualList.Length,
                    StringTable.ReadString(5878)
                });
            }
            else
            {
                RemoveItemButton.Text = string.Concat(StringTable.ReadString(6014), type.Type.ToString());
                RemoveAllButton.Text = string.Concat(StringTable.ReadString(6048), type.Type.ToString());
            }

            // Selection is read after the list was cleared and refilled, so the caption reflects
            // the rebuilt list. With nothing selected it falls back to a fixed caption.
            if (ItemListView.SelectedItems.Count == 0)
            {
                ActionButton.Text = StringTable.ReadString(6100);
                return;
            }
            ActionButton.Text = string.Concat(StringTable.ReadString(6143), ItemListView.SelectedItems.Count, StringTable.ReadString(5878));
        }
    }
}
