using System.Windows.Forms;
using App.Holders;
using Dark_Souls_II_Save_Editor.SaveStuff;
namespace Dark_Souls_II_Save_Editor.Controls
{
    public partial class EquipmentUI : UserControl
    {
            /// <summary>
            /// Positions in a tile's Tag array, as SetTileItem lays it out.
            /// </summary>
            private enum EquipmentMenuTag { Type, ItemEntry, ItemTypeInstance }

            /// <summary>
            /// Positions in the weapon panorama: the first right-hand slot is its first tile.
            /// </summary>
            private enum RefreshedEquipmentMenu { RightHand1 }

            private sealed class ItemFilter
            {
				public ItemEntry targetItem;

				/// <summary>
				/// Compares identity keys rather than references, so separate entries for one item
				/// match.
				/// </summary>
				public bool IsSameItem(ItemEntry entry) {
					return ItemIdentity.GetId(entry) == ItemIdentity.GetId(targetItem);
				}
			}
			}
}
