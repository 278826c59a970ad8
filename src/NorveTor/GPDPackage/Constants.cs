namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Sizes and sentinels of the GPD records. A sync list record is two int64 values;
    /// FreeSpaceErrorCode is what AllocateData gives when no space is found.
    /// </summary>
    public enum Constants : long
    {
        ErrorCode = 0xFFFFFFFF,
        FreeSpaceErrorCode = -1,
        SyncListSegmentLength = 16
    }
}
