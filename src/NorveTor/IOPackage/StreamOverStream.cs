/*
 * Presents an ordered list of regions (BlockInfo offset and length) of a base stream as one
 * continuous logical stream. A logical position is turned into a region and an offset inside it by
 * FindBlockAt, and the Position setter moves the base stream to match. Read, Write, ReadByte and
 * WriteByte move data one element at a time and reassign Position after each one, so every step is
 * mapped again and crosses region boundaries. The position field, currentBlock and the base
 * stream's position are kept in step only through that setter. GetBlockStream and GetStream build
 * new instances on top of this one, so their positions pass through this stream's mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using App.Holders;

namespace NorveTor.IOPackage
{
	public class StreamOverStream : Stream
	{
		private Stream baseStream;
		/// <summary>
		/// Region list in logical order. When it is null, Length falls back to the base stream's
		/// length and FindBlockAt returns null.
		/// </summary>
		private BlockInfo[] blocks;
		/// <summary>
		/// Logical position across all regions. It is separate from baseStream.Position, which
		/// holds the physical offset.
		/// </summary>
		private long position;
		private BlockInfo currentBlock;
		private MaxLengthReachedArg maxlengthReachedHandler;
		/// <summary>
		/// The base stream must allow both reading and writing. Each supplied region must end
		/// within the base stream's length. With no regions, a single region covering the whole
		/// base stream is built, named by the stream's ToString.
		/// </summary>
		public StreamOverStream(Stream inputstream, BlockInfo[] blocks)
		{
			if (inputstream == null)
			{
				throw new ArgumentNullException();
			}
			if (!inputstream.CanRead || !inputstream.CanWrite)
			{
				throw new NotSupportedException();
			}
			if (blocks != null)
			{
				BlockInfo[] array = blocks;
				for (int i = ResourceReader.ReadInt32(36016); i < array.Length; i += ResourceReader.ReadInt32(36020))
				{
					BlockInfo blockInfo = array[i];
					if (blockInfo.Offset + blockInfo.Length > inputstream.Length)
					{
						throw new Exception(StringTable.ReadString(29894));
					}
				}
				this.blocks = blocks;
			}
			else
			{
				this.blocks = new BlockInfo[ResourceReader.ReadInt32(36024)];
				this.blocks[ResourceReader.ReadInt32(36028)] = new BlockInfo(inputstream.ToString(), ResourceReader.ReadInt32(36032), inputstream.Length, ResourceReader.ReadInt32(36036));
			}
			this.currentBlock = this.blocks[ResourceReader.ReadInt32(36040)];
			this.baseStream = inputstream;
			// The base stream is placed at the current region's start. The position field keeps
			// its default of zero.
			this.baseStream.Position = this.currentBlock.Offset;
		}
		/// <summary>
		/// Same rules as the Stream overload, but reads and writes go to the StreamIO's
		/// stream rather than through the StreamIO wrapper.
		/// </summary>
		public StreamOverStream(StreamIO inputstream, BlockInfo[] blocks)
		{
			if (inputstream == null)
			{
				throw new ArgumentNullException();
			}
			// Valid takes the place of the CanRead and CanWrite test that the Stream overload
			// makes.
			if (!inputstream.Valid)
			{
				throw new NotSupportedException();
			}
			if (blocks != null)
			{
				BlockInfo[] array = blocks;
				for (int i = ResourceReader.ReadInt32(36044); i < array.Length; i += ResourceReader.ReadInt32(36048))
				{
					BlockInfo blockInfo = array[i];
					// Regions are checked against the StreamIO's own Length.
					if (blockInfo.Offset + blockInfo.Length > inputstream.Length)
					{
						throw new Exception(StringTable.ReadString(29894));
					}
				}
				this.blocks = blocks;
			}
			else
			{
				this.blocks = new BlockInfo[ResourceReader.ReadInt32(36052)];
				this.blocks[ResourceReader.ReadInt32(36056)] = new BlockInfo(inputstream.ToString(), ResourceReader.ReadInt32(36060), inputstream.Length, ResourceReader.ReadInt32(36064));
			}
			this.currentBlock = this.blocks[ResourceReader.ReadInt32(36068)];
			this.baseStream = inputstream.Stream;
			this.baseStream.Position = this.currentBlock.Offset;
		}
		public override void Flush()
		{
			if (this.baseStream != null)
			{
				this.baseStream.Flush();
			}
		}
		public override long Length
		{
			get
			{
				// Blocks is null only after Close, or if a null array was passed in. In that case
				// the base length is reported instead.
				if (this.blocks == null)
				{
					if (this.baseStream != null)
					{
						return this.baseStream.Length;
					}
					throw new Exception(StringTable.ReadString(29220));
				}
				else
				{
					// In any other case the logical length is the sum of the region lengths, not
					// the base stream's length.
					long total = ResourceReader.ReadInt32(35864);
					BlockInfo[] array = this.blocks;
					for (int i = ResourceReader.ReadInt32(35868); i < array.Length; i += ResourceReader.ReadInt32(35872))
					{
						BlockInfo blockInfo = array[i];
						total += blockInfo.Length;
					}
					return total;
				}
			}
		}
		public override long Position
		{
			get
			{
				return this.position;
			}
			// FindBlockAt works on a copy, so value is kept for the position field. If value
			// resolves to 5 bytes into a region whose Offset is 100, the base stream moves to 105.
			// A value that falls outside every region throws here.
			set
			{
				long offsetInBlock = value;
				BlockInfo blockInfo = this.FindBlockAt(ref offsetInBlock);
				if (blockInfo == null)
				{
					throw new Exception(StringTable.ReadString(27155));
				}
				this.baseStream.Position = offsetInBlock + blockInfo.Offset;
				this.position = value;
				this.currentBlock = blockInfo;
			}
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			int result;
			// At the logical end, a fixed count from the resource table is returned without
			// touching the base stream.
			if (this.Position == this.Length)
			{
				result = ResourceReader.ReadInt32(35876);
			}
			else
			{
				if (buffer != null && offset + count > buffer.Length)
				{
					throw new Exception(StringTable.ReadString(29269));
				}
				if (buffer == null)
				{
					buffer = new byte[count];
				}
				Array.Resize<byte>(ref buffer, Math.Max(buffer.Length, offset + count));
				int bytesRead = ResourceReader.ReadInt32(35880);
				for (int i = ResourceReader.ReadInt32(35884); i < count; i += ResourceReader.ReadInt32(35900))
				{
					if (this.Position >= this.Length)
					{
						break;
					}
					// Reassigning Position after each base read maps the next logical offset
					// again, which is how reads cross from one region to the next.
					this.baseStream.Read(buffer, offset + i, ResourceReader.ReadInt32(35888));
					this.Position = this.Position + ResourceReader.ReadInt32(35892);
					bytesRead += ResourceReader.ReadInt32(35896);
				}
				result = bytesRead;
			}
			return result;
		}
		/// <summary>
		/// Requires a base stream, a non-null buffer and an offset+count range inside the buffer.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (this.baseStream == null)
			{
				throw new Exception(StringTable.ReadString(29376));
			}
			if (buffer == null)
			{
				throw new ArgumentNullException();
			}
			if (buffer.Length < offset + count)
			{
				throw new Exception(StringTable.ReadString(29425));
			}
			// The requested slice is copied first, so the loop below sends single-element arrays
			// built from the copy.
			byte[] copy = new byte[count];
			Array.Copy(buffer, offset, copy, ResourceReader.ReadInt32(35904), count);
			byte[] bytes = copy;
			for (int i = ResourceReader.ReadInt32(35908); i < bytes.Length; i += ResourceReader.ReadInt32(35932))
			{
				byte b = bytes[i];
				Stream target = this.baseStream;
				byte[] single = new byte[ResourceReader.ReadInt32(35912)];
				single[ResourceReader.ReadInt32(35916)] = b;
				target.Write(single, ResourceReader.ReadInt32(35920), ResourceReader.ReadInt32(35924));
				// Each write is followed by a Position update. Once the logical position leaves
				// every region, the setter throws.
				this.Position = this.Position + ResourceReader.ReadInt32(35928);
			}
		}
		/// <summary>
		/// Turns a logical offset into a block and an offset inside it, reducing offset by the running
		/// total blockStart. An offset exactly at a block's end resolves to the next block; only the end of
		/// the last block resolves to that block, so the end of the stream can be reached.
		/// </summary>
		internal BlockInfo FindBlockAt(ref long offset)
		{
			BlockInfo result;
			// A null result makes the Position setter throw, so a closed stream cannot be
			// positioned.
			if (this.baseStream == null)
			{
				result = null;
			}
			else if (this.blocks == null)
			{
				result = null;
			}
			else
			{
				int blockStart = ResourceReader.ReadInt32(35936);
				BlockInfo[] array = this.blocks;
				for (int i = ResourceReader.ReadInt32(35940); i < array.Length; i += ResourceReader.ReadInt32(35944))
				{
					BlockInfo blockInfo = array[i];
					if (offset >= blockStart && (offset < blockStart + blockInfo.Length || offset == blockStart + blockInfo.Length && i == array.Length - 1))
					{
						offset -= blockStart;
						return blockInfo;
					}
					blockStart += (int)blockInfo.Length;
				}
				result = null;
			}
			return result;
		}
		/// <summary>
		/// The reversal step runs only when isbigendian is set.
		/// </summary>
		public byte[] ReadBytes(int length, bool isbigendian)
		{
			byte[] array = new byte[length];
			// Goes through Read, so the region mapping and the end-of-stream check both apply.
			this.Read(array, ResourceReader.ReadInt32(35948), length);
			if (isbigendian)
			{
				Array.Reverse(array);
			}
			return array;
		}
		/// <summary>
		/// Reverse is given a copy of the index..count slice, so the caller's buffer is
		/// left as it was.
		/// </summary>
		public void WriteBytes(byte[] buffer, int index, int count, bool isBigEndian)
		{
			if (isBigEndian)
			{
				byte[] slice = new byte[count];
				Array.Copy(buffer, index, slice, 0, count);
				buffer = slice;
				index = 0;
				Array.Reverse(buffer);
			}
			// After a reversal, index is 0 and count covers the whole reversed slice.
			this.Write(buffer, index, count);
		}
		public override void WriteByte(byte value)
		{
			// Writes at the base stream's current physical position, then maps the logical
			// position again.
			this.baseStream.WriteByte(value);
			this.Position = this.Position + ResourceReader.ReadInt32(35952);
		}
		public override int ReadByte()
		{
			if (this.Position == this.Length)
			{
				// Follows the Stream convention of returning -1 at the end.
				return -1;
			}
			int result = this.baseStream.ReadByte();
			this.Position = this.Position + ResourceReader.ReadInt32(35956);
			return result;
		}
		/// <summary>
		/// Clears the regions and resets the position but does not close the base stream. After
		/// this, Length reports the base length and setting Position throws.
		/// </summary>
		public override void Close()
		{
			this.blocks = null;
			this.position = ResourceReader.ReadInt32(35960);
		}
		public event MaxLengthReachedArg MaxlengthReached
		{
			add
			{
				// This is a compare-and-swap loop. It retries until the handler field has not
				// changed between the read and the swap, so handlers added or removed at the same
				// time are not lost.
				MaxLengthReachedArg maxLengthReachedArg = this.maxlengthReachedHandler;
				MaxLengthReachedArg maxLengthReachedArg2;
				do
				{
					maxLengthReachedArg2 = maxLengthReachedArg;
					MaxLengthReachedArg handler = (MaxLengthReachedArg)Delegate.Combine(maxLengthReachedArg2, value);
					maxLengthReachedArg = Interlocked.CompareExchange<MaxLengthReachedArg>(ref this.maxlengthReachedHandler, handler, maxLengthReachedArg2);
				}
				while (!object.ReferenceEquals(maxLengthReachedArg, maxLengthReachedArg2));
			}
			remove
			{
				MaxLengthReachedArg maxLengthReachedArg = this.maxlengthReachedHandler;
				MaxLengthReachedArg maxLengthReachedArg2;
				do
				{
					maxLengthReachedArg2 = maxLengthReachedArg;
					MaxLengthReachedArg handler = (MaxLengthReachedArg)Delegate.Remove(maxLengthReachedArg2, value);
					maxLengthReachedArg = Interlocked.CompareExchange<MaxLengthReachedArg>(ref this.maxlengthReachedHandler, handler, maxLengthReachedArg2);
				}
				while (!object.ReferenceEquals(maxLengthReachedArg, maxLengthReachedArg2));
			}
		}
		public BlockInfo[] Blocks
		{
			get
			{
				// Returns the internal array itself, so changing its elements changes this
				// stream's mapping.
				return this.blocks;
			}
		}
		/// <summary>
		/// Appends a region at the end, which increases the logical Length. A new array is built
		/// each time, so arrays returned earlier by Blocks are not changed.
		/// </summary>
		public void AddStreamBlock(BlockInfo Block)
		{
			if (this.blocks == null)
			{
				this.blocks = new BlockInfo[ResourceReader.ReadInt32(35964)];
				this.blocks[ResourceReader.ReadInt32(35968)] = Block;
			}
			else
			{
				List<BlockInfo> list = new List<BlockInfo>();
				list.AddRange(this.blocks);
				list.Add(Block);
				this.blocks = list.ToArray();
			}
		}
		public override bool CanRead
		{
			get
			{
				// These capability flags forward to the base stream. The constructors read CanRead
				// and CanWrite from this instance when a sub-stream is layered on it.
				return this.baseStream.CanRead;
			}
		}
		public override bool CanSeek
		{
			get
			{
				return this.baseStream.CanSeek;
			}
		}
		public override bool CanWrite
		{
			get
			{
				return this.baseStream.CanWrite;
			}
		}
		/// <summary>
		/// The name match ignores case and returns the first hit. start adds up the lengths of the
		/// regions before the match, so the new region is given as a logical offset within this
		/// stream. Building the sub-stream sets this stream's Position to that offset.
		/// </summary>
		public Stream GetBlockStream(string blockname)
		{
			BlockInfo[] array = this.blocks;
			long start = 0;
			for (int i = ResourceReader.ReadInt32(35972); i < array.Length; i += ResourceReader.ReadInt32(35984))
			{
				BlockInfo blockInfo = array[i];
				if (blockname.ToLower() == blockInfo.Name.ToLower())
				{
					BlockInfo[] selected = new BlockInfo[ResourceReader.ReadInt32(35976)];
					selected[ResourceReader.ReadInt32(35980)] = new BlockInfo(blockInfo.blockName, start, blockInfo.Length, blockInfo.ID);
					return new StreamOverStream(this, selected);
				}
				start += blockInfo.Length;
			}
			// Thrown when no region has the given name.
			throw new Exception(StringTable.ReadString(29534));
		}
		/// <summary>
		/// Same as the name overload, but matches on region ID and returns the concrete type.
		/// </summary>
		public StreamOverStream GetBlockStream(int blockid)
		{
			BlockInfo[] array = this.blocks;
			long start = 0;
			for (int i = ResourceReader.ReadInt32(35988); i < array.Length; i += ResourceReader.ReadInt32(36000))
			{
				BlockInfo blockInfo = array[i];
				if (blockid == blockInfo.ID)
				{
					BlockInfo[] selected = new BlockInfo[ResourceReader.ReadInt32(35992)];
					selected[ResourceReader.ReadInt32(35996)] = new BlockInfo(blockInfo.blockName, start, blockInfo.Length, blockInfo.ID);
					return new StreamOverStream(this, selected);
				}
				start += blockInfo.Length;
			}
			throw new Exception(StringTable.ReadString(29637));
		}
		/// <summary>
		/// The range must fit within Length. FindBlockAt is given a copy to rewrite, so the new block
		/// keeps the logical offset on this stream, which the result is layered on.
		/// </summary>
		public StreamOverStream GetStream(long offset, long length)
		{
			if (offset + length > this.Length)
			{
				throw new Exception(StringTable.ReadString(29736));
			}
			BlockInfo[] selected = new BlockInfo[ResourceReader.ReadInt32(36004)];
			long offsetInBlock = offset;
			// The new region takes the name of the region that contains offset. Its ID comes from
			// the resource table.
			selected[ResourceReader.ReadInt32(36008)] = new BlockInfo(this.FindBlockAt(ref offsetInBlock).blockName, offset, length, ResourceReader.ReadInt32(36012));
			return new StreamOverStream(this, selected);
		}
		/// <summary>
		/// With End, offset is added to Length, so offset -10 on a 100-byte stream lands at 90.
		/// Other origins leave the position unchanged.
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin)
		{
			SeekOrigin seekOrigin = origin;
			if (seekOrigin != SeekOrigin.Begin)
			{
				if (seekOrigin == SeekOrigin.Current)
				{
					this.Position = this.Position + offset;
				}
				else if (seekOrigin == SeekOrigin.End)
				{
					this.Position = this.Length + offset;
				}
			}
			else
			{
				this.Position = offset;
			}
			// The setter throws for targets outside every region, so only positions that resolve
			// are returned.
			return this.Position;
		}
		/// <summary>
		/// The logical length changes only through the region list, via AddStreamBlock.
		/// </summary>
		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Handlers receive the stream that raised the event.
		/// </summary>
		public delegate void MaxLengthReachedArg(StreamOverStream stream);
	}
}
