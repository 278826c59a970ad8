using System.Collections.Generic;

namespace NorveTor.IOPackage
{
    internal static class ListExtensions
    {
        /// <summary>
        /// Sets the count: growing appends zero bytes, shrinking drops the tail.
        /// </summary>
        internal static void Resize(this List<byte> list, int count)
        {
            if (count > list.Count)
            {
                list.AddRange(new byte[count - list.Count]);
            }
            else
            {
                list.RemoveRange(count, list.Count - count);
            }
        }
    }
}
