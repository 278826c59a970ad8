namespace App.Holders
{
    using System.Drawing;

    /// <summary>
    /// The details button's picture while the inventory details panel is collapsed.
    /// </summary>
    internal sealed class ObjectHolder107
    {
        internal static Image GetValue()
        {
            return Dark_Souls_II_Save_Editor.Properties.Resources.ChevronDown;
        }
    }

    /// <summary>
    /// The details button's picture while the inventory details panel is expanded.
    /// </summary>
    internal sealed class InstanceHolder94
    {
        internal static Image GetValue()
        {
            return Dark_Souls_II_Save_Editor.Properties.Resources.ChevronUp;
        }
    }
}
