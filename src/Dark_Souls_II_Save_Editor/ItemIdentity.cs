namespace Dark_Souls_II_Save_Editor
{
    /// <summary>
    /// The key that says two entries stand for the same item.
    /// </summary>
    public static class ItemIdentity
    {
        /// <summary>
        /// The item's ID: a database line and every record made from it share it.
        /// </summary>
        public static long GetId(SaveStuff.ItemEntry entry)
        {
            return entry.ID;
        }
    }
}
