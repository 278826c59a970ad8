namespace NorveTor.Fatx
{
    /// <summary>
    /// Two long offsets, where Partition1 is 0x8000400 and Partition2 is 0x20000000.
    /// </summary>
    public enum USB : long
    {
        Partition1 = 0x8000400,
        Partition2 = 0x20000000
    }
}
