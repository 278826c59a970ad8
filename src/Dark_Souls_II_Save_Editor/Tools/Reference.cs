namespace Dark_Souls_II_Save_Editor.Tools
{
    using Dark_Souls_II_Save_Editor.SaveStuff;

    /// <summary>
    /// The names the equipment page shows for items.
    /// </summary>
    public class Reference
    {
        /// <summary>
        /// The item's name, or its ID when the database does not hold it.
        /// </summary>
        public string Item_Name(ItemEntry entry)
        {
            return entry.GetDisplayName(false);
        }

        /// <summary>
        /// The given name, unless it is the text that stands for no name; then as above.
        /// </summary>
        public string Item_Name(ItemEntry entry, string noName, string name)
        {
            return name == noName ? Item_Name(entry) : name;
        }
    }
}
