/*
 * Holds a named block's offset, length and id. Offset and Length are fixed at construction, while
 * Name and ID can be changed.
 */
namespace NorveTor.IOPackage
{
	public class BlockInfo
	{
		internal long blockLength, blockOffset;
		internal string blockName = "";
		internal int blockId;
		public BlockInfo(string name, long offset, long length, int id)
		{
			blockName = name;
			blockLength = length;
			blockOffset = offset;
			blockId = id;
		}

		public string Name { get { return blockName; } set { blockName = value; } }

		public long Length { get { return blockLength; } }
		public long Offset { get { return blockOffset; } }
		
		public int ID { get { return blockId; } set { blockId = value; } }
	}
}
