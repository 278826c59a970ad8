/*
 * Shows a dialog for picking one item from a database array, limited to the ID range of a given
 * item type. The constructor filters the entries by that range and builds an icon list; a "[No
 * Item]" entry always comes first. Each change to the search box rebuilds the list by matching
 * names. Picking an entry stores it in SelectedItem and closes the form with OK. For Item,
 * Material and Ammo types a quantity dialog opens first, and cancelling it undoes any default
 * quantity this form set.
 */
namespace Dark_Souls_II_Save_Editor.Forms {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Dark_Souls_II_Save_Editor;
    using Dark_Souls_II_Save_Editor.SaveStuff;
    using Telerik.WinControls;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.UI;

    public class ItemEquiper : RadForm {
        /// <summary>
        /// Read on each selection to decide whether the quantity dialog is shown.
        /// </summary>
        internal ItemTypeInstance itemType;
        private IContainer components;
        private RadPanel Panel_Top;
        private RadListView ItemListView;
        private RadTextBox TextBox_Search;
        private VisualStudio2012DarkTheme vstheme1;
        private ItemEntry[] items;
        private ItemEntry selectedItem;

        public ItemEquiper(ItemEntry[] dbitems, ItemTypeInstance type) {
            this.InitializeComponent();
            this.itemType = type;
            base.ThemeName = "VisualStudio2012Dark";
            this.ItemListView.ListViewElement.ViewElement.Orientation = Orientation.Vertical;
            this.CreateListItems(dbitems, type);
        }

        public ItemEntry[] Items {
            get {
                return this.items;
            }
            private set {
                this.items = value;
            }
        }

        private void CreateListItems(ItemEntry[] dbItems, ItemTypeInstance type) {
            // The range is inclusive at both ends: with StartID 100 and EndID 200, entries with ID
            // 100 and 200 are both kept.
            this.Items = dbItems.Where(entry => (entry.ID >= type.StartID) && (entry.ID <= type.EndID)).ToArray();
            // An empty filter lists every entry in the range.
            this.CreateListItems("");
        }

        private void CreateListItems(string filter) {
            if (this.Items != null) {
                this.ItemListView.BeginUpdate();
                this.ItemListView.Items.Clear();
                // Added before the filter loop, so it is listed whatever the search text.
                ListViewDataItem item = new ListViewDataItem("[No Item]");
                item.Value = new ItemEntry();
                item.Image = Properties.Resources.NoItem;
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                this.ItemListView.Items.Add(item);
                foreach (ItemEntry entry in this.Items) {
                    // Matching is a case-sensitive substring test. ")" is removed from names
                    // because the search text also has it removed, and "(Search" is the
                    // placeholder after that removal, so it counts as no filter.
                    if (string.IsNullOrEmpty(filter) || (filter == "(Search") || entry.Name.Trim().Replace(")", "").Contains(filter.Trim())) {
                        ListViewDataItem entryItem = new ListViewDataItem();
                        entryItem.Value = entry;
                        entryItem.Text = entry.Name;
                        entryItem.Image = entry.ItemImage;
                        entryItem.TextImageRelation = TextImageRelation.ImageAboveText;
                        this.ItemListView.Items.Add(entryItem);
                    }
                }
                this.ItemListView.EndUpdate();
            }
        }

        private void ItemListView_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e) {
            IconListViewVisualItem item = sender as IconListViewVisualItem;
            if (item != null) {
                ListViewDataItem data = item.Data;
                if (data != null) {
                    if (data.Value != null) {
                        e.ToolTipText = (data.Value as ItemEntry).ItemDescription;
                    }
                }
            }
        }

        public ItemEntry SelectedItem {
            get {
                return this.selectedItem;
            }
            private set {
                this.selectedItem = value;
            }
        }

        private void TextBox_Search_TextChanged(object sender, EventArgs e) {
            // Removing ")" turns the placeholder "(Search)" into "(Search", which the list builder
            // treats as an empty filter.
            this.CreateListItems(this.TextBox_Search.Text.Replace(")", ""));
        }

        private void TextBox_Search_MouseClick(object sender, EventArgs e) {
            RadTextBox box = sender as RadTextBox;
            if (sender != null) {
                // Clears the placeholder on click so the user types into an empty box.
                if (box.Text.Trim().Replace(")", "") == "(Search") {
                    box.Text = "";
                }
            }
        }

        private void TextBox_Search_MouseLeave(object sender, EventArgs e) {
            RadTextBox box = sender as RadTextBox;
            if (sender != null) {
                // Puts the placeholder back when the box is left empty. That raises TextChanged
                // again, which rebuilds the full list.
                if (box.Text.Replace(")", "") == "") {
                    box.Text = "(Search)";
                }
            }
        }

        private void ItemListView_CurrentItemChanged(object sender, ListViewItemEventArgs e) {
            if (e.Item == null) {
                return;
            }
            this.SelectedItem = e.Item.Value as ItemEntry;
            if ((this.SelectedItem != null) && (this.SelectedItem.ID > 0)) {
                // Remembers whether the quantity started at zero, so a cancelled quantity dialog
                // can undo the default set below.
                bool hadQuantity = this.SelectedItem.Quantity != 0;
                if (!hadQuantity) {
                    this.SelectedItem.SetDefaultQuantity();
                }
                if ((this.itemType.Type == ItemType.Item) || ((this.itemType.Type == ItemType.Material) || (this.itemType.Type == ItemType.Ammo))) {
                    Set_Quantity quantityDialog = new Set_Quantity(this.SelectedItem, this.itemType);
                    // Closing the quantity dialog with OK also closes this form with OK, keeping
                    // the quantity that dialog holds.
                    if (quantityDialog.ShowDialog() == DialogResult.OK) {
                        base.DialogResult = DialogResult.OK;
                        return;
                    }
                    // Resets the quantity only when this method set the default, so an existing
                    // quantity is left as it was.
                    if (!hadQuantity) {
                        this.SelectedItem.Quantity = 0;
                    }
                    return;
                }
                base.DialogResult = DialogResult.OK;
                return;
            }
            // An entry with ID 0 or less, or a value that is not an ItemEntry, still closes with
            // OK. SelectedItem then holds that entry or null.
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The placeholder text is set before the TextChanged handler is attached. Because of that,
        /// building the form causes no list rebuild, and the constructor fills the list afterwards.
        /// </summary>
        private void InitializeComponent() {
            this.Panel_Top = new RadPanel();
            this.ItemListView = new RadListView();
            this.TextBox_Search = new RadTextBox();
            this.vstheme1 = new VisualStudio2012DarkTheme();
            this.Panel_Top.BeginInit();
            this.Panel_Top.SuspendLayout();
            this.ItemListView.BeginInit();
            this.TextBox_Search.BeginInit();
            ((ISupportInitialize) this).BeginInit();
            base.SuspendLayout();
            this.Panel_Top.Controls.Add(this.ItemListView);
            this.Panel_Top.Controls.Add(this.TextBox_Search);
            this.Panel_Top.Dock = DockStyle.Fill;
            this.Panel_Top.Location = new Point(0, 0);
            this.Panel_Top.Name = "Panel_Top";
            this.Panel_Top.Size = new Size(0x178, 0x117);
            this.Panel_Top.TabIndex = 7;
            this.Panel_Top.ThemeName = "ControlDefault";
            this.ItemListView.AllowArbitraryItemHeight = true;
            this.ItemListView.AllowEdit = false;
            this.ItemListView.AllowRemove = false;
            this.ItemListView.Cursor = Cursors.Hand;
            this.ItemListView.Dock = DockStyle.Fill;
            this.ItemListView.EnableKineticScrolling = true;
            this.ItemListView.ItemSize = new Size(0x49, 20);
            this.ItemListView.ItemSpacing = 4;
            this.ItemListView.Location = new Point(0, 0x13b);
            this.ItemListView.Name = "ItemListView";
            this.ItemListView.Size = new Size(0x178, 0xf7);
            this.ItemListView.TabIndex = 7;
            this.ItemListView.Text = "ItemListView";
            this.ItemListView.ThemeName = "VisualStudio2012Dark";
            this.ItemListView.ViewType = ListViewType.IconsView;
            this.ItemListView.CurrentItemChanged += new ListViewItemEventHandler(this.ItemListView_CurrentItemChanged);
            this.ItemListView.ToolTipTextNeeded += new ToolTipTextNeededEventHandler(this.ItemListView_ToolTipTextNeeded);
            this.TextBox_Search.AutoSize = true;
            this.TextBox_Search.Dock = DockStyle.Top;
            this.TextBox_Search.Location = new Point(0, 0x117);
            this.TextBox_Search.Name = "TextBox_Search";
            this.TextBox_Search.Size = new Size(0x178, 0x1c);
            this.TextBox_Search.TabIndex = 15;
            this.TextBox_Search.Text = "(Search)";
            this.TextBox_Search.ThemeName = "VisualStudio2012Dark";
            this.TextBox_Search.TextChanged += new EventHandler(this.TextBox_Search_TextChanged);
            this.TextBox_Search.Click += new EventHandler(this.TextBox_Search_MouseClick);
            this.TextBox_Search.MouseLeave += new EventHandler(this.TextBox_Search_MouseLeave);
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x178, 0x137);
            base.Controls.Add(this.Panel_Top);
            base.Name = "ItemEquiper";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select New Item";
            this.ThemeName = "VisualStudio2012Dark";
            this.Panel_Top.EndInit();
            this.Panel_Top.ResumeLayout(false);
            this.ItemListView.EndInit();
            this.TextBox_Search.EndInit();
            ((ISupportInitialize) this).EndInit();
            base.ResumeLayout(false);
        }
    }
}
