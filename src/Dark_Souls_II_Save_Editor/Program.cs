namespace Dark_Souls_II_Save_Editor
{
    using System.Windows.Forms;

    /// <summary>
    /// The running program: its texts, the item the property pages show, and the theming of the
    /// controls pages hand in. App.Holders.Startup holds Main.
    /// </summary>
    internal sealed class Program
    {
        internal static readonly Program CurrentProgram = new Program();

        internal static readonly ItemSelection ItemSelect = new ItemSelection();

        internal readonly Language Lang = new Language();

        /// <summary>
        /// Gives a control that a page hands in the program's theme.
        /// </summary>
        internal static void HandleIControl(Control control)
        {
            Methods.SetTheme(control, Themes.VisualStudio2012DarkTheme);
        }

        internal sealed class Language
        {
            internal readonly string Operation_Not_Complete = "Another operation is still in progress. Wait for it to finish and try again.";
            internal readonly string Title_Op_Not_Complete = "Operation Not Complete";
            internal readonly string File_Must_Be_Closed = "The open file is still busy. Wait for it to finish, or close it first.";
            internal readonly string No_Characters_Found = "No characters were found in this save.";
            internal readonly string Title_FindDataFolder = "Select the folder of the save data";
        }

        /// <summary>
        /// The item a property page shows, as chosen in the inventory or equipment page.
        /// </summary>
        internal sealed class ItemSelection
        {
            internal SaveStuff.ItemEntry Item;

            /// <summary>
            /// A property page being loaded starts with no item until one is chosen again.
            /// </summary>
            internal void Prepare()
            {
                Item = null;
            }
        }
    }
}
