// Stands in for Telerik WinControls (RadPanorama and its tiles), built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public enum PanoramaMouseWheelBehavior { None, Zoom, Scroll }

    /// <summary>Shows its RadTileElement items as a flow of clickable tiles.</summary>
    public class RadPanorama : FlowLayoutPanel, ISupportInitialize
    {
        private Size cellSize = new Size(200, 200);

        public RadPanorama()
        {
            AutoScroll = true;
            Items = new RadItemOwnerCollection(ShowTiles);
        }

        public RadItemOwnerCollection Items { get; }
        public RadPanoramaElement PanoramaElement { get; } = new RadPanoramaElement();
        public string ThemeName { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool AutoArrangeNewTiles { get; set; }
        public bool EnableZooming { get; set; }
        public int RowsCount { get; set; }
        public int ScrollBarThickness { get; set; }
        public PanoramaMouseWheelBehavior MouseWheelBehavior { get; set; }
        public Size CellSize { get => cellSize; set { cellSize = value; ShowTiles(); } }

        public RadElement GetChildAt(int index) => new RadElement[] { PanoramaElement }[index];

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Tiles are laid in flow order at CellSize, and Row, Column and RowsCount are ignored.
        /// Telerik places each tile at its row and column.
        /// </summary>
        private void ShowTiles()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (RadItem item in Items)
            {
                RadTileElement tile = item as RadTileElement;
                if (tile == null) continue;
                tile.View.Size = cellSize;
                Controls.Add(tile.View);
            }
            ResumeLayout();
        }
    }

    public class RadPanoramaElement : RadItem
    {
        public RadPanoramaElement() { Children.Add(new ImagePrimitive()); }

        public int AnimationFrames { get; set; }
        public bool DrawFill { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
    }

    /// <summary>A tile shown by its panorama as a button; clicking the button raises the tile's events.</summary>
    public class RadTileElement : RadItem
    {
        private Image image;
        private bool showText = true;
        private ContentAlignment imageAlignment = ContentAlignment.MiddleCenter;
        internal readonly Button View = new Button();

        public RadTileElement()
        {
            View.Click += (s, e) => OnClick(e);
            View.MouseDown += (s, e) => OnMouseDown(e);
        }

        public int Row { get; set; }
        public int Column { get; set; }
        public bool ShowBorder { get; set; } = true;
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public ImageLayout ImageLayout { get; set; }
        public ElementShape Shape { get; set; }
        public Image Image { get => image; set { image = value; OnChanged(); } }
        public bool ShowText { get => showText; set { showText = value; OnChanged(); } }
        public ContentAlignment ImageAlignment { get => imageAlignment; set { imageAlignment = value; OnChanged(); } }

        protected override void OnChanged()
        {
            View.Text = ShowText ? Text : "";
            View.TextAlign = TextAlignment;
            View.Image = Image;
            View.ImageAlign = ImageAlignment;
            View.BackColor = BackColor;
            View.ForeColor = ForeColor;
            View.Enabled = Enabled;
            View.Visible = Visibility == ElementVisibility.Visible;
        }
    }
}
