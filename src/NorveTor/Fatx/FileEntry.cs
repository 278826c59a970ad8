/*
 * Reads and rewrites one file's data on a FATX partition by following its cluster chain through
 * the partition's FAT. Every Extract overload funnels into Extract(ref Stream, long), which copies
 * whole clusters and then a partial last cluster. Both Replace overloads end in Replace(Stream),
 * which writes the input to newly found clusters before repointing the entry. GetStream maps the
 * chain onto the drive stream, and IsSTFS, GetImage and GetSTFSPackage read through that map.
 * FileSize is shared state: Extract changes it temporarily and Replace restores it on failure,
 * while progress goes to subscribers through ClientProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorveTor;
using NorveTor.FTP;
using NorveTor.Functions;
using NorveTor.iExtensions;
using NorveTor.IOPackage;
using NorveTor.Properties;
using NorveTor.STFSPackage;

namespace NorveTor.Fatx
{
    public sealed class FileEntry : FatxEntry
    {
        internal FileEntry(FatxEntry fatEntry, ref FatxDrive drive) : base(ref fatEntry, ref drive)
        {
        }

        public bool Replace(string FileIn)
        {
            Stream fileStream;
            try
            {
                // Any failure to open the path, such as a missing file or a denied lock, turns
                // into a false result instead of an exception.
                fileStream = File.Open(FileIn, FileMode.Open);
            }
            catch
            {
                return false;
            }
            // An empty source is rejected, and the opened stream is closed before returning so the
            // handle is not leaked.
            if (fileStream == null || fileStream.Length <= 0)
            {
                fileStream?.Close();
                return false;
            }
            using (fileStream)
                return Replace(fileStream);
        }


        /// <summary>
        /// FirstBlock and FileSize are saved first so the catch can put the entry back if a later
        /// step throws, including WriteEntry after both have been reassigned.
        /// </summary>
        public bool Replace(Stream stream)
        {
            var input = StreamIO.OpenStream(stream, false);
            var firstBlockTmp = FirstBlock;
            var sizeTmp = FileSize;
            try
            {
                var oldChain = Partition.Fat.GetClusterChain(FirstBlock);
                // The number of clusters to find is derived from the input's length; an empty
                // result means the partition lacks room and ends in false through the catch.
                var allocatedBlocks = Partition.Fat.FindFreeClusters(XFunctions.GetClusterCount(input, Partition), 0);
                if (allocatedBlocks.Length == 0) throw ErrorFile.OutOfSpace();
                if (!Partition.Fat.WriteClusterData(ref allocatedBlocks)) throw ErrorFile.Replace();
                if (!Partition.Fat.WriteChain(ref oldChain)) throw ErrorFile.Replace();
                // Rewinds so the whole input is written from its first byte, whatever position the
                // stream had been left at.
                input.Seek(0, SeekOrigin.Begin);
                if (!Partition.WriteChain(allocatedBlocks, ref input)) throw ErrorFile.Replace();
                ModifiedDosDate = DateTime.Now.GetDOSDateTime(false);
                ModifiedDosTime = DateTime.Now.GetDOSDateTime(true);
                AccessDosDate = DateTime.Now.GetDOSDateTime(false);
                AccessDosTime = DateTime.Now.GetDOSDateTime(true);
                CreationDosDate = DateTime.Now.GetDOSDateTime(false);
                CreationDosTime = DateTime.Now.GetDOSDateTime(true);
                // The entry is repointed only after the data is on disk, so a failed write leaves
                // the old chain referenced.
                FirstBlock = allocatedBlocks[0];
                FileSize = (int)input.Length;
                var written = WriteEntry();
                // The upload is reported as complete with the full length when the entry was
                // written, or with zero bytes when it was not.
                ClientProgress(new FtpTransferInfo(FtpTransferType.Upload, written ? input.Length : 0, input.Length, true));
                return written;
            }
            catch
            {
                FirstBlock = firstBlockTmp;
                FileSize = sizeTmp;
                return false;
            }
        }


        public bool Extract(ref Stream output, long length)
        {
            var origLength = FileSize;
            try
            {
                // A requested length larger than the file is caught below and returns false.
                if (length > FileSize) throw new ArgumentOutOfRangeException(Resources.ABufferAsLargeAsTheFile);
                // The block arithmetic below reads FileSize, so it is set to the requested length
                // and put back on every return.
                FileSize = (int)length;
                output.Position = 0;
                var offsets = Partition.Fat.GetClusterChain(FirstBlock);
                // Rounds up to whole clusters: with a 16384-byte cluster and length 40000, (39999
                // / 16384) + 1 gives 3 blocks; length 0 gives 1 block.
                var blocks = (uint)((FileSize - 1) / Partition.ClusterSize + 1);
                // A chain shorter than the computed block count returns false before the drive is
                // opened.
                if (offsets.Length < blocks) return false;
                Drive.Open();
                byte[] buf;
                // Copies every block except the last as a full cluster, reporting progress after
                // each one.
                for (var i = 0u; i < blocks - 1; i++)
                {
                    Drive.IO.Seek(Partition.ClusterToOffset(offsets[(int)i]), SeekOrigin.Begin);
                    buf = Drive.IO.ReadBytes(Partition.ClusterSize, true);
                    output.Write(buf, 0, buf.Length);
                    buf = null;
                    ClientProgress(new FtpTransferInfo(FtpTransferType.Download, (i + 1) * (long)Partition.ClusterSize, length, false));
                }
                // Bytes used in the last cluster: for length 40000, 39999 % 16384 + 1 is 7232,
                // since 2 × 16384 + 7232 = 40000; for length 0 it is 0.
                var count = (FileSize - 1) % Partition.ClusterSize + 1;
                Drive.IO.Seek(Partition.ClusterToOffset(offsets[(int)blocks - 1]), SeekOrigin.Begin);
                buf = Drive.IO.ReadBytes(count, true);
                output.Write(buf, 0, buf.Length);
                output.Flush();
                FileSize = origLength;
                ClientProgress(new FtpTransferInfo(FtpTransferType.Download, length, length, true));
                return true;
            }
            catch { return false; }
            finally { FileSize = origLength; }
        }


        public bool Extract(ref Stream output)
        {
            return Extract(ref output, FileSize);
        }

        public bool Extract(string filepath)
        {
            if (string.IsNullOrEmpty(filepath)) return false;
            // A path with no file name is taken as a folder and the entry's Name is appended to
            // it.
            if (!FileFactory.HasFileName(filepath))
            {
                var folder = System.IO.Path.GetFullPath(filepath);
                var combined = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, this.Name));
                // Refuses a Name that would resolve outside the chosen folder, for example one
                // containing "..".
                if (!IsInsideFolder(folder, combined)) return false;
                filepath = combined;
            }
            // FileMode.Create truncates any existing file at the path.
            Stream output = File.Open(filepath, FileMode.Create, FileAccess.Write, FileShare.None);
            try
            {
                var ret = Extract(ref output);
                output.Close();
                return ret;
            }
            catch { output.Close(); }
            return false;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // The trailing separator keeps a folder like "out" from matching a sibling such as
            // "output"; the comparison ignores case.
            var root = folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? folder : folder + System.IO.Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The array holds whatever bytes reached the memory stream, so a failed extraction yields
        /// a partial or empty array rather than null.
        /// </summary>
        public byte[] Extract(long length)
        {
            byte[] ret = null;
            Stream output = new MemoryStream();
            var extracted = Extract(ref output, length);
            ret = ((MemoryStream)output).ToArray();
            output.Close();
            return ret;
        }

        public byte[] Extract()
        {
            return Extract(FileSize);
        }

        public bool Move(FolderEntry destination)
        {
            // The original entry is deleted only when the add succeeded; otherwise false is
            // returned and the file stays in place.
            var added = destination.AddFile(this);
            return added ? Delete() : false;
        }

        public StreamOverStream GetStream()
        {
            var blocks = Partition.Fat.GetClusterChain(FirstBlock);
            List<BlockInfo> blockInfos = new List<BlockInfo>();
            int written = 0;
            foreach (var block in blocks)
            {
                int blockLength;
                // The block's index in the chain is compared here: only the last block is
                // shortened, e.g. FileSize 40000 over 3 clusters of 16384 gives 40000 − 2 × 16384
                // = 7232.
                if (written == blocks.Length - 1)
                    blockLength = FileSize - (blocks.Length - 1) * Partition.ClusterSize;
                else
                    blockLength = Partition.ClusterSize;
                blockInfos.Add(new BlockInfo(Name, Partition.ClusterToOffset(block), blockLength, written));
                written++;
            }
            return new StreamOverStream(Drive.IO.Stream, blockInfos.ToArray());
        }

        public bool IsSTFS
        {
            get
            {
                var input = StreamIO.OpenStream(GetStream(), true);
                // The first four bytes are compared with the CON, LIVE and PIRS package magics.
                var magic = input.ReadUInt32();
                input.Close();
                return magic == (uint)PackageMagic.CON || magic == (uint)PackageMagic.LIVE || magic == (uint)PackageMagic.PIRS;
            }
        }

        public System.Drawing.Image GetImage()
        {
            System.Drawing.Image image = null;
            var input = StreamIO.OpenStream(GetStream(), true);
            input.Seek(0, SeekOrigin.Begin);
            // The data is read as a 32-bit length prefix followed by that many bytes of encoded
            // image.
            int size = input.ReadInt32();
            byte[] buf = input.ReadBytes(size, false);
            image = (System.Drawing.Image.FromStream(new MemoryStream(buf)));
            buf = null;
            return image;
        }

        public Stfs GetSTFSPackage()
        {
            // Returns null rather than throwing when the data does not start with a package magic.
            if (IsSTFS)
            {
                return new Stfs(GetStream());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Marks the file as deleted
        /// </summary>
        public bool Delete()
        {
            return MarkDeleted();
        }


        /// <summary>Raised as Extract and Replace move the file's data: a Download per block, and each transfer's end.</summary>
        public delegate void OnTransfer(FtpTransferInfo e);
        public event OnTransfer _transfered;
        public void ClientProgress(FtpTransferInfo e)
        {
            // With no subscribers, progress reports are silently dropped.
            if (_transfered != null)
            {
                _transfered(e);
            }
        }
    }
}
