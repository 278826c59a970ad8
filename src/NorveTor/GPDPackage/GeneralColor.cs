namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned colour ids 0 to 11, listed out of order, with None at zero and no gaps between
    /// values.
    /// </summary>
    public enum GeneralColor : uint
    {
        Black = 1,
        Blue = 8,
        Brown = 10,
        Green = 9,
        None = 0,
        Orange = 4,
        Pink = 5,
        Purple = 7,
        Red = 6,
        Silver = 11,
        White = 2,
        Yellow = 3
    }
}
