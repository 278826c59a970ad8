using System;

namespace NorveTor.GPDPackage
{
    /// <summary>
    /// A plain enum without the Flags attribute, where AvatarAwardUnlocked, 0x0A, still shares bit
    /// 0x02 with AchievementUnlocked.
    /// </summary>
    public enum Flags : uint
    {
        AchievementUnlockedOffline = 0x01,
        AchievementUnlocked = 0x02,
        AvatarAwardUnlocked = 0x0A
    }
}
