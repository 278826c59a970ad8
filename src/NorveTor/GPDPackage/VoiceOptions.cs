namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned audio routing, where OnlyHeadset is zero and so the default.
    /// </summary>
    public enum VoiceOptions : uint
    {
        Both = 2,
        OnlyHeadset = 0,
        OnlySpeaker = 1
    }
}
