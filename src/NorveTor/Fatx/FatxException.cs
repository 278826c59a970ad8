using System;

namespace NorveTor.Fatx
{
    /// <summary>
    /// A drive scan that cannot go on, with the reason the folder search left.
    /// </summary>
    public class FatxException : Exception
    {
        public FatxException(string message) : base(message)
        {
        }
    }
}
