// Stands in for Telerik WinControls (core namespace, primitives and themes), built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }

    public enum RadMessageIcon { None, Info, Question, Exclamation, Error }

    public static class RadMessageBox
    {
        /// <summary>When set (e.g. by a test), called instead of showing a modal box.</summary>
        public static Func<string, string, MessageBoxButtons, RadMessageIcon, DialogResult> ShowHandler { get; set; }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            // Without a handler this shows the plain Windows Forms box, not Telerik's themed one.
            if (ShowHandler != null) return ShowHandler(text, caption, buttons, icon);
            MessageBoxIcon boxIcon = icon == RadMessageIcon.Info ? MessageBoxIcon.Information
                : icon == RadMessageIcon.Question ? MessageBoxIcon.Question
                : icon == RadMessageIcon.Exclamation ? MessageBoxIcon.Exclamation
                : icon == RadMessageIcon.Error ? MessageBoxIcon.Error : MessageBoxIcon.None;
            return MessageBox.Show(text, caption, buttons, boxIcon);
        }
    }

    public static class ThemeResolutionService
    {
        /// <summary>
        /// Does nothing here, whereas Telerik applies the theme to the control and all its
        /// children.
        /// </summary>
        public static void ApplyThemeToControlTree(Control control, string themeName) { }
    }

    public abstract class ElementShape { }

    public class RadElement
    {
        private Color backColor, foreColor;
        private ElementVisibility visibility;
        private bool enabled = true;
        internal readonly List<RadElement> Children = new List<RadElement>();

        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Opacity and ShouldPaint are only stored and nothing draws with them here, unlike
        /// Telerik.
        /// </summary>
        public double Opacity { get; set; } = 1;
        public bool ShouldPaint { get; set; } = true;
        public Color BackColor { get => backColor; set { backColor = value; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; OnChanged(); } }
        public ElementVisibility Visibility { get => visibility; set { visibility = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }

        public RadElement GetChildAt(int index) => Children[index];

        /// <summary>Called when a shown property changes, so a derived element can update its view.</summary>
        protected virtual void OnChanged() { }
    }

    public class RootRadElement : RadElement
    {
        public Size MinSize { get; set; }
        public bool ApplyShapeToControl { get; set; }
    }

    public class RadItem : RadElement
    {
        private string text = "";
        private ContentAlignment textAlignment = ContentAlignment.MiddleCenter;

        public string Text { get => text; set { text = value ?? ""; OnChanged(); } }
        public ContentAlignment TextAlignment { get => textAlignment; set { textAlignment = value; OnChanged(); } }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public string ToolTipText { get; set; }

        public event EventHandler Click;
        public event MouseEventHandler MouseDown;

        public void PerformClick() => OnClick(EventArgs.Empty);
        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);
        protected virtual void OnMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
    }

    /// <summary>Items of a control; calls back on every change so the owner can show them.</summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
        private readonly Action changed;

        internal RadItemOwnerCollection(Action changed) { this.changed = changed; }

        public void AddRange(params RadItem[] items)
        {
            foreach (RadItem item in items) Items.Add(item);
            changed();
        }

        protected override void InsertItem(int index, RadItem item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, RadItem item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public string ToolTipText { get; set; }
    }

    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}

namespace Telerik.WinControls.Primitives
{
    public class ImagePrimitive : RadElement
    {
        public Color TransparentColor { get; set; }
    }
}

namespace Telerik.WinControls.Themes
{
    public class VisualStudio2012DarkTheme : Component
    {
        public string ThemeName => "VisualStudio2012Dark";
    }
}
