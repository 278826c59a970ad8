/*
 * Shares one ItemEntry array through a static field.
 */
using Dark_Souls_II_Save_Editor.SaveStuff;

namespace App.Holders
{
	internal sealed class ItemEntryCache
	{
		/// <summary>
		/// Holds the array reference itself, so element changes made through it are seen by every
		/// reader.
		/// </summary>
		internal static ItemEntry[] Items;
	}
}
