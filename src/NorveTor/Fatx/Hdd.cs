namespace NorveTor.Fatx
{
    /// <summary>
    /// Offsets use a long base because Partition2, 0x80080000, already exceeds int.MaxValue, and
    /// Partition3 exceeds the uint range as well.
    /// </summary>
    public enum HDD : long
    {
        SecuritySector = 0x2000,
        Partition1 = 0x80000,
        Partition2 = 0x80080000,
        Partition3 = 0x118eb0000,
        Partition4 = 0x120eb0000,
        Partition5 = 0x130eb0000
    }
}
