namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Byte tiers, where None is zero and Gold, 0x60, is twice Silver, 0x30.
    /// </summary>
    public enum Membership : byte
    {
        Gold = 0x60,
        None = 0x00,
        Silver = 0x30
    }
}
