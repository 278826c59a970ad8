namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// Holds the delegate of the change events raised by an FTPSaveInfo and by the save rows.
    /// </summary>
    public static class FTPSave
    {
        public delegate void FTPSaveChanged(object sender, bool value);
    }
}
