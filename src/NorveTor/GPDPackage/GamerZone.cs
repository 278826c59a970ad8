namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned zone ids, where Xbox is zero and Unknown is 255.
    /// </summary>
    public enum GamerZone : uint
    {
        Cheater = 5,
        Family = 3,
        Pro = 2,
        Recreation = 1,
        Underground = 4,
        Unknown = 255,
        Xbox = 0
    }
}
