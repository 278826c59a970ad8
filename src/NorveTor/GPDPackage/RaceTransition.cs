namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned choice, where Automatic is zero and Manual is one.
    /// </summary>
    public enum RaceTransition : uint
    {
        Automatic = 0,
        Manual = 1
    }
}
