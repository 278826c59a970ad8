/*
 * Reads a FATX-style partition header from the drive's stream, sizes its allocation table, and
 * loads the root directory into folder and file lists. Root files whose names don't start with a
 * given string are tried as nested partitions, and those that come out valid move from the file
 * list into the sub-partition list. CreateDirectory finds a free root entry slot, adding a new
 * root cluster when none is free, then zeroes the new folder's clusters, writes its entry and
 * records the cluster chains in the table. Cluster numbers become byte positions through
 * ClusterToOffset, which needs the fatType, Fat and DirectoryOffset the constructor sets.
 */
namespace NorveTor.Fatx
{
  using App.Holders;
  using NorveTor.Functions;
  using NorveTor.IOPackage;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public sealed class Partition
  {
    /// <summary>
    /// Absolute byte position of the partition header; FatOffset and RootDirectoryOffset are both
    /// measured from it.
    /// </summary>
    internal long StartOffset;
    internal uint FirstCluster;
    internal byte[] FatData;
    /// <summary>
    /// Table size in bytes, rounded by the constructor; the data area begins this far past the
    /// header area.
    /// </summary>
    internal int DirectoryOffset;
    internal uint SectorsPerCluster;
    internal List<FolderEntry> FolderList;
    internal List<FileEntry> FileList;
    internal FatType fatType;
    internal FatxDrive Drive;
    internal FatTable Fat;
    internal List<Partition> SubPartitionList;
    internal string label;

    /// <summary>
    /// If the header marker does not match, this returns early and leaves FolderList and FileList
    /// null, so IsValid then takes its fallback branch.
    /// </summary>
    internal Partition(long StartingOffset, long PartitionLength, FatxDrive parent, string Name)
    {
      this.Drive = parent;
      this.label = Name;
      this.StartOffset = StartingOffset;

      this.Drive.Open();
      // Byte order is set before any header field is read, since every ReadUInt32 below depends on
      // it.
      this.Drive.IO.IsBigEndian = ResourceReader.ReadInt32(26600) != 0;
      this.Drive.IO.Seek(StartingOffset);
      if ((int)this.Drive.IO.ReadUInt32() != ResourceReader.ReadInt32(26604))
        return;

      // This read also moves the stream, so the next ReadUInt32 gets the field that follows these
      // bytes.
      this.FatData = this.Drive.IO.ReadBytes(ResourceReader.ReadInt32(26608));
      this.SectorsPerCluster = this.Drive.IO.ReadUInt32();

      // PartitionLength is used as a length here; nested partitions pass their file size.
      // SectorsPerCluster is read first because ClusterSize depends on it, and a zero value makes
      // this division throw.
      UInt32 ClusterCount = (UInt32)(PartitionLength / this.ClusterSize);
      // The cluster count picks one of two FatType values. For example, a 1 GiB length with
      // 16384-byte clusters gives 65536 clusters, which is then compared with the threshold.
      if (ClusterCount < (UInt32)ResourceReader.ReadInt32(26612))
        this.fatType = (FatType)(byte)ResourceReader.ReadInt32(26616);
      else
        this.fatType = (FatType)(byte)ResourceReader.ReadInt32(26620);
      // Header fields are read in stream order, so this must stay after SectorsPerCluster.
      this.FirstCluster = this.Drive.IO.ReadUInt32();

      // The FatType value chosen above is also used as the width of one table entry when sizing
      // the table.
      this.DirectoryOffset = (int)ClusterCount * (byte)this.fatType;

      // this is the offset to where the files are held.
      this.DirectoryOffset += ResourceReader.ReadInt32(26624) - (this.DirectoryOffset % ResourceReader.ReadInt32(26628));

      // The table's cluster count is what remains after the header area and the table, divided by
      // the cluster size. Fat must exist before ClusterToOffset is called, because that method
      // checks Fat.ClusterCount.
      this.Fat = new FatTable(this.Drive, this.FatOffset, this.DirectoryOffset, (UInt32)((PartitionLength - ResourceReader.ReadInt32(26632) - this.DirectoryOffset) / this.ClusterSize), this.fatType);
      // This local shadows the RootDirectoryOffset property; it holds the byte position of the
      // first root cluster.
      long RootDirectoryOffset = this.ClusterToOffset(this.FirstCluster);

      this.FolderList = new List<FolderEntry>();
      this.FileList = new List<FileEntry>();

      List<FatxEntry> AllEntries = new List<FatxEntry>();

      this.Drive.IO.Seek(RootDirectoryOffset);

      // Only one cluster's worth of root entries is scanned. The scan stops at the first entry
      // that does not load and whose flags differ from the skip value.
      for (int i = ResourceReader.ReadInt32(26636); i < this.MaximumEntriesPerCluster; i += ResourceReader.ReadInt32(26648))
      {
        FatxEntry tFatxEntry = new FatxEntry(RootDirectoryOffset + (ResourceReader.ReadInt32(26640) * i), ref this.Drive, null, this);

        tFatxEntry.ForceFolder(this);

        if (tFatxEntry.IsLoaded)
        {
          AllEntries.Add(tFatxEntry);
        }
        else if (tFatxEntry.Flags != ResourceReader.ReadInt32(26644))
          break;
      }

      foreach (FatxEntry fe in AllEntries)
      {
        if (fe.IsFolder) // this is a folder.
          this.FolderList.Add(new FolderEntry(fe, ref this.Drive));
        else // this is a file.
          this.FileList.Add(new FileEntry(fe, ref this.Drive));
      }

      this.SubPartitionList = new List<Partition>();

      // Each nested partition is removed from FileList as soon as it is found, so the index has to
      // be adjusted inside the loop.
      for (int i = ResourceReader.ReadInt32(26652); i < this.FileList.Count; i += ResourceReader.ReadInt32(26660))
      {
        if (!this.FileList[i].Name.ToLower().StartsWith(StringTable.ReadString(19679)))
        {
          // Builds the partition recursively, using the file's first cluster as its start and its
          // size as its length. It reads its own header and may find further nested partitions.
          Partition subPartition = new Partition(this.ClusterToOffset(this.FileList[i].StartBlock), this.FileList[i].FileSize, this.Drive, this.FileList[i].Name);

          if (subPartition.IsValid)
          {
            this.SubPartitionList.Add(subPartition);
            this.FileList.RemoveAt(i);
            // After RemoveAt, the next file has shifted down into index i, so i is stepped back to
            // avoid skipping it.
            i -= ResourceReader.ReadInt32(26656);
          }
        }
      }
    }

    /// <summary>
    /// ToArray returns a new array, so callers cannot add to or remove from the internal lists.
    /// </summary>
    public FolderEntry[] Folders { get { return this.FolderList.ToArray(); } }
    public FileEntry[] Files { get { return this.FileList.ToArray(); } }
    public Partition[] SubPartitions { get { return this.SubPartitionList.ToArray(); } }

    internal long FatOffset
    {
      get
      {
        return this.StartOffset + ResourceReader.ReadInt32(26368);
      }
    }

    /// <summary>
    /// Data-area start: the header area plus the table, measured from StartOffset. Cluster offsets
    /// are computed from here.
    /// </summary>
    private long RootDirectoryOffset
    {
      get
      {
        return this.StartOffset + ResourceReader.ReadInt32(26372) + this.DirectoryOffset;
      }
    }

    /// <summary>
    /// For example, 32 sectors per cluster times 512 bytes per sector gives 16384. It is zero until
    /// the constructor has read SectorsPerCluster.
    /// </summary>
    internal int ClusterSize
    {
      get
      {
        return (int)(this.SectorsPerCluster * this.Drive.BytesPerSector);
      }
    }

    /// <summary>
    /// Integer division, truncated to short; it bounds both the root scan and the free-slot search.
    /// </summary>
    internal short MaximumEntriesPerCluster
    {
      get
      {
        return (short)(this.ClusterSize / ResourceReader.ReadInt32(26376));
      }
    }

    public bool IsValid
    {
      get
      {
        if (this.FolderList != null && this.FileList != null)
          return (this.FolderList.Count + this.FileList.Count == ResourceReader.ReadInt32(26380) ? 1 : 0) == ResourceReader.ReadInt32(26384);
        return ResourceReader.ReadInt32(26388) != 0;
      }
    }

    public string PartitionName { get { return this.label; } }

    /// <summary>
    /// If a folder with this name already exists and is not empty, the method fails. An empty one
    /// is dropped from the list and recreated. Any exception yields the fallback result rather than
    /// propagating.
    /// </summary>
    public bool CreateDirectory(string FolderName, out FolderEntry newfolder)
    {
      newfolder = null;

      XFunctions.CleanXUIDString(FolderName);

      try
      {
        foreach (FolderEntry fe in FolderList)
          if (fe.Name.Equals(FolderName))
          {
            if (!fe.IsEmpty)
              return ResourceReader.ReadInt32(26392) != 0;
            // break must follow Remove immediately, since continuing a foreach over a modified
            // List throws InvalidOperationException.
            FolderList.Remove(fe);
            break;
          }

        UInt32 newRootCluster;
        long entryOffset = FindFreeFileAddress(out newRootCluster);

        if (entryOffset == ResourceReader.ReadInt32(26400))
          return ResourceReader.ReadInt32(26404) != 0;

        // The search start is derived from newRootCluster, so it moves past a root cluster that
        // FindFreeFileAddress has just claimed.
        UInt32[] folderClusters = Fat.FindFreeClusters(XFunctions.GetClusterCount(this.ClusterSize, this), newRootCluster + (UInt32)ResourceReader.ReadInt32(26408));

        if (folderClusters.Length == 0)
          return ResourceReader.ReadInt32(26412) != 0;

        // New clusters are zeroed before the entry pointing at them is written.
        if (!ZeroClusters(folderClusters))
          return ResourceReader.ReadInt32(26416) != 0;

        FatxEntry feFolder = new FatxEntry(FolderName, folderClusters[ResourceReader.ReadInt32(26420)], this.ClusterSize, entryOffset, ResourceReader.ReadInt32(26424) != 0, this, ref this.Drive);

        if (!feFolder.WriteEntry())
          return ResourceReader.ReadInt32(26428) != 0;

        // A new root cluster from FindFreeFileAddress is only added to that method's local list,
        // so the extended root chain is saved to the table here.
        if (newRootCluster > (UInt32)ResourceReader.ReadInt32(26432))
        {
          List<UInt32> rootChain = Fat.GetClusterChain(this.FirstCluster).ToList();

          rootChain.Add(newRootCluster);

          UInt32[] rootChainArray = rootChain.ToArray();

          if (!Fat.WriteClusterData(ref rootChainArray))
            return ResourceReader.ReadInt32(26436) != 0;
        }

        if (!Fat.WriteClusterData(ref folderClusters))
          return ResourceReader.ReadInt32(26440) != 0;

        newfolder = new FolderEntry(feFolder, ref this.Drive);
        this.FolderList.Add(newfolder);

        return ResourceReader.ReadInt32(26444) != 0;
      }
      catch
      {
        return ResourceReader.ReadInt32(26448) != 0;
      }
    }

    /// <summary>
    /// Walks the root chain cluster by cluster and returns the offset of the first slot whose flag
    /// byte is zero, above a limit, or equal to a marker. If no slot is free, it claims one
    /// cluster, zero-fills it on disk, and returns its offset and its number through clusterNum. If
    /// no cluster can be claimed either, it returns the fallback value and leaves clusterNum at its
    /// initial value.
    /// </summary>
    private long FindFreeFileAddress(out uint clusterNum)
    {
      clusterNum = (uint)ResourceReader.ReadInt32(26452);

      this.Drive.Open();

      List<uint> RootFatTable = Fat.GetClusterChain(this.FirstCluster).ToList();

      int RootFatIndex = ResourceReader.ReadInt32(26456);

      while (RootFatIndex < RootFatTable.Count)
      {
        long AbsoluteClusterOffset = this.ClusterToOffset(RootFatTable[RootFatIndex]);

        long clusterBytes = ResourceReader.ReadInt32(26460) * this.MaximumEntriesPerCluster;

        this.Drive.IO.Seek(AbsoluteClusterOffset);

        byte[] bytes = this.Drive.IO.ReadBytes((int)clusterBytes);

        int i = ResourceReader.ReadInt32(26464);

        while (i < MaximumEntriesPerCluster)
        {
          byte entryFlags = bytes[ResourceReader.ReadInt32(26468) * i];

          if (entryFlags == 0 ||
             entryFlags > ResourceReader.ReadInt32(26472) ||
             entryFlags == ResourceReader.ReadInt32(26476))
          {
            return AbsoluteClusterOffset + (ResourceReader.ReadInt32(26480) * i);
          }
          i += ResourceReader.ReadInt32(26484);
        }
        RootFatIndex += ResourceReader.ReadInt32(26488);
      }

      UInt32[] newRootCluster = Fat.FindFreeClusters((uint)ResourceReader.ReadInt32(26492), (uint)ResourceReader.ReadInt32(26496));

      if (newRootCluster.Length > ResourceReader.ReadInt32(26500))
      {
        this.Drive.IO.Seek(ClusterToOffset(newRootCluster[ResourceReader.ReadInt32(26504)]));

        byte[] emptyCluster = new byte[this.ClusterSize];

        this.Drive.IO.WriteBytes(emptyCluster);

        // This changes only the local list; the table itself is not written here.
        RootFatTable.Add(newRootCluster[ResourceReader.ReadInt32(26508)]);

        clusterNum = newRootCluster[ResourceReader.ReadInt32(26512)];

        return ClusterToOffset(newRootCluster[ResourceReader.ReadInt32(26516)]);
      }

      return ResourceReader.ReadInt32(26520);
    }

    /// <summary>
    /// Subtracts a base from the FatType byte, and two of the resulting cases use the same formula:
    /// (cluster minus a base) times ClusterSize, plus RootDirectoryOffset. A zero, marker or
    /// out-of-range cluster returns the fallback instead.
    /// </summary>
    internal long ClusterToOffset(uint cluster)
    {
      // Only two FatType values map to offsets. Any other value gets the fallback result.
      switch ((byte)this.fatType - ResourceReader.ReadInt32(26524))
      {
        case 0:
          if ((int)cluster != ResourceReader.ReadInt32(26528) && cluster != 0u && cluster < this.Fat.ClusterCount)
            return (long)(uint)((int)cluster - ResourceReader.ReadInt32(26532)) * this.ClusterSize + this.RootDirectoryOffset;
          return ResourceReader.ReadInt32(26536);
        case 1:
          break;
        case 2:
          if ((int)cluster != ResourceReader.ReadInt32(26540) && cluster != 0u && cluster < this.Fat.ClusterCount)
            return (long)(uint)((int)cluster - ResourceReader.ReadInt32(26544)) * this.ClusterSize + this.RootDirectoryOffset;
          return ResourceReader.ReadInt32(26548);
      }
      return ResourceReader.ReadInt32(26552);
    }

    /// <summary>
    /// Slice i is read from byte i*ClusterSize of data and written to clusters[i], so the chain
    /// order follows the stream order. Each cluster is flushed before the next one, and any
    /// exception returns the fallback result.
    /// </summary>
    internal bool WriteChain(uint[] clusters, ref StreamIO data)
    {
      try
      {
        this.Drive.Open();
        for (int i = ResourceReader.ReadInt32(26556); i < clusters.Length; i += ResourceReader.ReadInt32(26568))
        {
          this.Drive.IO.Seek(this.ClusterToOffset(clusters[i]));
          data.Seek(i * this.ClusterSize);
          this.Drive.IO.WriteBytes(data.ReadBytes(this.ClusterSize, ResourceReader.ReadInt32(26560) != 0), ResourceReader.ReadInt32(26564) != 0);
          this.Drive.IO.Flush();
        }
        return ResourceReader.ReadInt32(26572) != 0;
      }
      catch
      {
        return ResourceReader.ReadInt32(26576) != 0;
      }
    }

    /// <summary>
    /// A new zero-filled buffer of ClusterSize bytes is written over each listed cluster, with a
    /// flush after each.
    /// </summary>
    internal bool ZeroClusters(uint[] clusters)
    {
      try
      {
        this.Drive.Open();
        for (int i = ResourceReader.ReadInt32(26580); i < clusters.Length; i += ResourceReader.ReadInt32(26588))
        {
          this.Drive.IO.Seek(this.ClusterToOffset(clusters[i]));
          this.Drive.IO.WriteBytes(new byte[this.ClusterSize], ResourceReader.ReadInt32(26584) != 0);
          this.Drive.IO.Flush();
        }
        return ResourceReader.ReadInt32(26592) != 0;
      }
      catch
      {
        return ResourceReader.ReadInt32(26596) != 0;
      }
    }
  }
}
