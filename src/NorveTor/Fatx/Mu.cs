namespace NorveTor.Fatx
{
    /// <summary>
    /// Two long offsets, where Partition1 starts at zero and Partition2 at 0x7FF000.
    /// </summary>
    public enum MU : long
    {
        Partition1 = 0x000000,
        Partition2 = 0x7FF000,
    }
}
