using System.Drawing;

namespace NorveTor.Properties
{
    /// <summary>
    /// The library's message texts and images.
    /// </summary>
    internal static class Resources
    {
        internal static string ABufferAsLargeAsTheFile
        {
            get { return "A buffer as large as the file, or smaller, is asked for."; }
        }

        /// <summary>
        /// Blank 64 x 64 placeholder given where a GPD has no image; a new one on every call.
        /// </summary>
        internal static Image DefaultIcon
        {
            get { return new Bitmap(64, 64); }
        }
    }
}
