// Stands in for Telerik WinControls (RadListView and its data items), built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum ListViewType { ListView, IconsView, DetailsView }

    public class RadListView : ListView, ISupportInitialize
    {
        private readonly ImageList images = new ImageList { ImageSize = new Size(48, 48), ColorDepth = ColorDepth.Depth32Bit };
        private ListViewType viewType;

        public RadListView()
        {
            Items = new ListViewDataItemCollection(this);
            LargeImageList = SmallImageList = images;
            View = View.List;
            ShowItemToolTips = true;
        }

        public new ListViewDataItemCollection Items { get; }
        public RadListViewElement ListViewElement { get; } = new RadListViewElement();
        public ListViewDataItem SelectedItem => SelectedItems.Count > 0 ? SelectedItems[0] as ListViewDataItem : null;
        public string ThemeName { get; set; }
        public bool AllowArbitraryItemHeight { get; set; }
        public bool AllowEdit { get => LabelEdit; set => LabelEdit = value; }
        public bool AllowRemove { get; set; }
        public bool EnableKineticScrolling { get; set; }
        public bool ShowNoItemsText { get; set; }
        public bool ShowGridLines { get => GridLines; set => GridLines = value; }
        /// <summary>
        /// ItemSize and ItemSpacing are only stored; the Windows Forms ListView lays items out
        /// itself, while Telerik sizes items by them.
        /// </summary>
        public Size ItemSize { get; set; }
        public int ItemSpacing { get; set; }

        public ListViewType ViewType
        {
            get => viewType;
            set
            {
                viewType = value;
                View = value == ListViewType.IconsView ? View.LargeIcon : value == ListViewType.DetailsView ? View.Details : View.List;
            }
        }

        public event ListViewItemEventHandler CurrentItemChanged;
        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Sorts the items by the comparison, now and as items are added.</summary>
        public void Sort(Comparison<ListViewDataItem> comparison)
        {
            ListViewItemSorter = Comparer<object>.Create((x, y) => comparison((ListViewDataItem)x, (ListViewDataItem)y));
        }

        internal ListView.ListViewItemCollection BaseItems => base.Items;

        internal void ClearItems()
        {
            base.Items.Clear();
            images.Images.Clear();
        }

        internal void AddImage(ListViewDataItem item)
        {
            if (item.Image == null) return;
            string key = images.Images.Count.ToString();
            images.Images.Add(key, item.Image);
            item.ImageKey = key;
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            if (e.IsSelected) CurrentItemChanged?.Invoke(this, new ListViewItemEventArgs(e.Item as ListViewDataItem));
        }

        protected override void OnItemMouseHover(ListViewItemMouseHoverEventArgs e)
        {
            ListViewDataItem data = e.Item as ListViewDataItem;
            if (data != null && ToolTipTextNeeded != null)
            {
                ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs();
                // The sender is a new IconListViewVisualItem holding only Data, not the visual
                // item Telerik passes.
                ToolTipTextNeeded(new IconListViewVisualItem { Data = data }, args);
                data.ToolTipText = args.ToolTipText;
            }
            base.OnItemMouseHover(e);
        }
    }

    public class ListViewDataItem : ListViewItem
    {
        public ListViewDataItem() { }
        public ListViewDataItem(string text) : base(text) { }

        public object Value { get; set; }
        public Image Image { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
    }

    public class ListViewDataItemCollection : IEnumerable<ListViewDataItem>
    {
        private readonly RadListView owner;

        internal ListViewDataItemCollection(RadListView owner) { this.owner = owner; }

        public void Add(ListViewDataItem item)
        {
            owner.AddImage(item);
            owner.BaseItems.Add(item);
        }

        public void Clear() => owner.ClearItems();

        public IEnumerator<ListViewDataItem> GetEnumerator() => owner.BaseItems.Cast<ListViewDataItem>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadListViewElement
    {
        public BaseListViewElement ViewElement { get; } = new BaseListViewElement();
    }

    public class BaseListViewElement
    {
        public Orientation Orientation { get; set; }
    }

    public class IconListViewVisualItem
    {
        public ListViewDataItem Data { get; set; }
    }

    public class ListViewItemEventArgs : EventArgs
    {
        public ListViewItemEventArgs(ListViewDataItem item) { Item = item; }
        public ListViewDataItem Item { get; }
    }

    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);
}
