using System;

namespace NorveTor.GPDPackage
{
    /// <summary>
    /// Three source kinds with implicit values zero to two, so LocalFile is the default.
    /// </summary>
    public enum StreamType
    {
        LocalFile,
        Buffer,
        Stream
    }
}
