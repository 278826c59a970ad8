namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned control choice, where Trigger is zero and the default.
    /// </summary>
    public enum RaceSpeedControl : uint
    {
        Button = 1,
        Trigger = 0
    }
}
