/*
 * Reads numbers, strings and byte patterns from a seekable stream. The stream is built over a byte
 * array, a caller's stream or a file. Multi-byte reads go through ReadBytes, which reverses the
 * bytes when big-endian order is chosen either per call or by the instance flag. BitConverter then
 * decodes them, and odd widths are zero-padded by PadBytes first. The Peek methods do the same
 * through PeekBytes and move the position back afterward. Each move through the Position setter
 * first stores the old offset in LastPosition, and only file-opened readers release their stream
 * in Dispose or Close.
 */
namespace NorveTor.IOPackage
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// Every catch block here rethrows a plain Exception carrying only the inner message, so
	/// callers can catch only System.Exception and the original exception type is not kept.
	/// </summary>
	public class Reader : IDisposable
	{
		// Fields
		private bool accessed;
		/// <summary>
		/// Wraps the same stream as _Stream, so Flush and Close reach that one stream through both
		/// fields.
		/// </summary>
		private BinaryReader binaryReader;
		/// <summary>
		/// Must support reading and seeking, because Position and Length are read and set
		/// throughout.
		/// </summary>
		private Stream _Stream;
		/// <summary>
		/// Default byte order for every overload without an explicit flag; it can be changed later
		/// through IsBigEndian.
		/// </summary>
		private bool isBigEndian;
		/// <summary>
		/// Written only by the Position setter, just before it moves the stream.
		/// </summary>
		private long lastPosition;

		// Methods
		public Reader(byte[] byteArray, bool isBigEndian)
		{
			try
			{
				// The MemoryStream reads the caller's array in place, and accessed stays false, so
				// Dispose and Close leave it open.
				this._Stream = new MemoryStream(byteArray);
				this.binaryReader = new BinaryReader(this._Stream);
				this.isBigEndian = isBigEndian;
				this.accessed = false;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public Reader(Stream stream, bool isBigEndian)
		{
			// Both checks are needed because the Position and Length members read and set those
			// stream properties.
			if (!stream.CanRead)
			{
				throw new Exception("Stream can't be read.");
			}
			if (!stream.CanSeek)
			{
				throw new Exception("Stream can't seek.");
			}
			// The caller keeps ownership: accessed is false, so Dispose and Close never close this
			// stream.
			this._Stream = stream;
			this.binaryReader = new BinaryReader(this._Stream);
			this.isBigEndian = isBigEndian;
			this.accessed = false;
		}

		public Reader(string path, bool isBigEndian)
		{
			if (!File.Exists(path))
			{
				throw new Exception("File doesn't exist.");
			}
			// ReadWrite access means the file must be writable even for reading, and it allows the
			// Length setter to call SetLength; FileShare.ReadWrite lets other handles open the
			// file at the same time.
			this._Stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
			this.binaryReader = new BinaryReader(this._Stream);
			this.isBigEndian = isBigEndian;
			// Marks this reader as the owner of the FileStream, which enables Dispose and Close.
			this.accessed = true;
		}

		public Reader(string path, bool isBigEndian, FileShare fileShare)
		{
			if (!File.Exists(path))
			{
				throw new Exception("File doesn't exist.");
			}
			// Same as the path constructor above, except the caller picks how other handles may
			// share the file.
			this._Stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, fileShare);
			this.binaryReader = new BinaryReader(this._Stream);
			this.isBigEndian = isBigEndian;
			this.accessed = true;
		}

		/// <summary>
		/// Appends zero bytes after the data; since BitConverter reads the last bytes as the most
		/// significant on a little-endian machine, the value is zero-extended rather than
		/// sign-extended.
		/// </summary>
		private static byte[] PadBytes(byte[] bytes, int size)
		{
			// An array that is already long enough is returned as is, not copied.
			if (bytes.Length >= size)
			{
				return bytes;
			}
			byte[] ret = new byte[size];
			Array.Copy(bytes, ret, bytes.Length);
			return ret;
		}

		public byte[] ReadBytes(int length)
		{
			// Uses the instance byte order.
			return this.ReadBytes(length, this.isBigEndian);
		}

		public byte[] ReadBytes(int length, bool isBigEndien)
		{
			try
			{
				// Checked before the zero-length case, so even ReadBytes(0) throws when the
				// position is at the end.
				if (this.Position == this.Length)
				{
					throw new Exception("The position is at the end.");
				}
				if (length == 0)
				{
					return new byte[0];
				}
				byte[] buffer = new byte[length];
				// The count returned by Read is not checked; when fewer bytes remain, the tail of
				// the buffer stays zero and the position stops at Length.
				int read = this._Stream.Read(buffer, 0, length);
				if (isBigEndien)
				{
					// Example: stream bytes 0x12 0x34 become 0x34 0x12, which ToInt16 on a
					// little-endian machine reads as 0x1234 = 4660; without reversal it gives
					// 0x3412 = 13330.
					Array.Reverse(buffer);
				}
				return buffer;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public double ReadDouble()
		{
			try
			{
				return this.ReadDouble(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public double ReadDouble(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToDouble(this.ReadBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public string ReadHexString(int length)
		{
			try
			{
				// Passes false, so the hex text always follows stream order whatever IsBigEndian
				// is.
				return StreamUtil.ByteArrayToHexString(this.ReadBytes(length, false));
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public short ReadInt16()
		{
			try
			{
				return this.ReadInt16(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public short ReadInt16(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt16(this.ReadBytes(2, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int ReadInt24()
		{
			try
			{
				return this.ReadInt24(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int ReadInt24(bool isBigEndian)
		{
			try
			{
				// Because of zero padding the result is never negative: bytes FF FF FF give
				// 0x00FFFFFF = 16777215, not -1.
				return BitConverter.ToInt32(PadBytes(this.ReadBytes(3, isBigEndian), 4), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int ReadInt32()
		{
			try
			{
				return this.ReadInt32(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int ReadInt32(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt32(this.ReadBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt40()
		{
			try
			{
				return this.ReadInt40(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt40(bool isBigEndian)
		{
			try
			{
				// Five bytes padded to eight; like the other odd widths, the top bytes are zero.
				return BitConverter.ToInt64(PadBytes(this.ReadBytes(5, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt48()
		{
			try
			{
				return this.ReadInt48(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt48(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(PadBytes(this.ReadBytes(6, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt56()
		{
			try
			{
				return this.ReadInt56(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt56(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(PadBytes(this.ReadBytes(7, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt64()
		{
			try
			{
				return this.ReadInt64(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long ReadInt64(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(this.ReadBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public sbyte ReadInt8()
		{
			try
			{
				// A single byte has no byte order, so BinaryReader reads it directly and throws at
				// the end of the stream.
				return this.binaryReader.ReadSByte();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public float ReadSingle()
		{
			try
			{
				return this.ReadSingle(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public float ReadSingle(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToSingle(this.ReadBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public byte[] ReadStream()
		{
			try
			{
				// The cast to int limits this to streams shorter than 2 GB.
				byte[] ret = new byte[(int) this.Length];
				long lastPostion = this.Position;
				this.Position = 0L;
				// Reads one byte at a time through ReadUInt8, which advances the shared stream.
				for (long index = 0L; index < ret.Length; index++)
				{
					ret[(int) index] = this.ReadUInt8();
				}
				// Moving back through the Position setter leaves LastPosition set to the offset
				// after the copy, which is Length.
				this.Position = lastPostion;
				return ret;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public string ReadString(StringType stringType, int length)
		{
			// IsDefined rejects only values outside the enum. Any defined type other than Unicode is
			// decoded as ASCII, which turns bytes above 0x7F into '?'.
			if (!Enum.IsDefined(typeof(StringType), stringType))
			{
				throw new Exception("Only NullTerminus is supported for now.");
			}
			// Returns an empty string inside the last four bytes; example: with Length 10, a
			// position of 6 or more gives "" without reading.
			if (this.Position >= (this.Length - 4L))
			{
				return "";
			}
			// Bytes are read in stream order; for Unicode, byte order comes from choosing the
			// encoding, not from reversal.
			byte[] bytes = this.ReadBytes(length, false);
			if (stringType != StringType.Unicode)
			{
				return Encoding.ASCII.GetString(bytes);
			}
			if (this.IsBigEndian)
			{
				return Encoding.BigEndianUnicode.GetString(bytes);
			}
			return Encoding.Unicode.GetString(bytes);
		}

		public ushort ReadUInt16()
		{
			try
			{
				return this.ReadUInt16(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ushort ReadUInt16(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt16(this.ReadBytes(2, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint ReadUInt24()
		{
			try
			{
				return this.ReadUInt24(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint ReadUInt24(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt32(PadBytes(this.ReadBytes(3, isBigEndian), 4), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint ReadUInt32()
		{
			try
			{
				return this.ReadUInt32(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint ReadUInt32(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt32(this.ReadBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt40()
		{
			try
			{
				return this.ReadUInt40(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt40(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.ReadBytes(5, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt48()
		{
			try
			{
				return this.ReadUInt48(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt48(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.ReadBytes(6, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt56()
		{
			try
			{
				return this.ReadUInt56(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt56(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.ReadBytes(7, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt64()
		{
			try
			{
				return this.ReadUInt64(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong ReadUInt64(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(this.ReadBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public byte ReadUInt8()
		{
			try
			{
				return this.binaryReader.ReadByte();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int SearchString(string value, StringType type, long startposition = 0L)
		{
			// A start equal to Length is allowed; the loop then runs zero times and returns -1.
			if (startposition > this.Length)
			{
				throw new Exception("Search start position cannot be bigger than length.");
			}
			byte[] bytes = null;
			switch (type)
			{
				case StringType.Ascii:
				{
					bytes = Encoding.ASCII.GetBytes(value);
					break;
				}
				case StringType.Unicode:
				{
					// Byte order follows the instance flag, matching how ReadString decodes
					// Unicode.
					bytes = this.IsBigEndian ? Encoding.BigEndianUnicode.GetBytes(value) : Encoding.Unicode.GetBytes(value);
					break;
				}
			}
			for (long index = startposition; index < this.Length; index++)
			{
				// Stops four bytes short of the end; example: with Length 20 and a 3-byte pattern,
				// index 13 gives 16 >= 16, so 12 is the last offset tested.
				if ((bytes != null) && ((index + bytes.Length) >= (this.Length - 4L)))
				{
					return -1;
				}
				// Each test moves the stream, so after the search the position sits just after the
				// last compared bytes, not at the match start.
				this.Position = index;
				// A type other than Ascii or Unicode gives no pattern, so the start position
				// itself is returned whenever it is below Length.
				if (bytes == null)
				{
					return (int) index;
				}
				byte[] seekBytes = this.ReadBytes(bytes.Length, false);
				// Both arrays are compared as ASCII text, so any two bytes above 0x7F compare as
				// equal.
				if (Encoding.ASCII.GetString(bytes) == Encoding.ASCII.GetString(seekBytes))
				{
					// The long offset is cast to int for the return.
					return (int) index;
				}
			}
			return -1;
		}

		public long[] SearchHexString(string data, bool firstFind, long startPosition = 0L)
		{
			try
			{
				List<long> ret = new List<long>();
				// Tests every offset from startPosition; with firstFind false the result lists
				// every match, including overlapping ones.
				for (long i = startPosition; i < this.Length; i++)
				{
					this.Position = i;
					// data holds two hex characters per byte, so odd-length data never matches: 5
					// characters read 2 bytes, whose text has 4. The text compared is what
					// ReadHexString would return at that offset: the bytes in stream order.
					byte[] bytes = this.ReadBytes(data.Length / 2, false);
					if (data == StreamUtil.ByteArrayToHexString(bytes))
					{
						ret.Add(i);
						if (firstFind)
						{
							break;
						}
					}
				}
				// An empty array means no match; the stream position is left after the last bytes
				// read.
				return ret.ToArray();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long SearchHexString(string data)
		{
			// Starts from the current position, not from zero.
			long ret = this.Position;
			try
			{
				while (ret < this.Length)
				{
					this.Position = ret;
					byte[] bytes = this.ReadBytes(data.Length / 2, false);
					if (data == StreamUtil.ByteArrayToHexString(bytes))
					{
						break;
					}
					ret += 1L;
				}
				// Returns Length when nothing matches; example: with Length 100 and no match the
				// result is 100, so callers must compare with Length rather than -1.
				return ret;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		// Properties
		public bool Accessed
		{
			// True only for readers opened from a path, until Close clears it.
			get
			{
				return this.accessed;
			}
		}

		public bool IsBigEndian
		{
			get
			{
				return this.isBigEndian;
			}
			set
			{
				// Changes the default for all later reads and peeks, including how Unicode strings
				// are decoded and searched.
				this.isBigEndian = value;
			}
		}

		public long LastPosition
		{
			get
			{
				// Holds the offset from before the most recent Position set, including the moves
				// that peeks and searches make internally.
				try
				{
					return this.lastPosition;
				}
				catch (Exception e)
				{
					throw new Exception(e.Message);
				}
			}
		}

		public long Length
		{
			get
			{
				try
				{
					return this._Stream.Length;
				}
				catch (Exception e)
				{
					throw new Exception(e.Message);
				}
			}
			set
			{
				try
				{
					// Needs a writable stream; file readers have one through FileAccess.ReadWrite.
					this._Stream.SetLength(value);
				}
				catch (Exception e)
				{
					throw new Exception(e.Message);
				}
			}
		}

		public long Position
		{
			get
			{
				return this._Stream.Position;
			}
			set
			{
				try
				{
					// The check passes for any target that differs from the current offset or lies
					// within Length, so seeking past the end is forwarded to the stream.
					if ((value != this._Stream.Position) || (value <= this._Stream.Length))
					{
						// Stored before the move so LastPosition holds the previous offset.
						this.lastPosition = this._Stream.Position;
						this._Stream.Position = value;
					}
				}
				catch (Exception e)
				{
					throw new Exception(e.Message);
				}
			}
		}

		// Methods
		public byte[] PeekBytes(int length)
		{
			// Uses the instance byte order.
			return this.PeekBytes(length, this.isBigEndian);
		}

		public byte[] PeekBytes(int length, bool isBigEndien)
		{
			try
			{
				// Saved before reading so the stream can be moved back after the read.
				long position = this.Position;
				if (this.Position == this.Length)
				{
					throw new Exception("The position is at the end.");
				}
				if (length == 0)
				{
					return new byte[0];
				}
				byte[] ret = new byte[length];
				int read = this._Stream.Read(ret, 0, length);
				// The restore goes through the setter, so LastPosition becomes the offset just
				// past the peeked bytes, not the one before the peek.
				this.Position = position;
				// Reversal happens after the restore and has no effect on the position.
				if (isBigEndien)
				{
					Array.Reverse(ret);
				}
				return ret;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public double PeekDouble()
		{
			try
			{
				return this.PeekDouble(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public double PeekDouble(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToDouble(this.PeekBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public string PeekHexString(int length)
		{
			try
			{
				// Always in stream order, like ReadHexString.
				return StreamUtil.ByteArrayToHexString(this.PeekBytes(length, false));
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public short PeekInt16()
		{
			try
			{
				return this.PeekInt16(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public short PeekInt16(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt16(this.PeekBytes(2, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int PeekInt24()
		{
			try
			{
				return this.PeekInt24(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int PeekInt24(bool isBigEndian)
		{
			try
			{
				// Zero-padded like ReadInt24, so the result is in the range 0 to 16777215.
				return BitConverter.ToInt32(PadBytes(this.PeekBytes(3, isBigEndian), 4), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int PeekInt32()
		{
			try
			{
				return this.PeekInt32(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public int PeekInt32(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt32(this.PeekBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt40()
		{
			try
			{
				return this.PeekInt40(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt40(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(PadBytes(this.PeekBytes(5, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt48()
		{
			try
			{
				return this.PeekInt48(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt48(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(PadBytes(this.PeekBytes(6, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt56()
		{
			try
			{
				return this.PeekInt56(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt56(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(PadBytes(this.PeekBytes(7, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt64()
		{
			try
			{
				return this.PeekInt64(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public long PeekInt64(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToInt64(this.PeekBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public sbyte PeekInt8()
		{
			try
			{
				// Saved so the single-byte read can be undone; the restore also updates
				// LastPosition.
				long last = this.Position;
				sbyte ret = this.binaryReader.ReadSByte();
				this.Position = last;
				return ret;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public float PeekSingle()
		{
			try
			{
				return this.PeekSingle(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public float PeekSingle(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToSingle(this.PeekBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public string PeekString(StringType stringType, int length)
		{
			// Mirrors ReadString but reads through PeekBytes, so the position is unchanged
			// afterward.
			if (!Enum.IsDefined(typeof(StringType), stringType))
			{
				throw new Exception("Only NullTerminus is supported for now.");
			}
			// The same four-byte margin as ReadString: near the end the result is "" with no read.
			if (this.Position >= (this.Length - 4L))
			{
				return "";
			}
			// PeekBytes puts the position back before decoding.
			byte[] bytes = this.PeekBytes(length, false);
			if (stringType != StringType.Unicode)
			{
				return Encoding.ASCII.GetString(bytes);
			}
			if (this.IsBigEndian)
			{
				return Encoding.BigEndianUnicode.GetString(bytes);
			}
			return Encoding.Unicode.GetString(bytes);
		}

		public ushort PeekUInt16()
		{
			try
			{
				return this.PeekUInt16(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ushort PeekUInt16(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt16(this.PeekBytes(2, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint PeekUInt24()
		{
			try
			{
				return this.PeekUInt24(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint PeekUInt24(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt32(PadBytes(this.PeekBytes(3, isBigEndian), 4), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint PeekUInt32()
		{
			try
			{
				return this.PeekUInt32(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public uint PeekUInt32(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt32(this.PeekBytes(4, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt40()
		{
			try
			{
				return this.PeekUInt40(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt40(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.PeekBytes(5, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt48()
		{
			try
			{
				return this.PeekUInt48(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt48(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.PeekBytes(6, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt56()
		{
			try
			{
				return this.PeekUInt56(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt56(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(PadBytes(this.PeekBytes(7, isBigEndian), 8), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt64()
		{
			try
			{
				return this.PeekUInt64(this.isBigEndian);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public ulong PeekUInt64(bool isBigEndian)
		{
			try
			{
				return BitConverter.ToUInt64(this.PeekBytes(8, isBigEndian), 0);
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public byte PeekUInt8()
		{
			try
			{
				long last = this.Position;
				// BinaryReader reads from _Stream, so setting Position back also undoes this read.
				byte ret = this.binaryReader.ReadByte();
				this.Position = last;
				return ret;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public void Dispose()
		{
			try
			{
				// Readers over a byte array or a caller's stream skip this and leave their stream
				// open.
				if (this.accessed)
				{
					if (this.binaryReader != null)
					{
						// Only the stream is disposed; accessed stays true and both fields stay
						// set.
						this.binaryReader.BaseStream.Dispose();
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public void Close()
		{
			try
			{
				// Runs once: the fields are cleared and accessed is reset, so later calls to Close
				// or Dispose do nothing.
				if (this.accessed)
				{
					// Flushes before the reader and stream are closed, so buffered data reaches
					// the stream first.
					this.Flush();
					this.binaryReader.Close();
					this.binaryReader = null;
					this._Stream.Close();
					this._Stream = null;
					this.accessed = false;
					// Marks this reader as needing no finalizer call.
					GC.SuppressFinalize(this);
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public void Flush()
		{
			try
			{
				// Both calls flush the same stream, reached once through the BinaryReader and once
				// directly.
				this.binaryReader.BaseStream.Flush();
				this._Stream.Flush();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}
	}
}
