// Stands in for Telerik WinControls (the Rad* controls), each built on the Windows Forms control that does the work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadForm : Form, ISupportInitialize
    {
        /// <summary>
        /// ThemeName is only stored by these stubs; Telerik applies the named theme to the control.
        /// </summary>
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public string HeaderText { get => Text; set => Text = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public bool AutoScroll { get; set; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public string NullText { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown
    {
        public string ThemeName { get; set; }
        public HorizontalAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }

        /// <summary>Raised before Value changes (set in code or by the up and down buttons); cancelling keeps the old value.</summary>
        public event ValueChangingEventHandler ValueChanging;

        /// <summary>
        /// Text typed into the box reaches base.Value directly, so only code and the arrow buttons
        /// raise ValueChanging here. Telerik raises it for typed values too.
        /// </summary>
        public new decimal Value
        {
            get => base.Value;
            set
            {
                ValueChangingEventArgs args = new ValueChangingEventArgs(value);
                ValueChanging?.Invoke(this, args);
                if (!args.Cancel) base.Value = value;
            }
        }

        public override void UpButton() => Value = Math.Min(Maximum, base.Value + Increment);
        public override void DownButton() => Value = Math.Max(Minimum, base.Value - Increment);
    }

    public class RadTrackBar : TrackBar
    {
        public new float Value { get => base.Value; set => base.Value = (int)value; }
        public new float Maximum { get => base.Maximum; set => base.Maximum = (int)value; }
    }

    public class RadProgressBar : ProgressBar, ISupportInitialize
    {
        public RadProgressBar() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

        public string ThemeName { get; set; }
        public int Value1 { get => Value; set => Value = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadWaitingBar : ProgressBar
    {
        public int IndicatorsCount { get; set; }
        public void StartWaiting() => Style = ProgressBarStyle.Marquee;
    }

    /// <summary>Used by the sources as a container of other controls.</summary>
    public class RadListControl : Panel, ISupportInitialize
    {
        public RadListControl() { AutoScroll = true; }

        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPropertyGrid : PropertyGrid, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public float HelpBarHeight { get; set; }
        public int ItemHeight { get; set; }
        public int ItemIndent { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Lays its SplitPanels side by side (Vertical) or one above the other (Horizontal).</summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        private Orientation orientation = Orientation.Vertical;

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public Orientation Orientation { get => orientation; set { orientation = value; PerformLayout(); } }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Splits the area into equal parts with no splitters and ignores SizeInfo, whereas
        /// Telerik's splitters can be dragged. Three panels in 300 pixels get 100 each.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle area = DisplayRectangle;
            int count = Controls.Count;
            for (int i = 0; i < count; i++)
            {
                Controls[i].Bounds = orientation == Orientation.Vertical
                    ? new Rectangle(area.X + area.Width * i / count, area.Y, area.Width / count, area.Height)
                    : new Rectangle(area.X, area.Y + area.Height * i / count, area.Width, area.Height / count);
            }
        }
    }

    public class SplitPanel : Panel, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitPanelSizeInfo
    {
        public SizeF AutoSizeScale { get; set; }
        public Size SplitterCorrection { get; set; }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList() { Items = new RadListDataItemCollection(this); }

        public string ThemeName { get; set; }
        public new RadListDataItemCollection Items { get; }
        public new RadListDataItem SelectedItem { get => base.SelectedItem as RadListDataItem; set => base.SelectedItem = value; }
        public new event Data.PositionChangedEventHandler SelectedIndexChanged;
        public void BeginInit() { }
        public void EndInit() { }

        internal ComboBox.ObjectCollection BaseItems => base.Items;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // The args carry no position here, while Telerik's give the new one.
            SelectedIndexChanged?.Invoke(this, new Data.PositionChangedEventArgs());
        }
    }

    public class RadListDataItem
    {
        public RadListDataItem(string text, object value) { Text = text; Value = value; }

        internal RadDropDownList Owner;
        public string Text { get; set; }
        public object Value { get; set; }

        public bool Selected
        {
            get => Owner != null && Owner.SelectedItem == this;
            set
            {
                if (Owner == null) return;
                if (value) Owner.SelectedItem = this;
                else if (Selected) Owner.SelectedIndex = -1;
            }
        }

        public override string ToString() => Text;
    }

    public class RadListDataItemCollection : IEnumerable<RadListDataItem>
    {
        private readonly RadDropDownList owner;

        internal RadListDataItemCollection(RadDropDownList owner) { this.owner = owner; }

        /// <summary>Adds an item whose Value is its text.</summary>
        public void Add(string text) => Add(new RadListDataItem(text, text));

        public void Add(RadListDataItem item)
        {
            item.Owner = owner;
            owner.BaseItems.Add(item);
        }

        public void Clear() => owner.BaseItems.Clear();

        public IEnumerator<RadListDataItem> GetEnumerator() => owner.BaseItems.Cast<RadListDataItem>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadContextMenu : ContextMenuStrip
    {
        public RadContextMenu(IContainer container) : base(container) { }

        public string ThemeName { get; set; }

        /// <summary>Raised before the menu opens, not cancelled by default even when the menu is empty.</summary>
        public event CancelEventHandler DropDownOpening;

        protected override void OnOpening(CancelEventArgs e)
        {
            if (DropDownOpening != null)
            {
                e.Cancel = false;
                DropDownOpening(this, e);
            }
            base.OnOpening(e);
        }
    }

    public class RadMenuItem : ToolStripMenuItem { }

    public class RadContextMenuManager : Component
    {
        public void SetRadContextMenu(Control control, RadContextMenu menu) => control.ContextMenuStrip = menu;
    }

    public class RadThemeManager : Component { }

    public class CommandBarButton : RadItem { }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs { }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}
