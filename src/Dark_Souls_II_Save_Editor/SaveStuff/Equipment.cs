namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// A character's equipped items, in the order of their records: 14 weapons, 10 armour pieces,
    /// 4 talismans, 6 gear, 4 quick items and 4 ammunition.
    /// </summary>
    public class Equipment
    {
        /// <summary>
        /// 14 + 10 + 4 + 6 + 4 + 4 = 42; the ranges read in the constructor must add up to this.
        /// </summary>
        internal const int Count = 42;

        /// <summary>
        /// records needs at least Count entries, or this throws. Take copies references, so the
        /// arrays are new but hold the same ItemEntry objects as records.
        /// </summary>
        internal Equipment(ItemEntry[] records)
        {
            Weapons = Take(records, 0, 14);
            Armor = Take(records, 14, 10);
            Talismans = Take(records, 24, 4);
            // Gear starts at 28 = 14 + 10 + 4, quick items at 34 and ammunition at 38.
            PrimaryGear1 = records[28];
            PrimaryGear2 = records[29];
            PrimaryGear3 = records[30];
            PrimaryGear4 = records[31];
            PrimaryGear5 = records[32];
            PrimaryGear6 = records[33];
            QuickItem1 = records[34];
            QuickItem2 = records[35];
            QuickItem3 = records[36];
            QuickItem4 = records[37];
            Ammo1 = records[38];
            Ammo2 = records[39];
            Ammo3 = records[40];
            Ammo4 = records[41];
        }

        public ItemEntry[] Weapons { get; private set; }
        public ItemEntry[] Armor { get; private set; }
        public ItemEntry[] Talismans { get; private set; }
        public ItemEntry PrimaryGear1 { get; private set; }
        public ItemEntry PrimaryGear2 { get; private set; }
        public ItemEntry PrimaryGear3 { get; private set; }
        public ItemEntry PrimaryGear4 { get; private set; }
        public ItemEntry PrimaryGear5 { get; private set; }
        public ItemEntry PrimaryGear6 { get; private set; }
        public ItemEntry QuickItem1 { get; private set; }
        public ItemEntry QuickItem2 { get; private set; }
        public ItemEntry QuickItem3 { get; private set; }
        public ItemEntry QuickItem4 { get; private set; }
        public ItemEntry Ammo1 { get; private set; }
        public ItemEntry Ammo2 { get; private set; }
        public ItemEntry Ammo3 { get; private set; }
        public ItemEntry Ammo4 { get; private set; }

        private static ItemEntry[] Take(ItemEntry[] records, int first, int count)
        {
            ItemEntry[] part = new ItemEntry[count];
            System.Array.Copy(records, first, part, 0, count);
            return part;
        }
    }
}
