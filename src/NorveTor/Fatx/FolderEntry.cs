/*
 * Lists, creates, imports, extracts and deletes the contents of a FATX directory on a drive.
 * ReadContent is the reader behind almost every query: it walks the folder's cluster chain in
 * fixed 0x40-byte entry slots and splits the loaded entries into files and folders. Each call
 * reads the disk again, so results are never cached. Creating an entry follows one order. It finds
 * a free slot, or appends a zeroed cluster. It then allocates and fills the child's clusters,
 * writes the entry, and finally links the FAT chains. Most methods report failure as false or null
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace NorveTor.Fatx
{
    /// <summary>
    /// Wraps an entry already known to be a directory; children it returns share the same drive
    /// reference.
    /// </summary>
    public sealed class FolderEntry : FatxEntry
    {
        /// <summary>
        /// Internal, so only code in this assembly turns parsed entries into folders, as
        /// ReadContent and CreateDirectory do.
        /// </summary>
        internal FolderEntry(FatxEntry entry, ref FatxDrive drive)
            : base(ref entry, ref drive) 
        {
            
        }

        /// <summary>
        /// Returns the direct children split into files and folders, or null when any step throws.
        /// Callers such as GetFiles and GetFolders treat null as an unreadable folder.
        /// </summary>
        public FolderContent ReadContent()
        {
            FolderContent returnval = new FolderContent();
            try
            {
                this.Drive.Open();

                List<FatxEntry> entries = new List<FatxEntry>();
                // Entry slots live in this folder's clusters, in chain order starting at
                // FirstBlock.
                uint[] clusters = this.PartitionRef.Fat.GetClusterChain(this.FirstBlock);
                int i = 0x0;
                while (i < clusters.Length)
                {
                    // An offset of -1 ends the whole scan, including later clusters, but keeps the
                    // entries already collected.
                    long nextPos = this.PartitionRef.ClusterToOffset(clusters[i]);
                    if (nextPos == -1)
                    {
                        break;
                    }
                    // Slot c starts at nextPos + 0x40 * c, so slot 3 begins at nextPos + 0xC0.
                    for (int c = 0x0; c < this.PartitionRef.MaximumEntriesPerCluster; c += 0x1)
                    {
                        FatxEntry f = new FatxEntry(nextPos + 0x40 * c, ref this.Drive, this, this.PartitionRef);
                        f.ForceFolder(this.PartitionRef);
                        // Loaded slots are kept. An unloaded slot flagged 0xE5 is skipped and the
                        // scan goes on, while any other unloaded slot ends this cluster's scan;
                        // the outer loop still moves on to the next cluster.
                        if (f.IsLoaded)
                        {
                            entries.Add(f);
                        }
                        else if (f.Flags != 0xE5)
                        {
                            break;
                        }
                    }

                    i += 0x1;
                }

                List<FileEntry> files = new List<FileEntry>();
                List<FolderEntry> folders = new List<FolderEntry>();

                // IsFolder decides which wrapper each entry gets, so callers receive typed
                // children.
                for (int i2 = 0x0; i2 < entries.Count; i2++ )
                {
                    if (entries[i2].IsFolder)
                    {
                        folders.Add(new FolderEntry(entries[i2], ref this.Drive));
                    }
                    else
                    {
                        files.Add(new FileEntry(entries[i2], ref this.Drive));
                    } 
                }

                returnval.fileEntries = files;
                returnval.folderEntries = folders;

                return returnval;
            }
            catch
            {
                // The exception is swallowed, so callers cannot tell why the read failed.
                returnval = null;
                return null;
            }
           
        }

        /// <summary>
        /// True when the folder holds no files and no folders; false when it can't be read.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                FolderContent content = this.ReadContent();
                return content != null && content.Files.Length + content.Folders.Length == 0x0;
            }
        }

        /// <summary>
        /// Finds the offset of the first reusable slot in this folder. clusternumber stays 0 when a
        /// slot in an existing cluster is reused. It is set to the new cluster when one had to be
        /// appended, and callers use that to decide whether to extend the folder's FAT chain.
        /// Returns -1 when no slot is free and no cluster can be found. The FAT itself is not
        /// written here.
        /// </summary>
        private long _GetNextFreeFatxEntryOffset(out uint clusternumber)
        {
            clusternumber = 0x0;
            this.Drive.Open();
            List<uint> _ClusterSequence = new List<uint>(this.PartitionRef.Fat.GetClusterChain(this.FirstBlock));
            for (int i = 0x0; i < _ClusterSequence.Count; i++)
            {
                long clusterOffset = this.PartitionRef.ClusterToOffset(_ClusterSequence[i]);
                long length = 0x40 * this.PartitionRef.MaximumEntriesPerCluster;
                this.Drive.IO.Position = clusterOffset;
                // Reads the entry area of the whole cluster at once, then inspects only the first
                // byte of each slot.
                byte[] clusterdata = this.Drive.IO.ReadBytes((int)length);
                for (int c = 0x0; c < this.PartitionRef.MaximumEntriesPerCluster; c += 0x1)
                {
                    byte status = clusterdata[0x40 * c];
                    // A slot counts as free when its first byte is 0, 0xE5 or above 0x2A. For
                    // example, 0x05 is treated as taken, while 0x30 and 0xFF are treated as free.
                    if (status == 0x0 || (status > 0x2A || status == 0xE5))
                    {
                        return clusterOffset + 0x40 * c;
                    }
                }
                clusterdata = null;
            }

            // This is reached only when every slot is taken. One free cluster is requested and
            // filled with ClusterSize zero bytes, so each of its slots starts with 0 and reads as
            // free, and the new entry lands at its start.
            uint[] newCluster = this.PartitionRef.Fat.FindFreeClusters(0x1, 0x0);
            if (newCluster.Length > 0x0)
            {
                this.Drive.IO.Position = this.PartitionRef.ClusterToOffset(newCluster[0x0]);
                byte[] emptycluster = new byte[this.PartitionRef.ClusterSize];
                this.Drive.IO.WriteBytes(emptycluster);
                _ClusterSequence.Add(newCluster[0x0]);
                clusternumber = newCluster[0x0];
                return this.PartitionRef.ClusterToOffset(newCluster[0x0]);
            }

            return -1;
        }

        /// <summary>
        /// Creates a direct subfolder. The order of steps is: check for an existing same-name
        /// folder, get a free slot, allocate and zero the folder's clusters, write the entry, then
        /// link the FAT chains. The first failing step returns false, and any exception also gives
        /// false.
        /// </summary>
        public bool CreateDirectory(string FolderName, out FolderEntry newfolder)
        {
            newfolder = null;
            // After normalizing, a name with any separator, such as "a/b" or "a\b", is treated as
            // a host path and sent to AddDirectory, and newfolder stays null.
            FolderName = FolderName.Replace("/", @"\");
            if (FolderName.Contains(@"\"))
            {
                return this.AddDirectory(FolderName);
            }

            NorveTor.Functions.XFunctions.CleanXUIDString(FolderName);

            try
            {
                FolderContent parentcontent = this.ReadContent();
                foreach (FolderEntry fe in parentcontent.folderEntries)
                {
                    if (fe.Name == FolderName)
                    {
                        // A folder with the same name blocks creation only when its IsEmpty is
                        // false.
                        if (!fe.IsEmpty)
                        {
                            return false;
                        }
                    }

                }


                uint prevcluster = 0x0;
                // prevcluster receives the cluster appended to this folder, or 0 when an existing
                // slot was reused.
                long nextEntryOffset = this._GetNextFreeFatxEntryOffset(out prevcluster);
                if (nextEntryOffset == -1)
                {
                    return false;
                }

                // The count comes from GetClusterCount applied to the cluster size. The search
                // argument is prevcluster + 1, which is 1 when no cluster was appended.
                uint[] nextClusters = this.PartitionRef.Fat.FindFreeClusters(NorveTor.Functions.XFunctions.GetClusterCount(this.PartitionRef.ClusterSize, this.PartitionRef), prevcluster + 0x1);
                if (nextClusters.Length == 0x0)
                {
                    return false;
                }
                // The new folder's clusters are zeroed before the entry points at them, so reading
                // the new folder finds empty slots instead of leftover bytes.
                if (!this.PartitionRef.ZeroClusters(nextClusters))
                {
                    return false;
                }

                // A folder entry records ClusterSize as its size; the true argument marks it as a
                // folder.
                FatxEntry newfolderentry = new FatxEntry(FolderName, nextClusters[0x0], this.PartitionRef.ClusterSize, nextEntryOffset, true, this.PartitionRef, ref this.Drive);

                if (!newfolderentry.WriteEntry())
                {
                    return false;
                }

                // The folder's own chain is rewritten only when a cluster was appended: the
                // current chain plus the new cluster. For example, chain [10, 11] with 57 appended
                // becomes [10, 11, 57].
                if (prevcluster > 0x0)
                {
                    List<uint> prevclusters = new List<uint>(this.PartitionRef.Fat.GetClusterChain(this.FirstBlock));
                    prevclusters.Add(prevcluster);
                    uint[] prevclustersArr = prevclusters.ToArray();
                    if (!this.PartitionRef.Fat.WriteClusterData(ref prevclustersArr))
                    {
                        return false;
                    }
                }

                // The new folder's chain is linked last, after its entry is already on disk.
                if (!this.PartitionRef.Fat.WriteClusterData(ref nextClusters))
                {
                    return false;
                }

                // The caller gets a wrapper it can add children to straight away, as AddDirectory
                // does.
                newfolder = new FolderEntry(newfolderentry, ref this.Drive);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies a host directory tree into this folder. It creates a folder named after the
        /// path's last component, recurses into each host subdirectory, then adds the host files.
        /// It returns false for an empty or missing path, at the first failing child, or on any
        /// exception. Children added before a failure stay in place.
        /// </summary>
        public bool AddDirectory(string FolderPath)
        {
            try
            {
                FolderPath = FolderPath.Replace("/", @"\");
                if (String.IsNullOrEmpty(FolderPath) || !Directory.Exists(FolderPath))
                {
                    return false;
                }

                // DirectoryInfo.Name gives the last component, so C:\saves\game1 yields "game1".
                // Being a plain name, it keeps CreateDirectory from routing back here.
                String foldername = new DirectoryInfo(FolderPath).Name;
                NorveTor.Functions.XFunctions.CleanXUIDString(foldername);

                FolderEntry parentFolder = null;
                if (!this.CreateDirectory(foldername, out parentFolder))
                {
                    return false;
                }

                // Children are added through the new folder, so a missing wrapper counts as
                // failure.
                if (parentFolder == null)
                {
                    return false;
                }

                string[] SubFolders = Directory.GetDirectories(FolderPath);
                foreach (string SubFolder in SubFolders)
                {
                    if (!parentFolder.AddDirectory(SubFolder))
                    {
                        return false;
                    }
                }

                string[] Files = Directory.GetFiles(FolderPath);
                // AddFiles returns false for an empty array, so this check keeps a host folder
                // with no files from failing the import.
                if (Files.Length > 0x0)
                {
                    if (!parentFolder.AddFiles(Files))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Names are compared after CleanXUIDString on both sides, not as raw strings.
        /// </summary>
        public bool ContainsFile(string name)
        {
            FileEntry[] files = this.GetFiles(false);
            foreach (FileEntry file in files)
            {
                if (NorveTor.Functions.XFunctions.CleanXUIDString(file.Name) == NorveTor.Functions.XFunctions.CleanXUIDString(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares cleaned names the same way ContainsFile does, over direct subfolders only.
        /// </summary>
        public bool ContainsDirecory(string name)
        {
            FolderEntry[] dirs = this.GetFolders(false);
            foreach (FolderEntry dir in dirs)
            {
                if (NorveTor.Functions.XFunctions.CleanXUIDString(dir.Name) == NorveTor.Functions.XFunctions.CleanXUIDString(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Imports a host file under its own file name; a path that does not exist gives false
        /// before anything is opened.
        /// </summary>
        public bool AddFile(string FilePath, bool overwrite)
        {
            FileInfo info = new FileInfo(FilePath);
            if (!info.Exists)
            {
                return false;
            }
            // The opened host file is handed to the stream overload and closed whatever it returns.
            using (Stream stream = File.Open(FilePath, FileMode.Open))
                return this.AddFile(stream, info.Name, overwrite);
        }

        /// <summary>
        /// Copies an existing entry's data, possibly from another folder, without overwriting.
        /// Exceptions, including any thrown by GetStream, give false.
        /// </summary>
        public bool AddFile(FileEntry file)
        {
            try
            {
                return this.AddFile(file.GetStream(), file.Name, false);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the stream as a new file named filename. If an entry with exactly that name
        /// exists, overwrite true returns the result of Replace on it and overwrite false returns
        /// false. Otherwise the order is: free slot, clusters sized to the stream, data chain,
        /// entry, folder-chain extension, then file-chain link.
        /// </summary>
        public bool AddFile(Stream stream, string filename, bool overwrite)
        {
            // An empty name or an unreadable stream fails before anything is written.
            if (String.IsNullOrEmpty(filename) || !stream.CanRead)
            {
                return false;
            }

            NorveTor.Functions.XFunctions.CleanXUIDString(filename);

            NorveTor.IOPackage.StreamIO BaseStream = null;

            try
            {
                // A failure to wrap the stream returns false before the folder is read.
                BaseStream = NorveTor.IOPackage.StreamIO.OpenStream(stream, true);
            }
            catch
            {
                return false;
            }

            try
            {
                FolderContent content = this.ReadContent();
                foreach (FileEntry e in content.fileEntries)
                {
                    // This is a raw string comparison, unlike the cleaned-name comparison in
                    // ContainsFile and GetFile.
                    if (e.Name == filename)
                    {
                        if (overwrite)
                        {
                            return e.Replace(BaseStream.Stream);
                        }
                        else return false;
                    }
                }

                uint prevcluster = 0x0;
                long nextEntryOffset = this._GetNextFreeFatxEntryOffset(out prevcluster);
                if (nextEntryOffset == -1)
                {
                    return false;
                }
                // The cluster count is derived from the wrapped stream's length. The search
                // argument is prevcluster + 1, as in CreateDirectory.
                uint[] nextClusters = this.PartitionRef.Fat.FindFreeClusters(NorveTor.Functions.XFunctions.GetClusterCount(BaseStream, this.PartitionRef), prevcluster + 0x1);
                if (nextClusters.Length == 0x0)
                {
                    return false;
                }
                // The data is written before the entry exists, so an entry is only created once
                // its clusters hold the content. On failure the wrapper is disposed.
                if (!this.PartitionRef.WriteChain(nextClusters, ref BaseStream))
                {
                    BaseStream._Dispose();
                    return false;
                }

                // The stored size is the stream length cast to int; in the default unchecked
                // context, lengths above int.MaxValue wrap. The false argument marks the entry as
                // a file.
                FatxEntry newEntry = new FatxEntry(filename, nextClusters[0x0], (int)BaseStream._Length, nextEntryOffset, false, this.PartitionRef, ref this.Drive);
                if (!newEntry.WriteEntry())
                {
                    return false;
                }

                // Extends this folder's chain exactly as CreateDirectory does when a cluster was
                // appended.
                if (prevcluster > 0x0)
                {
                    List<uint> prevclusters = new List<uint>(this.PartitionRef.Fat.GetClusterChain(this.FirstBlock));
                    prevclusters.Add(prevcluster);
                    uint[] prevclustersArr = prevclusters.ToArray();
                    if (!this.PartitionRef.Fat.WriteClusterData(ref prevclustersArr))
                    {
                        return false;
                    }
                }

                if (!this.PartitionRef.Fat.WriteClusterData(ref nextClusters))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds each host file without overwriting and stops at the first failure, leaving the
        /// earlier files added. A null or empty array gives false.
        /// </summary>
        public bool AddFiles(string[] Files)
        {
            if (Files == null || Files.Length == 0x0)
            {
                return false;
            }

            foreach (string FilePath in Files)
            {
                if (!this.AddFile(FilePath, false))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Marks each direct file and direct subfolder deleted, then this folder. Subfolders are
        /// only marked, not recursed into.
        /// </summary>
        public bool Delete()
        {
            bool returnok = true;
            FileEntry[] files = this.GetFiles(false);
            if (files != null)
            {
                if (files.Length > 0x0)
                {
                    foreach (FileEntry file in files)
                    {
                        returnok &= file.MarkDeleted();
                    }
                }
            }

            FolderEntry[] folders = this.GetFolders(false);
            if (folders != null)
            {
                if (folders.Length > 0x0)
                {
                    foreach (FolderEntry folder in folders)
                    {
                        returnok &= folder.MarkDeleted();
                    }
                }
            }

            // Here != binds tighter than &, and & does not short-circuit, so this.MarkDeleted
            // always runs. The result is true only if every mark succeeded and the file list could
            // be read.
            return returnok & files != null & this.MarkDeleted();
        }

        /// <summary>
        /// A name is plain when it is non-empty, has no '\', '/' or ':', and is not made only of
        /// dots and spaces. For example, ".." and "a/b" fail and "save1" passes. This keeps
        /// concatenated host paths inside the output directory.
        /// </summary>
        private static bool IsPlainEntryName(string name)
        {
            return !String.IsNullOrEmpty(name)
                && name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0
                && name.Trim('.', ' ').Length > 0x0;
        }

        /// <summary>
        /// Copies this folder's files into xOutPath\RawName on the host, and recurses when
        /// IncludeSubFolders is true. That host folder must already exist. Returns false for a
        /// non-plain folder name, a missing target or unreadable content. Children with non-plain
        /// names are skipped without error.
        /// </summary>
        public bool Extract(string xOutPath, bool IncludeSubFolders)
        {
            if (!IsPlainEntryName(this.RawName))
            {
                return false;
            }
            xOutPath = xOutPath.Replace('/', '\\');
            // 0x5C is '\', so "C:\out\" and "C:\out" both become "C:\out\Name" without a doubled
            // separator.
            if (xOutPath[xOutPath.Length - 0x1] == 0x5C)
            {
                xOutPath = String.Concat(xOutPath, this.RawName);
            }
            else
            {
                xOutPath = String.Concat(xOutPath, @"\", this.RawName);
            }

            if (!Directory.Exists( xOutPath))
            {
                return false;
            }
            FolderContent content = this.ReadContent();
            if (content == null)
            {
                return false;
            }

            foreach (FileEntry file in content.Files)
            {
                if (!IsPlainEntryName(file.Name))
                {
                    continue;
                }
                // FileMode.Create truncates a host file of the same name; FileShare.None blocks
                // other access while it is written.
                Stream fileStream = File.Open(String.Concat(xOutPath, @"\", file.Name), FileMode.Create, FileAccess.Write, FileShare.None);
                if (fileStream.CanWrite)
                {
                    file.Extract(ref fileStream);
                    fileStream.Close();
                }
            }

            if (IncludeSubFolders)
            {
                foreach (FolderEntry folder in content.Folders)
                {
                    if (!IsPlainEntryName(folder.Name))
                    {
                        continue;
                    }
                    // Passing the extended path nests each subfolder under this one. The child's
                    // result is ignored, so a subfolder whose host directory is missing is
                    // skipped.
                    folder.Extract(xOutPath, IncludeSubFolders);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the direct files and, when includesubfiles is true, those of every descendant.
        /// Returns null when this folder can't be read.
        /// </summary>
        public FileEntry[] GetFiles(bool includesubfiles)
        {
            FolderContent content = this.ReadContent();
            List<FileEntry> files = new List<FileEntry>();
            if (content == null)
            {
                return null;
            }

            if (content.Files != null && content.Files.Length > 0x0)
            {
                files.AddRange(content.Files);
            }

            // Each child's files are added here, and each grandchild is handled by a recursive
            // call that covers its own descendants. For A/B/C, A adds B's files, and C's files
            // arrive through C.GetFiles(true).
            if (includesubfiles)
            {
                foreach (FolderEntry folder in content.Folders)
                {
                    FolderContent subcontent = folder.ReadContent();
                    if (subcontent != null)
                    {
                        if (subcontent.Files != null && subcontent.Files.Length > 0x0)
                        {
                            files.AddRange(subcontent.Files);
                        }
                        if(subcontent.Folders != null && subcontent.Folders.Length > 0x0)
                        {
                            foreach (FolderEntry subfolder in subcontent.Folders)
                            {
                                FileEntry[] subfolderfiles = subfolder.GetFiles(includesubfiles);
                                if (subfolderfiles != null && subfolderfiles.Length > 0x0)
                                {
                                    files.AddRange(subfolderfiles);
                                }
                            }
                        }
                        
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Returns the first direct file whose cleaned name matches, or null.
        /// </summary>
        public FileEntry GetFile(string name)
        {
            FileEntry[] files = this.GetFiles(false);
            foreach (FileEntry file in files)
            {
                if (NorveTor.Functions.XFunctions.CleanXUIDString(file.Name) == NorveTor.Functions.XFunctions.CleanXUIDString(name))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// The descendant traversal mirrors GetFiles. For a chain A/B/C/D/E, A returns [B, C, D,
        /// E]: B is a direct child, C comes from B's content, and D and E come from
        /// C.GetFolders(true).
        /// </summary>
        public FolderEntry[] GetFolders(bool includesubfolders)
        {
            FolderContent content = this.ReadContent();
            List<FolderEntry> folders = new List<FolderEntry>();
            if (content == null)
            {
                return null;
            }

            if (content.Folders != null && content.Folders.Length > 0x0)
            {
                folders.AddRange(content.Folders);
            }

            if (includesubfolders)
            {
                foreach (FolderEntry fldr in content.Folders)
                {
                    FolderContent subcontent = fldr.ReadContent();
                    if (subcontent != null)
                    {
                        if (subcontent.Folders != null && subcontent.Folders.Length > 0x0)
                        {
                            folders.AddRange(subcontent.Folders);
                            foreach (FolderEntry subfldr in subcontent.Folders)
                            {
                                FolderEntry[] subfolders = subfldr.GetFolders(includesubfolders);
                                if (subfolders != null && subfolders.Length > 0x0)
                                {
                                    folders.AddRange(subfolders);
                                }
                            }
                        }
                    }
                }
            }
            return folders.ToArray();
        }

        /// <summary>
        /// Returns the content's array as it is, without copying it into a new list.
        /// </summary>
        public FolderEntry[] GetFolders()
        {
            FolderContent content = this.ReadContent();
            if (content == null)
            {
                return null;
            }
            else return content.Folders;
        }

        /// <summary>
        /// The first match in GetFolders order wins, so a direct child beats a deeper folder with
        /// the same cleaned name.
        /// </summary>
        public FolderEntry GetDirectory(string name, bool includesub)
        {
            FolderEntry[] folders = this.GetFolders(includesub);
            foreach (FolderEntry folder in folders)
            {
                if (NorveTor.Functions.XFunctions.CleanXUIDString(folder.Name) == NorveTor.Functions.XFunctions.CleanXUIDString(name))
                {
                    return folder;
                }
            }
            return null;
        }

        /// <summary>
        /// True while the folder's drive is open.
        /// </summary>
        public bool IsConnected
        {
            get { return this.Drive != null && this.Drive.Connected; }
        }

        /// <summary>
        /// A direct child folder by cleaned name; an empty name gives this folder. A miss, or a
        /// drive that is not connected, returns null and leaves the reason in error.
        /// </summary>
        public FolderEntry GetFolder(string name, ref string error, bool connected = true)
        {
            // Uses the caller's flag; IsConnected is not checked here.
            if (!connected)
            {
                error = "The drive is not connected.";
                return null;
            }
            if (name.Length == 0)
            {
                return this;
            }
            // Only direct children are searched, and error is left unchanged when a folder is
            // found.
            FolderEntry folder = this.GetDirectory(name, false);
            if (folder == null)
            {
                error = "No folder named " + name + " in " + this.Name + ".";
            }
            return folder;
        }
    }
}
