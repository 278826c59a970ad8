namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned difficulty, where Normal is zero and so the default.
    /// </summary>
    public enum GeneralDifficulty : uint
    {
        Easy = 1,
        Hard = 2,
        Normal = 0
    }
}
