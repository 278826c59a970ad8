namespace NorveTor.Fatx
{
    /// <summary>
    /// Byte-sized drive kinds running 0x00 to 0x04, with Unknown at zero.
    /// </summary>
    public enum DriveTypes : byte
    {
        Unknown = 0x00,
        HardDrive = 0x01,
        MemoryUnit = 0x02,
        DevHardDrive = 0x03,
        USBFlashDrive = 0x04
    }
}
