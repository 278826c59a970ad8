namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned camera positions zero to two, with Behind as the default.
    /// </summary>
    public enum RaceCamLocation : uint
    {
        Behind = 0,
        InFront = 1,
        Inside = 2
    }
}
