/*
 * Shares one save slot assembly-wide through a static field.
 */
namespace App.Holders
{
    internal sealed class SlotHolder
    {
        internal static Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot Slot;
    }
}
