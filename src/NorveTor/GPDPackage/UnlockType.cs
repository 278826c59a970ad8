namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Locked is zero, while the unlocked values 18 and 19 differ only in the lowest bit.
    /// </summary>
    public enum UnlockType
    {
        Locked = 0,
        UnlockedOffline = 18,
        UnlockedOnline = 19
    }
}
