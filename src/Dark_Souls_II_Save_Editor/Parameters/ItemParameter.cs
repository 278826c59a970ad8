namespace Dark_Souls_II_Save_Editor.Parameters
{
    /// <summary>
    /// A weapon's parameters as the equipment page reads them.
    /// </summary>
    public class ItemParameter
    {
        /// <summary>
        /// How many ammunition tiles the weapon takes.
        /// </summary>
        public int Ammos { get; set; }
    }
}
