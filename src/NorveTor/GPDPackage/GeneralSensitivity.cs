namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned sensitivity, where Medium is zero and so the default.
    /// </summary>
    public enum GeneralSensitivity : uint
    {
        High = 2,
        Low = 1,
        Medium = 0
    }
}
