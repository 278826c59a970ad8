using System.Collections.Generic;

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// The kinds of item a range of IDs holds (a type's Type), and the category numbers that the
    /// database page leaves out of its type list (compared with a type's Category).
    /// </summary>
    public enum ItemType : uint
    {
        Weapon,
        Armor,
        Ring,
        Item,
        Material,
        Ammo,
        Spell,
        CATEGORY_SOULS = 10,
        CATEGORY_RESTOREFP = 12,
        CATEGORY_SCROLLSORDERS = 14,
        CATEGORY_ARROWS = 16
    }

    /// <summary>
    /// One item type from Data\resource2.dat: its kind, the inclusive range of item IDs it holds
    /// and its category number.
    /// </summary>
    public class ItemTypeInstance
    {
        public enum InstanceEntryType
        {
            None,
            Weapon,
            Arrow,
            Bolt,
            Rune,
            Ash
        }

        public ItemType Type { get; set; }

        public uint StartID { get; set; }

        public uint EndID { get; set; }

        public uint Category { get; set; }

        public InstanceEntryType TypeOfItemInstance { get; set; }

        /// <summary>
        /// The type number and item ID the equipment page pairs for each of its tile groups.
        /// </summary>
        public uint ItemType { get; set; }

        public uint ItemId { get; set; }

        /// <summary>
        /// The first type with this category, or null when none has it.
        /// </summary>
        public static ItemTypeInstance FromCategory(IEnumerable<ItemTypeInstance> types, uint category)
        {
            foreach (ItemTypeInstance type in types)
            {
                if (type.Category == category)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
