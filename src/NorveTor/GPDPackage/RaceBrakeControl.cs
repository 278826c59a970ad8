namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned control choice numbered from one, so zero has no name.
    /// </summary>
    public enum RaceBrakeControl : uint
    {
        Button = 1,
        Trigger = 2
    }
}
