namespace NorveTor.Fatx
{
    /// <summary>
    /// Two device kinds, where PhysicalDrive is zero and the default.
    /// </summary>
    public enum DeviceType
    {
        PhysicalDrive,
        LogicalDrive
    }
}
