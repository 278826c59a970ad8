namespace App.Holders
{
    using System;

    /// <summary>
    /// Stand-in for the reader of the program's hidden value blob, which is not in this source.
    /// Every value asked for stops with a message naming its number.
    /// </summary>
    internal static class ResourceReader
    {
        internal static int ReadInt32(int number)
        {
            throw Hidden(number);
        }

        internal static long ReadInt64(int number)
        {
            throw Hidden(number);
        }

        internal static float ReadSingle(int number)
        {
            throw Hidden(number);
        }

        internal static double ReadDouble(int number)
        {
            throw Hidden(number);
        }

        internal static NotSupportedException Hidden(int number)
        {
            return new NotSupportedException("Hidden value " + number + " is not in this source.");
        }
    }
}
