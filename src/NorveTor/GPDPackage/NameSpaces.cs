using System;

namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Unsigned 16-bit namespace ids, where Nothing is zero and the named ids run from one to six.
    /// </summary>
    public enum NameSpaces : ushort
    {
        Achievement = 1,
        Image = 2,
        Settings = 3,
        Title = 4,
        String = 5,
        AvatarAward = 6,
        Nothing = 0

    }
}
