namespace Dark_Souls_II_Save_Editor.Controls
{
    using Dark_Souls_II_Save_Editor.SaveStuff;

    /// <summary>
    /// Which items of one type an inventory viewer lists.
    /// </summary>
    public class InventoryFilterContext
    {
        public ItemTypeInstance ItemType { get; set; }

        public InventoryViewer Owner { get; set; }

        /// <summary>
        /// An item whose ID is in the type's range, both ends inclusive.
        /// </summary>
        public bool MatchesIdRange(ItemEntry entry)
        {
            return entry.ID >= ItemType.StartID && entry.ID <= ItemType.EndID;
        }

        /// <summary>
        /// An item whose category is the type's.
        /// </summary>
        public bool MatchesCategory(ItemEntry entry)
        {
            return entry.Category == ItemType.Category;
        }
    }
}
