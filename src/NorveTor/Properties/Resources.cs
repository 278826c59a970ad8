using System.Drawing;

namespace NorveTor.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// Blank 64 x 64 placeholder given where a GPD has no image; a new one on every call.
        /// </summary>
        internal static Image DefaultIcon
        {
            get { return new Bitmap(64, 64); }
        }
    }
}
