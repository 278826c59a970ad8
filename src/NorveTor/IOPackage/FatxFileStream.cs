using System.IO;
using NorveTor.Fatx;

namespace NorveTor.IOPackage
{
    /// <summary>
    /// A FatxFileStream is a Stream class that operates directly on a specified FileEntry.  These streams
    /// were created as a way to have FileEntries use the .NET API Stream class and easily upload to/download
    /// files from Xbox 360 filesystems.
    /// </summary>
    public sealed class FatxFileStream : Stream
    {
        internal long CurrentPosition = 0;
        internal long CurrentBlockOffset;
        internal uint[] ClusterChain;
        internal FileEntry Entry;

        public FatxFileStream(FileEntry entry)
        {
            this.Entry = entry;
            // The chain is read here (SetLength replaces it), and Position indexes into it by
            // cluster number.
            this.ClusterChain = entry.Partition.Fat.GetClusterChain(entry.StartBlock);
            // The drive is moved to the file's first byte, so a read or write right after opening
            // lands in the file.
            this.Position = 0;
        }

        internal Stream DriveStream
        {
            get
            {
                return this.Entry.Drive.drive;
            }
        }

        public override bool CanRead
        {
            get
            {
                return DriveStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return DriveStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return DriveStream.CanWrite;
            }
        }

        public override void Flush()
        {
            DriveStream.Flush();
        }

        /// <summary>
        /// Gets the length of the file in bytes.
        /// </summary>
        public override long Length
        {
            get
            {
                return this.Entry.FileSize;
            }
        }

        /// <summary>
        /// Gets/Sets the position within the file.
        /// </summary>
        public override long Position
        {
            get
            {
                return this.CurrentPosition;
            }
            set
            {
                // Seeking exactly to FileSize is allowed; any offset before 0 or past it throws.
                if (value < 0 || value > this.Entry.FileSize)
                {
                    throw new IOException("Attempted to seek outside of the bounds of the filestream.");
                }
                // Splits the file offset into an index into ClusterChain and an offset inside that
                // cluster. With a cluster size of 16384, position 20000 uses chain entry 1 and
                // lands 3616 bytes into that cluster. FileSize has no byte to map (at a whole number
                // of clusters it is past the chain), and nothing is read or written there.
                if (value < this.Entry.FileSize)
                {
                    this.CurrentBlockOffset = this.ParentPartition.ClusterToOffset(this.ClusterChain[value / this.ParentPartition.ClusterSize]);
                    this.DriveStream.Position = this.CurrentBlockOffset + (value % this.ParentPartition.ClusterSize);
                }
                this.CurrentPosition = (int)value;
            }
        }

        /// <summary>
        /// Reads from the filestream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                buffer = new byte[count];
            }
            if (buffer.Length < offset + count)
            {
                System.Array.Resize(ref buffer, offset + count);
            }
            int length = 0;
            // Goes byte by byte through ReadByte so every byte is mapped through the cluster
            // chain, and stops at the end of the file.
            for (int i = offset; i < offset + count && this.Position < this.Length; i += 1)
            {
                buffer[i] = (byte)this.ReadByte();
                length += 1;
            }
            return length;
        }

        /// <summary>
        /// Sets the position within the filestream.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Every origin goes through the Position setter, so each target is checked against
            // FileSize and the drive is re-seeked to any byte of the file.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    this.Position = offset;
                    break;
                case SeekOrigin.Current:
                    this.Position = this.Position + offset;
                    break;
                case SeekOrigin.End:
                    this.Position = this.Length + offset;
                    break;
            }
            return this.Position;
        }

        /// <summary>
        /// Sets the length of the filestream and the resulting file within the underlying filesystem.
        /// </summary>
        public override void SetLength(long value)
        {
            // The old start cluster, size and both chains are kept so the catch can put the entry
            // back, free the new chain and link the old one again. The new chain is written before
            // the old one is freed, so a failed allocation leaves the old chain untouched.
            uint oldCluster = Entry.StartBlock;
            int oldLength = Entry.FileSize;
            uint[] clusterChain = new uint[0];
            uint[] newClusterChain = new uint[0];
            try
            {
                clusterChain = ParentPartition.Fat.GetClusterChain(oldCluster);
                newClusterChain = ParentPartition.Fat.FindFreeClusters(NorveTor.Functions.XFunctions.GetClusterCount(value, ParentPartition), 0);
                // Each failed step becomes an exception so it reaches the catch.
                if (newClusterChain.Length == 0)
                {
                    throw new IOException();
                }
                if (!ParentPartition.Fat.WriteClusterData(ref newClusterChain))
                {
                    throw new IOException();
                }
                // The bytes the new length keeps are copied from the old chain into the new one.
                long kept = System.Math.Min(value, oldLength);
                Stream data = new MemoryStream(new byte[newClusterChain.Length * ParentPartition.ClusterSize]);
                StreamIO dataIO = StreamIO.OpenStream(data, false);
                if (kept > 0 && (!Entry.Extract(ref data, kept) || !ParentPartition.WriteChain(newClusterChain, ref dataIO)))
                {
                    throw new IOException();
                }
                if (!ParentPartition.Fat.WriteChain(ref clusterChain))
                {
                    throw new IOException();
                }
                Entry.FirstBlock = newClusterChain[0];
                Entry.FileSize = (int)value;
                if (!this.Entry.WriteEntry())
                {
                    throw new IOException();
                }
            }
            catch
            {
                // Frees the new chain, links the old one again and restores the entry fields, then
                // passes the failure on.
                ParentPartition.Fat.WriteChain(ref newClusterChain);
                ParentPartition.Fat.WriteClusterData(ref clusterChain);
                this.Entry.FirstBlock = oldCluster;
                this.Entry.FileSize = oldLength;
                throw;
            }
            // Reads and writes now follow the new chain, from the same position or the new end.
            this.ClusterChain = newClusterChain;
            this.Position = System.Math.Min(this.CurrentPosition, value);
        }

        /// <summary>
        /// Writes to the filestream (and the underlying filesystem).
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (offset + count > buffer.Length)
            {
                throw new IOException("The buffer being used is too small to write the desired amount of bytes.");
            }
            byte[] subBuffer = new byte[count];
            System.Array.Copy(buffer, offset, subBuffer, 0, count);
            foreach (byte b in subBuffer)
            {
                this.WriteByte(b);
            }
            subBuffer = null;
        }

        /// <summary>
        /// Closes the filestream and resets all variabbles.
        /// </summary>
        public override void Close()
        {
            // Only this stream's state is reset; the drive stream belongs to the FatxDrive and
            // stays open.
            CurrentPosition = 0;
            Entry = null;
        }

        /// <summary>
        /// Reads a single byte from the connected Stream at the position stored in the FileStream buffer and
        /// advances the position in the buffer by one.
        /// </summary>
        public override int ReadByte()
        {
            if (this.Position == this.Length)
            {
                return -1;
            }
            // Reads at the drive's current position first, then re-seeks through Position. This
            // makes the next byte follow the cluster chain instead of running into whatever
            // cluster sits next on disk.
            int value = this.DriveStream.ReadByte();
            this.Position = this.Position + 1;
            return value;
        }

        /// <summary>
        /// Writes a single to the connected Stream at the position stored in the FileStream buffer and
        /// advances the position in the buffer by one.
        /// </summary>
        public override void WriteByte(byte value)
        {
            // The file does not grow here, so a byte at its end would land past the chain.
            if (this.Position == this.Length)
            {
                throw new IOException("Attempted to write past the end of the filestream.");
            }
            // Same order as ReadByte: write, then re-seek, so a write that crosses a cluster
            // boundary continues in the next cluster of the chain.
            this.DriveStream.WriteByte(value);
            this.Position = this.Position + 1;
        }

        private NorveTor.Fatx.FatxDrive ParentDrive
        {
            get
            {
                return this.Entry.Drive;
            }
        }

        private NorveTor.Fatx.Partition ParentPartition
        {
            get
            {
                return this.Entry.Partition;
            }
        }
    }
}
