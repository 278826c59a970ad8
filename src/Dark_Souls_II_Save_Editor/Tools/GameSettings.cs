namespace Dark_Souls_II_Save_Editor.Tools
{
    /// <summary>
    /// How the equipment page draws its tiles: each setting is a number, 1 meaning on.
    /// </summary>
    public static class GameSettings
    {
        static GameSettings()
        {
            TileMenuEntryShowText = 1;
            TileMenuImageLayout = (int)System.Windows.Forms.ImageLayout.Zoom;
            TileShapeMode = 0;
        }

        /// <summary>
        /// 1 shows an item's name on its tile; otherwise only its picture shows.
        /// </summary>
        public static int TileMenuEntryShowText { get; set; }

        /// <summary>
        /// How a tile lays out its picture, as a System.Windows.Forms.ImageLayout number.
        /// </summary>
        public static int TileMenuImageLayout { get; set; }

        /// <summary>
        /// 1 gives a filled tile a rounded outline; otherwise it keeps its default one.
        /// </summary>
        public static int TileShapeMode { get; set; }
    }
}
