/*
 * Shares one object of any type assembly-wide through a static field; readers must cast it.
 */
namespace App.Holders
{
    internal sealed class CacheHolder
    {
        internal static object Cache;
    }
}
