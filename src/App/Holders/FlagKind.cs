namespace App.Holders
{
    /// <summary>
    /// Stored as a byte with only 0, 2 and 4 named, so any other cast byte gives an unnamed value.
    /// </summary>
    internal enum FlagKind : byte
    {
        Option0 = 0,
        Option2 = 2,
        Option4 = 4,
    }
}
