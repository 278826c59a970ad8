using System;
using System.Collections.Generic;
using System.IO;
using NorveTor;
using NorveTor.Enums;
using NorveTor.FTP;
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
                fileStream = FileFactory.Open(FileIn, FileMode.Open);
            }
            catch
            {
                return false;
            }
            if (fileStream == null || fileStream.Length <= 0)
            {
                return false;
            }
            return Replace(fileStream);
        }


        public bool Replace(Stream stream)
        {
            var input = stream.CreateIO(false);
            var firstBlockTmp = FirstBlock;
            var sizeTmp = FileSize;
            try
            {
                // The old chain's offsets are read while FirstBlock still points at them, before
                // any new blocks are allocated.
                var dataOffsets = Partition.FatBlockManager.GetDataByteOffsets(FirstBlock);
                var allocatedBlocks = Partition.FatBlockManager.AllocateBlocks(input.GetBlockCount(Partition), 0);
                if (allocatedBlocks.Length == 0) throw ErrorFile.OutOfSpace();
                if (!Partition.FatBlockManager.ReplaceBlocks(ref allocatedBlocks)) throw ErrorFile.Replace();
                if (!Partition.FatBlockManager.ChainBlocks(ref dataOffsets)) throw ErrorFile.Replace();
                input.Seek(0, SeekOrigin.Begin);
                if (!Partition.WriteToBlocks(allocatedBlocks, ref input)) throw ErrorFile.Replace();
                ModifiedDosDate = DateTime.Now.GetDOSDateTime(false);
                ModifiedDosTime = DateTime.Now.GetDOSDateTime(true);
                AccessDosDate = DateTime.Now.GetDOSDateTime(false);
                AccessDosTime = DateTime.Now.GetDOSDateTime(true);
                CreationDosDate = DateTime.Now.GetDOSDateTime(false);
                CreationDosTime = DateTime.Now.GetDOSDateTime(true);
                FirstBlock = allocatedBlocks[0];
                FileSize = (int)input.Length;
                return WriteEntry();
            }
            catch
            {
                // Only the FirstBlock and FileSize held by this entry are restored here; nothing
                // written to the drive before the failure is reverted.
                FirstBlock = firstBlockTmp;
                FileSize = sizeTmp;
                return false;
            }
        }


        public bool Extract(ref Stream output, long length)
        {
            try
            {
                if (length > FileSize) throw new ArgumentOutOfRangeException(Resources.ABufferAsLargeAsTheFile);
                var origLength = FileSize;
                // The block arithmetic below reads FileSize, so it is set to the requested length
                // and put back before returning true.
                FileSize = (int)length;
                output.Position = 0;
                var offsets = Partition.FatBlockManager.GetDataByteOffsets(FirstBlock);
                // Ceiling division by the usable block size. For example, with 16384 usable bytes
                // per block and a length of 40000, (39999 / 16384) + 1 = 3 blocks. A length of
                // zero still gives 1 block.
                var blocks = (uint)((FileSize - 1) / Partition.UsableBlockSize + 1);
                // If the cluster chain is shorter than the requested length needs, false is
                // returned before anything is written.
                if (offsets.Length < blocks) return false;
                Drive.OpenIO();
                byte[] buf;
                for (var i = 0u; i < blocks - 1; i++)
                {
                    Drive.IO.Seek(Partition.GetBlockByteOffset(offsets[(int)i]), SeekOrigin.Begin);
                    buf = Drive.IO.ReadBytes(Partition.UsableBlockSize, true);
                    output.Write(buf, 0, buf.Length);
                    buf = null;
                }
                // The last block holds the remainder: 39999 % 16384 + 1 = 7232 bytes for the
                // example above. For a length of zero this is 0, so only the first block's offset
                // is used.
                var count = (FileSize - 1) % Partition.UsableBlockSize + 1;
                Drive.IO.Seek(Partition.GetBlockByteOffset(offsets[(int)blocks - 1]), SeekOrigin.Begin);
                buf = Drive.IO.ReadBytes(count, true);
                output.Write(buf, 0, buf.Length);
                output.Flush();
                FileSize = origLength;
                return true;
            }
            catch { return false; }
        }


        public bool Extract(ref Stream output)
        {
            return Extract(ref output, FileSize);
        }

        public bool Extract(string filepath)
        {
            if (filepath.IsNull()) return false;
            // A path without a file name is treated as a folder, and the entry's DisplayName
            // becomes the file name.
            if (!FileFactory.HasFileName(filepath))
            {
                var folder = Path.GetFullPath(filepath);
                var combined = Path.GetFullPath(Path.Combine(folder, this.DisplayName));
                // This rejects a DisplayName that resolves outside the chosen folder.
                if (!IsInsideFolder(folder, combined)) return false;
                filepath = combined;
            }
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
            // A trailing separator is added so that a path such as "C:\output\x" does not count as
            // inside "C:\out".
            var root = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public byte[] Extract(long length)
        {
            byte[] ret = null;
            Stream output = new MemoryStream();
            // The bool result is not checked, so the array holds whatever was written before any
            // failure.
            var r = Extract(ref output, length);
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
            // The file is added to the destination first. The original is marked deleted only if
            // that succeeds, so a failed add leaves the file where it was.
            var x = destination.AddFile(this);
            return x ? Delete() : false;
        }

        public StreamOverStream GetStream()
        {
            var blocks = Partition.FatBlockManager.GetDataByteOffsets(FirstBlock);
            List<BlockInfo> bis = new List<BlockInfo>();
            int written = 0;
            foreach (var block in blocks)
            {
                int blockLength;
                // Every block is full except the last, which gets FileSize minus all the preceding
                // full blocks.
                if (written == blocks.Length - 1)
                    blockLength = FileSize - (blocks.Length - 1) * Partition.UsableBlockSize;
                else
                    blockLength = Partition.UsableBlockSize;
                bis.Add(new BlockInfo(DisplayName, Partition.GetBlockByteOffset(block), blockLength, written));
                written++;
            }
            return new StreamOverStream(Drive.IO.Stream, bis.ToArray());
        }

        public bool IsSTFS
        {
            get
            {
                var input = Extensions.CreateIO(GetStream());
                var magic = input.ReadUInt32();
                input.Close();
                return magic == (uint)StfsLabels.CON || magic == (uint)StfsLabels.LIVE || magic == (uint)StfsLabels.PIRS;
            }
        }

        public System.Drawing.Image GetImage()
        {
            System.Drawing.Image i = null;
            var input = Extensions.CreateIO(GetStream());
            input.Seek(0, SeekOrigin.Begin);
            // The image bytes are preceded by a 32-bit length.
            int size = input.ReadInt32();
            byte[] buf = input.ReadBytes(size, false);
            i = (buf.ToBitmap());
            buf = null;
            return i;
        }

        public Stfs GetSTFSPackage()
        {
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


        public delegate void OnTransfer(FtpTransferInfo e);
        public event OnTransfer _transfered;
        public void ClientProgress(FtpTransferInfo e)
        {
            // Raising an event with no subscribers would throw, so it is raised only when a
            // handler is attached.
            if (_transfered != null)
            {
                _transfered(e);
            }
        }
    }
}
