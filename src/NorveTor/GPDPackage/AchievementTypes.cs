namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Byte-sized achievement kinds numbered 0x01 to 0x07, so a zero byte has no name.
    /// </summary>
    public enum AchievementTypes : byte
    {
        Completion = 0x01,
        Leveling = 0x02,
        Unlock = 0x03,
        Event = 0x04,
        Tournament = 0x05,
        Checkpoint = 0x06,
        Other = 0x07
    }
}
