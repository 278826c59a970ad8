using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Holders;
using NorveTor.Functions;
using NorveTor.iExtensions;
using NorveTor.IOPackage;
namespace NorveTor.Fatx
{
	/// <summary>
	/// One directory entry of a FATX image. It is read from the drive, created new with the current
	/// time, or copied from another entry.
	/// </summary>
	public class FatxEntry
	{
		internal byte Flags;

		internal string RawName;

		internal int FileSize;

		internal uint FirstBlock;

		internal ushort CreationDosDate;

		internal ushort CreationDosTime;

		internal ushort AccessDosDate;

		internal ushort AccessDosTime;

		internal ushort ModifiedDosDate;

		internal ushort ModifiedDosTime;

		internal bool IsLoaded;

		internal bool FolderFlag;

		internal Partition PartitionRef;

		internal long DataOffset;

		internal string FullPath;

		internal FatxDrive Drive;

		private FolderEntry _parent;

		/// <summary>
		/// Copies every stored field. The folder flag, path and parent are taken through accessors
		/// on copy rather than its fields.
		/// </summary>
		internal FatxEntry(ref FatxEntry copy, ref FatxDrive dev)
		{
			this.DataOffset = copy.DataOffset;
			this.Flags = copy.Flags;
			this.RawName = copy.RawName;
			this.FirstBlock = copy.FirstBlock;
			this.FileSize = copy.FileSize;
			this.CreationDosDate = copy.CreationDosDate;
			this.CreationDosTime = copy.CreationDosTime;
			this.AccessDosDate = copy.AccessDosDate;
			this.AccessDosTime = copy.AccessDosTime;
			this.ModifiedDosDate = copy.ModifiedDosDate;
			this.ModifiedDosTime = copy.ModifiedDosTime;
			this.IsLoaded = copy.IsLoaded;
			this.FolderFlag = copy.IsFolder;
			this.PartitionRef = copy.PartitionRef;
			this.Drive = copy.Drive;
			this.FullPath = copy.Path;
			this.ParentFolder = copy.ParentFolder;
		}

		/// <summary>
		/// Reads one entry at location. Every early return below leaves IsLoaded at its default
		/// false, so Size, StartBlock, IsFolder and Name then throw.
		/// </summary>
		internal FatxEntry(long location, ref FatxDrive drive, FolderEntry parentFolder, Partition parentPart)
		{
			this.Drive = drive;
			this.DataOffset = location;
			this.Drive.IO.Seek(location);
			StreamIO stream = null;
			try
			{
				stream = new StreamIO(this.Drive.IO.ReadBytes(ResourceReader.ReadInt32(25048), ResourceReader.ReadInt32(25052) != 0));
				this.Flags = stream.ReadByte();
				// Flags equal to either of these values, zero, or above the limit means the slot
				// holds no usable entry, and it stays unloaded.
				if (this.Flags == ResourceReader.ReadInt32(25056) || this.Flags == ResourceReader.ReadInt32(25060) || this.Flags == 0 || this.Flags > ResourceReader.ReadInt32(25064))
				{
					return;
				}
				byte attributes = (byte)(stream.ReadByte() >> ResourceReader.ReadInt32(25068) & ResourceReader.ReadInt32(25072));
				// The name length is carried in Flags, so Flags must be read before the name.
				byte FileNameLen = (byte)(this.Flags & ResourceReader.ReadInt32(25076));
				this.RawName = stream.ReadString((StringType)ResourceReader.ReadInt32(25080), FileNameLen, ResourceReader.ReadInt32(25084) != 0);
				XFunctions.CleanXUIDString(this.RawName);
				// Moves to a fixed position past the name field, so FirstBlock is read from the
				// same place whatever the name length is.
				stream.Seek(ResourceReader.ReadInt32(25088));
				this.FirstBlock = stream.ReadUInt32();
				// A FirstBlock equal to this marker ends the read, and the entry stays unloaded.
				if ((int)this.FirstBlock == ResourceReader.ReadInt32(25092))
				{
					return;
				}
				this.FileSize = stream.ReadInt32();
				this.CreationDosDate = stream.ReadUInt16();
				this.CreationDosTime = stream.ReadUInt16();
				this.AccessDosDate = stream.ReadUInt16();
				this.AccessDosTime = stream.ReadUInt16();
				this.ModifiedDosDate = stream.ReadUInt16();
				this.ModifiedDosTime = stream.ReadUInt16();
				this.PartitionRef = parentPart;
				stream.Close();
				// Only a folder may have FileSize 0. A file with size 0 is left unloaded.
				if (attributes == ResourceReader.ReadInt32(25096))
				{
					this.FolderFlag = ResourceReader.ReadInt32(25100) != 0;
				}
				else if (this.FileSize == 0)
				{
					return;
				}
				// Root entries use the bare name as their path. Others are the parent's path, the
				// separator, then the name.
				if (parentFolder == null)
				{
					this.FullPath = this.RawName;
				}
				else
				{
					this.FullPath = string.Concat(parentFolder.Path, StringTable.ReadString(31), this.RawName);
				}
				this.ParentFolder = parentFolder;
				this.IsLoaded = ResourceReader.ReadInt32(25104) != 0;
			}
			catch
			{
				// On any read error the stream is handled here, and IsLoaded is set from the
				// constant below.
				if (stream != null)
				{
					stream.Close();
				}
				this.IsLoaded = ResourceReader.ReadInt32(25108) != 0;
			}
		}
		/// <summary>
		/// Initializes an <see cref="me:li:FatxEntry"/> with specific values already included.
		/// </summary>
		/// <param name="name">The filename or Foldername of this <see cref="me:li:FatxEntry"/>.</param>
		/// <param name="startingBlock">The <see cref="System.UInt32"/> that represents the first block of this <see cref="me:li:FatxEntry"/> in the <see cref="me:li:Partition"/> it resides in.</param>
		/// <param name="length">The <see cref="System.Int32"/> that represents the length of this <see cref="me:li:FatxEntry"/> in bytes.</param>
		/// <param name="location">The <see cref="System.Int64"/> that represents the seek index of this <see cref="me:li:FatxEntry"/> from the beginning of the <see cref="me:li:FatxDrive"/> it resides in.</param>
		/// <param name="isFolder">Defines if this <see cref="me:li:FatxEntry"/> is a folder.</param>
		/// <param name="part">The <see cref="me:li:Partition"/> that this <see cref="me:li:FatxEntry"/> resides in.</param>
		/// <param name="drive">The <see cref="me:li:FatxDrive"/> that this <see cref="me:li:FatxEntry"/> resides in.</param>
		internal FatxEntry(string name, uint startingBlock, int length, long location, bool isFolder, Partition part, ref FatxDrive drive)
		{
			// The same helper returns the DOS time or the DOS date depending on the flag. All
			// three timestamp pairs start out equal.
			ushort time = DateTime.Now.GetDOSDateTime(ResourceReader.ReadInt32(25112) != 0);
			ushort date = DateTime.Now.GetDOSDateTime(ResourceReader.ReadInt32(25116) != 0);
			this.CreationDosDate = date;
			this.CreationDosTime = time;
			this.ModifiedDosDate = date;
			this.ModifiedDosTime = time;
			this.AccessDosDate = date;
			this.AccessDosTime = time;
			this.Name = name;
			this.FirstBlock = startingBlock;
			// Folders store a fixed size rather than the given length.
			this.FileSize = (isFolder ? ResourceReader.ReadInt32(25120) : length);
			this.DataOffset = location;
			this.FolderFlag = isFolder;
			this.IsLoaded = ResourceReader.ReadInt32(25124) != 0;
			this.Drive = drive;
			this.PartitionRef = part;
			this.ParentFolder = new FolderEntry(this, ref this.Drive);
		}

		/// <summary>
		/// Gets the length of the <see cref="me:li:FatxEntry"/> in bytes.
		/// </summary>
		public int Size
		{
			get
			{
				// Entries that did not finish loading throw rather than return partial data.
				if (!IsLoaded)
				{
					throw FatxExceptsions.ValidExcept;
				}
				return FileSize;
			}
		}

		/// <summary>
		/// Gets the starting block of the <see cref="me:li:FatxEntry"/>.
		/// </summary>
		public uint StartBlock
		{
			get
			{
				if (!IsLoaded)
				{
					throw FatxExceptsions.ValidExcept;
				}
				return FirstBlock;
			}
		}

		/// <summary>
		/// Gets a value defining if this <see cref="me:li:FatxEntry"/> is a folder.
		/// </summary>
		public bool IsFolder
		{
			get
			{
				if (!IsLoaded)
				{
					throw FatxExceptsions.ValidExcept;
				}
				return FolderFlag;
			}
		}

		/// <summary>
		/// Gets or sets the filename of the <see cref="me:li:FatxEntry"/>.
		/// </summary>
		public string Name
		{
			get
			{
				if (!IsLoaded)
				{
					throw FatxExceptsions.ValidExcept;
				}
				return RawName;
			}
			set
			{
				if (value.Length > ResourceReader.ReadInt32(24904))
				{
					value = value.Substring(ResourceReader.ReadInt32(24908), ResourceReader.ReadInt32(24912));
				}
				RawName = value;
				// Unless Flags holds this value, Flags becomes the bare length, which clears any
				// other bits it held.
				if (Flags != ResourceReader.ReadInt32(24916))
				{
					Flags = (byte)value.Length;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="me:li:Partition"/> this <see cref="me:li:FatxEntry"/> resides in.
		/// </summary>
		public Partition Partition
		{
			get
			{
				return PartitionRef;
			}
		}

		/// <summary>
		/// Renames the current <see cref="me:li:FatxEntry"/>.
		/// </summary>
		/// <param name="newname">The new name to rename the current <see cref="me:li:FatxEntry"/> with.</param>
		/// <returns>True if operation suceeded.</returns>
		public bool Rename(string newname)
		{
			if (newname == null)
			{
				return ResourceReader.ReadInt32(24920) != 0;
			}
			// The name is stripped of the given text and cut to the name field as Name does. Its
			// length then goes into Flags and the entry is written back at once.
			newname = newname.Replace(StringTable.ReadString(18990), "");
			if (newname.Length > ResourceReader.ReadInt32(24904))
			{
				newname = newname.Substring(ResourceReader.ReadInt32(24908), ResourceReader.ReadInt32(24912));
			}
			NameLength = newname.Length;
			RawName = newname;
			return this.WriteEntry();
		}

		internal bool MarkDeleted()
		{
			try
			{
				// Flushes first so the block chain is read from the image as last written.
				Drive.Flush();
				uint[] blocks = this.Partition.Fat.GetClusterChain(FirstBlock);
				// If the chain is empty or freeing fails, Flags is not changed and the entry is
				// not written.
				if (blocks.Length == 0 || !this.Partition.Fat.WriteChain(ref blocks))
				{
					return ResourceReader.ReadInt32(24924) != 0;
				}
				// Replaces the whole Flags byte, name length included, with the deleted value
				// before the entry is written.
				Flags = (byte)ResourceReader.ReadInt32(24928);
				return this.WriteEntry();
			}
			catch
			{
				return ResourceReader.ReadInt32(24932) != 0;
			}
		}

		/// <summary>
		/// Gets the <see cref="System.DateTime"/> that represents when this <see cref="me:li:FatxEntry"/> was created.
		/// </summary>
		public System.DateTime CreationDate
		{
			get
			{
				return DosDateTime.FromDOSDateTime(CreationDosDate, CreationDosTime);
			}
		}

        /// <summary>
        /// Gets the <see cref="System.DateTime"/> that represents when this <see cref="me:li:FatxEntry"/> was modified.
        /// </summary>
        public System.DateTime ModifiedDate
		{
			get
			{
				return DosDateTime.FromDOSDateTime(ModifiedDosDate, ModifiedDosTime);
			}
		}

        /// <summary>
        /// Gets the <see cref="System.DateTime"/> that represents when this <see cref="me:li:FatxEntry"/> was last accessed.
        /// </summary>
        public System.DateTime AccessDate
		{
			get
			{
				return DosDateTime.FromDOSDateTime(AccessDosDate, AccessDosTime);
			}
		}

		/// <summary>
		/// Gets the absolute path of this <see cref="me:li:FatxEntry"/> in the <see cref="me:li:FatxDrive"/>.
		/// </summary>
		public string Path
		{
			get
			{
				return FullPath;
			}
		}

        /// <summary>
        /// Gets the <see cref="me:li:FolderEntry"/> of this <see cref="me:li:FatxEntry"/>. This property would 
        /// be equal to null if the file or folder was directly passed into the root of the drive.
        /// </summary>
        public FolderEntry ParentFolder
		{
			get
			{
				return _parent;
			}
			internal set
			{
				_parent = value;
			}
		}

		/// <summary>
		/// Only the partition reference changes. Flags and the folder state stay as they are.
		/// </summary>
		internal void ForceFolder(Partition part)
		{
			PartitionRef = part;
		}

		/// <summary>
		/// Gets or sets a value defining if the unknown flag of this <see cref="me:li:FatxEntry"/> is set.
		/// </summary>
		public bool UnknownFlag
		{
			get
			{
				return (Flags >> ResourceReader.ReadInt32(24936) & ResourceReader.ReadInt32(24940)) == ResourceReader.ReadInt32(24944);
			}
			set
			{
				if (value)
				{
					Flags = (byte)((this.IsFolder ? ResourceReader.ReadInt32(24952) : ResourceReader.ReadInt32(24948)) << ResourceReader.ReadInt32(24956) | ResourceReader.ReadInt32(24960) | NameLength);
				}
				else
				{
					Flags = (byte)((this.IsFolder ? ResourceReader.ReadInt32(24968) : ResourceReader.ReadInt32(24964)) << ResourceReader.ReadInt32(24972) | NameLength);
				}
			}
		}

		internal int NameLength
		{
			get
			{
				return (byte)(Flags & ResourceReader.ReadInt32(24976));
			}
			set
			{
				// Clamps the length into the allowed range before it is packed into Flags.
				if (value < ResourceReader.ReadInt32(24980))
				{
					value = ResourceReader.ReadInt32(24984);
				}
				else if (value > ResourceReader.ReadInt32(24988))
				{
					value = ResourceReader.ReadInt32(24992);
				}
				// Both flag bits are read from the current Flags before it is replaced, so they
				// survive a length change.
				Flags = (byte)((this.IsFolder ? ResourceReader.ReadInt32(25000) : ResourceReader.ReadInt32(24996)) << ResourceReader.ReadInt32(25004) | (this.UnknownFlag ? ResourceReader.ReadInt32(25012) : ResourceReader.ReadInt32(25008)) << ResourceReader.ReadInt32(25016) | value);
			}
		}

		/// <summary>
		/// The field order must match the reading constructor: Flags, attribute byte, name,
		/// padding, FirstBlock, FileSize, then the creation, access and modified date/time pairs.
		/// </summary>
		internal byte[] ToBytes()
		{
			List<byte> ents = new List<byte>();
			ents.Add(Flags);
			int attributes = this.IsFolder ? ResourceReader.ReadInt32(25024) : ResourceReader.ReadInt32(25020);
			ents.Add((byte)(attributes << ResourceReader.ReadInt32(25028)));
			ents.AddRange(Encoding.ASCII.GetBytes(RawName));
			// The name is padded with zero bytes, so the fields after it sit at a fixed offset.
			// This matches the seek in the reading constructor.
			ents.AddRange(new byte[ResourceReader.ReadInt32(25032) - RawName.Length]);
			ents.AddRange(BitConverter.GetBytes(FirstBlock).Reverse());
			ents.AddRange(BitConverter.GetBytes(FileSize).Reverse());
			ents.AddRange(BitConverter.GetBytes(CreationDosDate).Reverse());
			ents.AddRange(BitConverter.GetBytes(CreationDosTime).Reverse());
			ents.AddRange(BitConverter.GetBytes(AccessDosDate).Reverse());
			ents.AddRange(BitConverter.GetBytes(AccessDosTime).Reverse());
			ents.AddRange(BitConverter.GetBytes(ModifiedDosDate).Reverse());
			ents.AddRange(BitConverter.GetBytes(ModifiedDosTime).Reverse());
			return ents.ToArray();
		}

		public bool WriteEntry()
		{
			try
			{
				byte[] entrylst = ToBytes();
				// Flushes pending writes before seeking, so they reach the image before this entry
				// is written at DataOffset.
				Drive.Flush();
				Drive.IO.Seek(DataOffset);
				Drive.IO.WriteBytes(entrylst, ResourceReader.ReadInt32(25036) != 0);
				return ResourceReader.ReadInt32(25040) != 0;
			}
			catch
			{
				return ResourceReader.ReadInt32(25044) != 0;
			}
		}
	}
}
