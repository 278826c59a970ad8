namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Setting and string IDs of a GPD. Callers cast longs to it, so it is long-backed.
    /// The title-specific IDs are the profile's three per-title blobs. GSD (the possible
    /// gamerscore) and SyncGSData (the unlocked gamerscore) are assumed to be the two per-title
    /// gamercard settings.
    /// </summary>
    public enum IDs : long
    {
        GSD = 0x10040038,
        SyncGSData = 0x10040039,
        TitleSpecific1 = 0x63E83FFF,
        TitleSpecific2 = 0x63E83FFE,
        TitleSpecific3 = 0x63E83FFD
    }
}
