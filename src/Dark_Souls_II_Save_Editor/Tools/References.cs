namespace Dark_Souls_II_Save_Editor.Tools
{
    using App.Holders;

    /// <summary>
    /// Texts looked up by number. They are entries of the program's hidden string table, so each
    /// lookup stops there.
    /// </summary>
    public partial class References
    {
        public string GetFullString(int number)
        {
            return StringTable.ReadString(number);
        }
    }
}
