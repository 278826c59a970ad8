/*
 * Tracks one free region of a GPD as a start and a length and carves space off its front. Allocate
 * moves the start forward and shrinks the length by the same amount, and Offset adds the GPD's
 * current HeaderSize to give an absolute position.
 */
using System;
using App.Holders;
namespace NorveTor.GPDPackage
{
	/// <summary>
	/// Free block in a GPD. Its start is kept relative to the GPD's HeaderSize.
	/// </summary>
	public class FreeSpaceEntry
	{
		internal uint startOffset;

		internal uint availableLength;

		internal GPD gpdFile;

		public uint Offset
		{
			get
			{
				ulong start = startOffset;
				int dataStart = gpdFile.HeaderSize;
				return (uint)((long)start + dataStart);
			}
		}

		public uint Length
		{
			get
			{
				return availableLength;
			}
		}

		public FreeSpaceEntry(uint xOffset, uint xlength, GPD xgpd)
		{
			startOffset = xOffset;
			availableLength = xlength;
			gpdFile = xgpd;
		}

		public FreeSpaceEntry(Entry entry)
		{
			startOffset = entry.offset;
			availableLength = entry.length;
			gpdFile = entry.gpd;
		}

		/// <summary>
		/// Example: start 16 and length 100, then Allocate(40), leaves start 56 and length 60; a
		/// Size above Length leaves both unchanged.
		/// </summary>
		public bool Allocate(int Size)
		{
			try
			{
				if (Size <= Length)
				{
					availableLength = Convert.ToUInt32(availableLength - Size);
					startOffset = Convert.ToUInt32(startOffset + Size);
					return ResourceReader.ReadInt32(33560) != 0;
				}
				return ResourceReader.ReadInt32(33564) != 0;
			}
			catch
			{
				return ResourceReader.ReadInt32(33568) != 0;
			}
		}
	}
}
