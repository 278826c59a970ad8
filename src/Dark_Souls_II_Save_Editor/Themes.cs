namespace Dark_Souls_II_Save_Editor
{
    using System.Windows.Forms;
    using Telerik.WinControls;

    /// <summary>
    /// The theme the pages apply; its ThemeName is the name ThemeResolutionService knows.
    /// </summary>
    public static class Themes
    {
        public static readonly Telerik.WinControls.Themes.VisualStudio2012DarkTheme VisualStudio2012DarkTheme = new Telerik.WinControls.Themes.VisualStudio2012DarkTheme();
    }

    public static class Methods
    {
        /// <summary>
        /// Applies the theme to the control and every control it holds now.
        /// </summary>
        public static void SetTheme(Control control, Telerik.WinControls.Themes.VisualStudio2012DarkTheme theme)
        {
            ThemeResolutionService.ApplyThemeToControlTree(control, theme.ThemeName);
        }
    }
}
