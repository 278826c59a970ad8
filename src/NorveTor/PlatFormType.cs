namespace NorveTor
{
    /// <summary>
    /// Single platforms take 0 to 2, and after the explicit 4 the implicit numbering continues 5,
    /// 6, 7, so 3 has no name.
    /// </summary>
    public enum PlatFormType : int
    {
        PS3,
        XBOX360,
        PC,
        PS3_XBOX360 = 4,
        PS3_PC,
        XBOX360_PC,
        ALL
        
    }
}
