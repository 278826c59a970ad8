using System.Collections.Generic;

namespace Dark_Souls_II_Save_Editor.Parameters
{
    /// <summary>
    /// A spell as the spell page shows and edits it: uses left, level, attunement slot, and its
    /// uses per level.
    /// </summary>
    public class SpellParameter
    {
        public short Quantity { get; set; }

        public short Level { get; set; }

        public int Index { get; set; }

        public List<SpellUsesLevel> Effects { get; set; }
    }
}
