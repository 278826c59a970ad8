using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.Fatx;
using NorveTor.Helpers;

namespace App.Holders
{
    /// <summary>
    /// Each FAT entry is (byte)fatType bytes wide, and cluster n sits at fatOffset + n * width.
    /// With width 4, cluster 10 is at fatOffset + 40.
    /// </summary>
    sealed class FatTable
    {
        public FatxDrive Drive;
        public uint ClusterCount;
        private FatType fatType;
        internal long dataOffset;
        internal long fatOffset;

        public FatTable(FatxDrive drive, long fatStart, long dataStart, uint clusterCount,
                        FatType type)
        {
            Drive = drive;
            ClusterCount = clusterCount;
            fatType = type;
            dataOffset = dataStart;
            fatOffset = fatStart;
        }

        /// <summary>
        /// Frees clusters by zeroing their entries. Values of 0 or at least ClusterCount are
        /// skipped. Returns false on any I/O exception, but entries already written stay zeroed.
        /// </summary>
        internal bool WriteChain(ref uint[] chain)
        {
            if (fatType == 0)
            {
                return 0 != 0;
            }
            try
            {
                for (int index = 0; index < chain.Length; index += 1)
                {
                    if (chain[index] < ClusterCount &&
                        chain[index] != 0u)
                    {
                        Drive.IO.SetAddress(fatOffset + (chain[index]*(byte) fatType));
                        Drive.IO.WriteBytes(new byte[(byte) fatType]);
                    }
                }
                return 1 != 0;
            }
            catch
            {
                return 0 != 0;
            }
        }

        /// <summary>
        /// Narrow entries are left-padded with zero bytes to four for the big-endian read. For
        /// example, 12 34 becomes 00 00 12 34, which is 0x1234.
        /// </summary>
        private uint ReadEntry(uint cluster)
        {
            if (fatType == 0)
            {
                return 0;
            }
            Drive.IO.SetAddress(fatOffset + (cluster*(byte) fatType));
            List<byte> bytes = Drive.IO.ReadBytes((byte) fatType, 0 == 0).ToList();
            for (int count = (byte) fatType; count < 4; count += 1)
            {
                bytes.Insert(0, 0);
            }
            return BitHelpers.FromByteArrayBigEndian(bytes.ToArray(), 0);
        }

        internal uint[] GetClusterChain(uint cluster)
        {
            List<uint> chain = new List<uint>();
            uint next;
            // Following stops at entry 0, at a value of ClusterCount or more, or when a cluster
            // repeats.
            for (; cluster < ClusterCount && cluster != 0u; cluster = next)
            {
                // Only flag values 2 and 4 (the entry widths) keep following. Any other value
                // returns what has been collected so far.
                switch ((byte) fatType - 2)
                {
                    case 0:
                        if ((int) cluster == -1)
                        {
                            return chain.ToArray();
                        }
                        break;
                    case 2:
                        if ((int) cluster == -2)
                        {
                            return chain.ToArray();
                        }
                        break;
                    case 1:

                    default:
                        return chain.ToArray();
                }
                // A cluster seen twice means the table loops, so stop instead of cycling forever.
                if (chain.Contains(cluster))
                {
                    break;
                }
                chain.Add(cluster);
                next = ReadEntry(cluster);
            }
            return chain.ToArray();
        }

        /// <summary>
        /// Links each cluster to its successor. For the chain {5, 9, 12}, entry 5 gets 9, entry 9
        /// gets 12, and entry 12 gets the end mark (all ones).
        /// </summary>
        internal bool WriteClusterData(ref uint[] chain)
        {
            if (fatType == 0)
            {
                return 0 != 0;
            }
            int index;
            uint next;
            bool result;
            try
            {
                for (index = 0; index < chain.Length; index += 1)
                {
                    Drive.IO.SetAddress(fatOffset + (chain[index]*(byte) fatType));
                    // The last cluster gets the end mark, not 0, which would read as free; past
                    // ClusterCount, GetClusterChain treats it as the end of the chain.
                    next = index < chain.Length - 1 ? chain[index + 1] : 0xFFFFFFFF;
                    // Flag 2 writes a 16-bit entry and flag 4 writes a 32-bit entry. Other nonzero
                    // flags write nothing yet still return true.
                    switch ((byte) fatType - 2)
                    {
                        case 0:
                            Drive.IO.WriteFatxNodeEntry((ushort) next);
                            continue;
                        case 2:
                            break;
                        default:
                            continue;
                    }
                    Drive.IO.WriteFatxCluster(next);
                }
                result = 1 != 0;
            }
            catch
            {
                result = 0 != 0;
            }
            return result;
        }

        /// <summary>
        /// Collects clusters whose entry is 0, scanning upward from start. Returns exactly count
        /// clusters, or an empty array when fewer are free before ClusterCount.
        /// </summary>
        internal uint[] FindFreeClusters(uint count, uint start)
        {
            List<uint> found = new List<uint>();
            for (uint cluster = start; cluster < ClusterCount; cluster += 1u)
            {
                // The count is checked before each cluster is read, so the scan stops as soon as
                // enough are found.
                if (found.LongCount() == count)
                {
                    return found.ToArray();
                }
                Drive.IO.SetAddress(fatOffset + (byte) fatType*cluster);
                uint entry = 0u;
                switch ((byte) fatType - 2)
                {
                    case 0:
                        entry = Drive.IO.ReadFatxNodeEntry();
                        break;
                    case 2:
                        entry = Drive.IO.ReadUInt32();
                        break;
                }
                if (entry == 0u)
                {
                    found.Add(cluster);
                }
            }
            return found.LongCount() == count ? found.ToArray() : new uint[0];
        }
    }
}
