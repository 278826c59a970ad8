namespace Dark_Souls_II_Save_Editor.Tools
{
    using System.Drawing;
    using Dark_Souls_II_Save_Editor.SaveStuff;

    public partial class References
    {
        /// <summary>
        /// The pictures of items.
        /// </summary>
        public class ItemImages
        {
            /// <summary>
            /// The item's icon; see ImageUtilities.ImageFromBytes.
            /// </summary>
            public Image Lookup(ItemEntry entry, bool orDefault)
            {
                return ImageUtilities.ImageFromBytes(entry, orDefault);
            }
        }
    }
}
