namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned choice of stick, with LeftStick as zero and RightStick as one.
    /// </summary>
    public enum ActionMovementStick : uint
    {
        LeftStick,
        RightStick
    }
}
