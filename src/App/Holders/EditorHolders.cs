/*
 * Each class below wraps one static field, so all code shares that single value, which stays null
 * until something assigns it.
 */
namespace App.Holders
{
    internal sealed class TypeListHolder
    {
        internal static System.Type[] Types;
    }

    internal sealed class WriterHolder
    {
        internal static System.IO.BinaryWriter Writer;
    }

    internal sealed class ItemHolder
    {
        internal static Dark_Souls_II_Save_Editor.Parameters.ItemParameter Item;
    }

    internal sealed class StatsHolder
    {
        internal static Dark_Souls_II_Save_Editor.SaveStuff.CharStats Stats;
    }
}
