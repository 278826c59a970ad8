namespace Dark_Souls_II_Save_Editor.Tools
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Telerik.WinControls;

    /// <summary>
    /// Makes outlines for tiles.
    /// </summary>
    public class RandomShapes
    {
        /// <summary>
        /// A rectangle of the given size whose corners are rounded by an eighth of its shorter
        /// side.
        /// </summary>
        public ElementShape Roundrectangle(int width, int height)
        {
            return new PathShape(width, height);
        }

        private sealed class PathShape : ElementShape
        {
            internal readonly GraphicsPath Path = new GraphicsPath();

            internal PathShape(int width, int height)
            {
                int diameter = System.Math.Max(2, System.Math.Min(width, height) / 4);
                Path.AddArc(0, 0, diameter, diameter, 180, 90);
                Path.AddArc(width - diameter, 0, diameter, diameter, 270, 90);
                Path.AddArc(width - diameter, height - diameter, diameter, diameter, 0, 90);
                Path.AddArc(0, height - diameter, diameter, diameter, 90, 90);
                Path.CloseFigure();
            }
        }
    }
}
