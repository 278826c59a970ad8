/*
 * Wraps a MainHeader of six uint fields (entry and free-space table lengths and counts, magic and
 * version) and exposes each one as a read-only property. _Info stays public, so its fields can
 * still be assigned directly.
 */
namespace NorveTor.GPDPackage
{
	public class Header
	{
		public struct MainHeader
		{
			public uint EntryCount;

			public uint EntryTableLength;

			public uint FreeSpaceTableLength;

			public uint FreespaceTableEntryCount;

			public uint Magic;

			public uint version;
		}

		/// <summary>
		/// The properties read this stored copy, so assigning a field of _Info changes what they
		/// return.
		/// </summary>
		public MainHeader _Info;

		public uint Magic
		{
			get
			{
				return _Info.Magic;
			}
		}

		public uint Version
		{
			get
			{
				return _Info.version;
			}
		}

		public uint EntryTableLength
		{
			get
			{
				return _Info.EntryTableLength;
			}
		}

		public uint EntryCount
		{
			get
			{
				return _Info.EntryCount;
			}
		}

		public uint FreeSpaceTableLength
		{
			get
			{
				return _Info.FreeSpaceTableLength;
			}
		}

		public uint FreespaceTableEntryCount
		{
			get
			{
				return _Info.FreespaceTableEntryCount;
			}
		}

		public Header(MainHeader MainHeaders)
		{
			_Info = MainHeaders;
		}
	}
}
