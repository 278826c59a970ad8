namespace Dark_Souls_II_Save_Editor
{
    using System.Drawing;

    public static class ImageUtilities
    {
        /// <summary>
        /// The item's icon, read from its image bytes. An item without one gets null, or with
        /// orDefault the default icon, so a tile without text still shows something.
        /// </summary>
        public static Image ImageFromBytes(SaveStuff.ItemEntry entry, bool orDefault)
        {
            Image image = entry.ItemImage;
            return image == null && orDefault ? Properties.Resources.DefaultIcon : image;
        }
    }
}
