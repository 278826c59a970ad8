namespace Functions
{
    using System.Drawing;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public static class TileHighlighter
    {
        /// <summary>
        /// Marks the chosen tile of a panorama: it takes the colour, and every other item of the
        /// panorama goes back to its default colour.
        /// </summary>
        public static void Highlight(RadTileElement tile, RadPanorama panorama, Color color)
        {
            foreach (RadItem item in panorama.Items)
            {
                item.BackColor = item == tile ? color : Color.Empty;
            }
        }
    }
}
