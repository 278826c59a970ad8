using NorveTor.Fatx;
using NorveTor.IOPackage;

namespace NorveTor.Functions
{
    /// <summary>
    /// Small helpers for FATX names and sizes.
    /// </summary>
    public static class XFunctions
    {
        /// <summary>
        /// The name without the NUL and 0xFF bytes that pad FATX name fields, nor outer spaces.
        /// </summary>
        public static string CleanXUIDString(string name)
        {
            return name.Trim('\0', '\xFF', ' ');
        }

        /// <summary>
        /// The clusters of the partition that length bytes fill: 1 byte to one cluster take 1, one
        /// byte more takes 2, and 0 takes none.
        /// </summary>
        public static uint GetClusterCount(long length, Partition partition)
        {
            return (uint)((length + partition.ClusterSize - 1) / partition.ClusterSize);
        }

        public static uint GetClusterCount(StreamIO data, Partition partition)
        {
            return GetClusterCount(data.Length, partition);
        }
    }
}
