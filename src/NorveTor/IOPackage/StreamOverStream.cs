using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using App.Holders;

namespace NorveTor.IOPackage
{
	/// <summary>
	/// Joins the blocks of a base stream into one logical stream. Position counts across the blocks
	/// in array order, and the base stream is kept at the matching physical spot.
	/// </summary>
	public class StreamOverStream : Stream
	{
		private Stream baseStream;
		private BlockInfo[] blocks;
		private long position;
		private BlockInfo currentBlock;
		private MaxLengthReachedArg maxlengthReachedHandler;
		/// <summary>
		/// Throws on a null input, and throws NotSupportedException unless both capability checks
		/// pass. Every given block must end within the input, or construction fails before any
		/// field is set.
		/// </summary>
		public StreamOverStream(Stream inputstream, BlockInfo[] blocks)
		{
			if (inputstream == null)
			{
				throw new ArgumentNullException();
			}
			if (!SharedHolder76.Call(inputstream) || !Ginger.Call(inputstream))
			{
				throw new NotSupportedException();
			}
			if (blocks != null)
			{
				BlockInfo[] array = blocks;
				for (int i = ResourceReader.ReadInt32(36016); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(36020))
				{
					BlockInfo blockInfo = array[i];
					if (InstanceHolder058.Call(blockInfo) + BlockLength.Call(blockInfo) > SingletonHolder092.Call(inputstream))
					{
						throw new Exception(StringTable.ReadString(29894));
					}
				}
				this.blocks = blocks;
			}
			else
			{
				// Without blocks, the whole input is wrapped as a single block.
				this.blocks = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(36024));
				this.blocks[ResourceReader.ReadInt32(36028)] = new BlockInfo(Holder104.Call(inputstream), ResourceReader.ReadInt32(36032), SingletonHolder092.Call(inputstream), ResourceReader.ReadInt32(36036));
			}
			// The base stream is aligned with the chosen current block, while position keeps its
			// default of 0.
			this.currentBlock = this.blocks[ResourceReader.ReadInt32(36040)];
			this.baseStream = inputstream;
			InstanceHolder070.Call(this.baseStream, InstanceHolder058.Call(this.currentBlock));
		}
		/// <summary>
		/// Same rules as the Stream overload, but reads and writes go to StreamIOBaseStream's
		/// stream rather than through the StreamIO wrapper.
		/// </summary>
		public StreamOverStream(StreamIO inputstream, BlockInfo[] blocks)
		{
			if (inputstream == null)
			{
				throw new ArgumentNullException();
			}
			if (!Inlet.Call(inputstream))
			{
				throw new NotSupportedException();
			}
			if (blocks != null)
			{
				BlockInfo[] array = blocks;
				for (int i = ResourceReader.ReadInt32(36044); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(36048))
				{
					BlockInfo blockInfo = array[i];
					if (InstanceHolder058.Call(blockInfo) + BlockLength.Call(blockInfo) > StreamIOLength.Call(inputstream))
					{
						throw new Exception(StringTable.ReadString(29894));
					}
				}
				this.blocks = blocks;
			}
			else
			{
				this.blocks = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(36052));
				this.blocks[ResourceReader.ReadInt32(36056)] = new BlockInfo(SharedHolder12.Call(inputstream), ResourceReader.ReadInt32(36060), StreamIOLength.Call(inputstream), ResourceReader.ReadInt32(36064));
			}
			this.currentBlock = this.blocks[ResourceReader.ReadInt32(36068)];
			this.baseStream = StreamIOBaseStream.Call(inputstream);
			InstanceHolder070.Call(this.baseStream, InstanceHolder058.Call(this.currentBlock));
		}
		public override void Flush()
		{
			if (this.baseStream != null)
			{
				SingletonHolder0263.Call(this.baseStream);
			}
		}
		/// <summary>
		/// Only bytes inside blocks count, so gaps between blocks in the base stream add nothing.
		/// The base stream's own length is used only when there are no blocks.
		/// </summary>
		public override long Length
		{
			get
			{
				if (this.blocks == null)
				{
					if (this.baseStream != null)
					{
						return SingletonHolder092.Call(this.baseStream);
					}
					throw DuneNectarStore.Apply(StringTable.ReadString(29220));
				}
				else
				{
					long num = ResourceReader.ReadInt32(35864);
					BlockInfo[] array = this.blocks;
					for (int i = ResourceReader.ReadInt32(35868); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(35872))
					{
						BlockInfo blockInfo = array[i];
						num += BlockLength.Call(blockInfo);
					}
					return num;
				}
			}
		}
		public override long Position
		{
			get
			{
				return this.position;
			}
			// The base stream is moved before position and currentBlock are updated, so a failing
			// move leaves both unchanged. An offset outside every block throws.
			set
			{
				long num = value;
				BlockInfo blockInfo = this.FindBlockAt(ref num);
				if (blockInfo == null)
				{
					throw DuneNectarStore.Apply(StringTable.ReadString(27155));
				}
				InstanceHolder070.Call(this.baseStream, num + InstanceHolder058.Call(blockInfo));
				this.position = value;
				this.currentBlock = blockInfo;
			}
		}
		/// <summary>
		/// A read at the end returns at once. Otherwise each step re-seats the position, so the
		/// block mapping is applied again and reads can cross block boundaries.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			int result;
			if (InstanceHolder382.Call(this) == SingletonHolder092.Call(this))
			{
				result = ResourceReader.ReadInt32(35876);
			}
			else
			{
				if (buffer != null && offset + count > ByteArrayLength.GetLength(buffer))
				{
					throw DuneNectarStore.Apply(StringTable.ReadString(29269));
				}
				if (buffer == null)
				{
					buffer = ByteArrayHelper.CreateArray(count);
				}
				Array.Resize<byte>(ref buffer, Math.Max(ByteArrayLength.GetLength(buffer), offset + count));
				int num = ResourceReader.ReadInt32(35880);
				for (int i = ResourceReader.ReadInt32(35884); i < count; i += ResourceReader.ReadInt32(35900))
				{
					if (InstanceHolder382.Call(this) >= SingletonHolder092.Call(this))
					{
						break;
					}
					Nutmeg.Call(this.baseStream, buffer, offset + i, ResourceReader.ReadInt32(35888));
					InstanceHolder070.Call(this, InstanceHolder382.Call(this) + ResourceReader.ReadInt32(35892));
					num += ResourceReader.ReadInt32(35896);
				}
				result = num;
			}
			return result;
		}
		/// <summary>
		/// The caller's slice is copied first and then written one byte at a time. Each byte
		/// re-seats the position, so writes follow the block mapping across boundaries.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (this.baseStream == null)
			{
				throw DuneNectarStore.Apply(StringTable.ReadString(29376));
			}
			if (buffer == null)
			{
				throw GladeOrchardStore.Apply();
			}
			if (ByteArrayLength.GetLength(buffer) < offset + count)
			{
				throw DuneNectarStore.Apply(StringTable.ReadString(29425));
			}
			byte[] array = ByteArrayHelper.CreateArray(count);
			InstanceHolder0852.Apply(buffer, offset, array, ResourceReader.ReadInt32(35904), count);
			byte[] array2 = array;
			for (int i = ResourceReader.ReadInt32(35908); i < ByteArrayLength.GetLength(array2); i += ResourceReader.ReadInt32(35932))
			{
				byte b = array2[i];
				Stream target = this.baseStream;
				byte[] array3 = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(35912));
				array3[ResourceReader.ReadInt32(35916)] = b;
				StreamWriter2.Call(target, array3, ResourceReader.ReadInt32(35920), ResourceReader.ReadInt32(35924));
				InstanceHolder070.Call(this, InstanceHolder382.Call(this) + ResourceReader.ReadInt32(35928));
			}
		}
		/// <summary>
		/// Turns a logical offset into a block and an offset inside it, reducing a by the running
		/// total num. An offset exactly at a block's end resolves to the next block; only the end of
		/// the last block resolves to that block, so the end of the stream can be reached.
		/// </summary>
		internal BlockInfo FindBlockAt(ref long a)
		{
			BlockInfo result;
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
				int num = ResourceReader.ReadInt32(35936);
				BlockInfo[] array = this.blocks;
				for (int i = ResourceReader.ReadInt32(35940); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(35944))
				{
					BlockInfo blockInfo = array[i];
					if (a >= num && (a < num + BlockLength.Call(blockInfo) || a == num + BlockLength.Call(blockInfo) && i == BlockInfoArrayLength.GetLength(array) - 1))
					{
						a -= (long)num;
						return blockInfo;
					}
					num += (int)BlockLength.Call(blockInfo);
				}
				result = null;
			}
			return result;
		}
		/// <summary>
		/// The InstanceHolder16 step runs only when isbigendian is set.
		/// </summary>
		public byte[] ReadBytes(int length, bool isbigendian)
		{
			byte[] array = ByteArrayHelper.CreateArray(length);
			Nutmeg.Call(this, array, ResourceReader.ReadInt32(35948), length);
			if (isbigendian)
			{
				InstanceHolder16.Apply(array);
			}
			return array;
		}
		/// <summary>
		/// InstanceHolder16 is given a copy of the index..count slice, so the caller's buffer is
		/// left as it was.
		/// </summary>
		public void WriteBytes(byte[] buffer, int index, int count, bool isBigEndian)
		{
			if (isBigEndian)
			{
				byte[] slice = ByteArrayHelper.CreateArray(count);
				InstanceHolder0852.Apply(buffer, index, slice, 0, count);
				buffer = slice;
				index = 0;
				InstanceHolder16.Apply(buffer);
			}
			StreamWriter2.Call(this, buffer, index, count);
		}
		/// <summary>
		/// Goes straight to the base stream, then re-seats the position so the next byte is mapped
		/// through the blocks.
		/// </summary>
		public override void WriteByte(byte value)
		{
			Holder125.Call(this.baseStream, value);
			InstanceHolder070.Call(this, InstanceHolder382.Call(this) + ResourceReader.ReadInt32(35952));
		}
		public override int ReadByte()
		{
			if (InstanceHolder382.Call(this) == SingletonHolder092.Call(this))
			{
				return -1;
			}
			int result = CedarMeadowStore.Call(this.baseStream);
			InstanceHolder070.Call(this, InstanceHolder382.Call(this) + ResourceReader.ReadInt32(35956));
			return result;
		}
		/// <summary>
		/// Only the block table and position are reset. The base stream is neither closed nor
		/// released.
		/// </summary>
		public override void Close()
		{
			this.blocks = BlockInfoArrayHolder.Items;
			this.position = ResourceReader.ReadInt32(35960);
		}
		/// <summary>
		/// The compare-exchange retry loop lets concurrent subscribers add or remove handlers
		/// without losing each other's changes.
		/// </summary>
		public event MaxLengthReachedArg MaxlengthReached
		{
			add
			{
				MaxLengthReachedArg maxLengthReachedArg = this.maxlengthReachedHandler;
				MaxLengthReachedArg maxLengthReachedArg2;
				do
				{
					maxLengthReachedArg2 = maxLengthReachedArg;
					MaxLengthReachedArg handler = (MaxLengthReachedArg)InstanceHolder109.Apply(maxLengthReachedArg2, value);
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
					MaxLengthReachedArg handler = (MaxLengthReachedArg)DelegateRemoveHolder.Apply(maxLengthReachedArg2, value);
					maxLengthReachedArg = Interlocked.CompareExchange<MaxLengthReachedArg>(ref this.maxlengthReachedHandler, handler, maxLengthReachedArg2);
				}
				while (!object.ReferenceEquals(maxLengthReachedArg, maxLengthReachedArg2));
			}
		}
		public BlockInfo[] Blocks
		{
			get
			{
				return this.blocks;
			}
		}
		/// <summary>
		/// The new block is appended last, so it maps to logical offsets after all existing blocks.
		/// </summary>
		public void AddStreamBlock(BlockInfo Block)
		{
			if (this.blocks == null)
			{
				this.blocks = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(35964));
				this.blocks[ResourceReader.ReadInt32(35968)] = Block;
			}
			else
			{
				List<BlockInfo> list = SingletonHolder582.Apply();
				SingletonHolder089.Call(list, this.blocks);
				SharedHolder57.Call(list, Block);
				this.blocks = InstanceHolder018.Call(list);
			}
		}
		public override bool CanRead
		{
			get
			{
				// Capabilities are taken from the base stream as it is now.
				return SharedHolder76.Call(this.baseStream);
			}
		}
		public override bool CanSeek
		{
			get
			{
				return StreamSeekability.Call(this.baseStream);
			}
		}
		public override bool CanWrite
		{
			get
			{
				return Ginger.Call(this.baseStream);
			}
		}
		/// <summary>
		/// The first block whose name matches wins. The result is layered on this stream, not on
		/// the base stream, and no match throws.
		/// </summary>
		public Stream GetBlockStream(string blockname)
		{
			BlockInfo[] array = this.blocks;
			long start = 0;
			for (int i = ResourceReader.ReadInt32(35972); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(35984))
			{
				BlockInfo blockInfo = array[i];
				if (InstanceSlot091.Apply(ObjectHolder08.Call(blockname), ObjectHolder08.Call(Tabernacle.Call(blockInfo))))
				{
					BlockInfo[] selected = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(35976));
					selected[ResourceReader.ReadInt32(35980)] = Holder030.Apply(blockInfo.blockName, start, BlockLength.Call(blockInfo), SingletonHolder152.Call(blockInfo));
					Stream result = Holder112.Apply(this, selected);
					return result;
				}
				start += BlockLength.Call(blockInfo);
			}
			throw DuneNectarStore.Apply(StringTable.ReadString(29534));
		}
		/// <summary>
		/// The first block with this id wins, and no match throws.
		/// </summary>
		public StreamOverStream GetBlockStream(int blockid)
		{
			BlockInfo[] array = this.blocks;
			long start = 0;
			for (int i = ResourceReader.ReadInt32(35988); i < BlockInfoArrayLength.GetLength(array); i += ResourceReader.ReadInt32(36000))
			{
				BlockInfo blockInfo = array[i];
				if (blockid == SingletonHolder152.Call(blockInfo))
				{
					BlockInfo[] selected = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(35992));
					selected[ResourceReader.ReadInt32(35996)] = Holder030.Apply(blockInfo.blockName, start, BlockLength.Call(blockInfo), SingletonHolder152.Call(blockInfo));
					StreamOverStream result = Holder112.Apply(this, selected);
					return result;
				}
				start += BlockLength.Call(blockInfo);
			}
			throw DuneNectarStore.Apply(StringTable.ReadString(29637));
		}
		/// <summary>
		/// The range must fit within Length. FindBlockAt is given a copy to rewrite, so the new block
		/// keeps the logical offset on this stream, which the result is layered on.
		/// </summary>
		public StreamOverStream GetStream(long offset, long length)
		{
			if (offset + length > SingletonHolder092.Call(this))
			{
				throw DuneNectarStore.Apply(StringTable.ReadString(29736));
			}
			BlockInfo[] selected = BlockInfoArrayFactory.Create(ResourceReader.ReadInt32(36004));
			long local = offset;
			selected[ResourceReader.ReadInt32(36008)] = Holder030.Apply(this.FindBlockAt(ref local).blockName, offset, length, ResourceReader.ReadInt32(36012));
			return Holder112.Apply(this, selected);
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
					InstanceHolder070.Call(this, InstanceHolder382.Call(this) + offset);
				}
				else if (seekOrigin == SeekOrigin.End)
				{
					InstanceHolder070.Call(this, SingletonHolder092.Call(this) + offset);
				}
			}
			else
			{
				InstanceHolder070.Call(this, offset);
			}
			return InstanceHolder382.Call(this);
		}
		/// <summary>
		/// Length comes only from the blocks, so it cannot be set directly.
		/// </summary>
		public override void SetLength(long value)
		{
			throw SingletonHolder392.Apply();
		}
		public delegate void MaxLengthReachedArg(StreamOverStream stream);
	}
}
