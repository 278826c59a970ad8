using System;
using System.IO;
using NorveTor.Fatx;
using Microsoft.Win32.SafeHandles;
using App.Holders;

namespace NorveTor.IOPackage
{
	// This class is used to clamp disk access as if the drive was an actual file
	public class DiskIO : Stream
	{
		
		public struct streamer
		{
			public Stream STR;
			public SafeFileHandle FileHandle;
			public bool isERROR;
		}
		internal streamer state;
		
		// drive index of drive to create a stream for
		private byte driveindex;
		
		// hard disk geometry, used to calculate the length and align reads and writes
		private DiskGeometry hddGeometry;
		
		// the type of device the drive is on (Memory Unit or Hard Disk)
		private DeviceType driveType;
		
		// the device itself
		internal Device device;
		
		// create by DeviceType and index
		public DiskIO(byte driveindex, FileAccess fileacces)
		{
			this.driveindex = driveindex;
			
			driveType = DeviceType.PhysicalDrive;
			device = new Device(this.driveindex, driveType);
			
			OpenFile(this.DeviceName, fileacces);
			if (this.Accessed)
				LoadGeometry();
		}
		
		public DiskIO(char driveletter, FileAccess fileacces)
		{
			// The letter's character code is kept as the index, and DeviceName turns it back into
			// the letter.
			this.driveindex = (byte)driveletter;
			
			driveType = DeviceType.LogicalDrive;
			device = new Device(this.driveindex, driveType);
			
			OpenFile(this.DeviceName, fileacces);
			if (this.Accessed)
				LoadGeometry();
		}
		
		// create from Device
		public DiskIO(Device device, FileAccess fileacces)
		{
			this.driveindex = device.Index;
			this.driveType = device.Type;
			this.device = device;
			
			OpenFile(this.DeviceName, fileacces);
			if (this.Accessed)
				LoadGeometry();
		}
		
		internal void OpenFile(string device, FileAccess fileacces)
		{
			// Close any earlier handle before reopening, and ignore failures from closing.
			try
			{
				if (state.FileHandle != null)
					state.FileHandle.Close();
			}
			catch
			{}
			
			state.FileHandle = OpenHandle(device);
			
			if (!state.FileHandle.IsClosed && !state.FileHandle.IsInvalid)
			{
				state.STR = new FileStream(state.FileHandle, fileacces);
				state.isERROR = false;
				return;
			}
			state.isERROR = true;
		}
		
		// Stream Implementation
		public override long Position
		{
            get { return state.STR.Position; }
			set { state.STR.Position = value; }
		}
		public override void Flush()
		{
			if (!state.isERROR)
			{
				if (state.STR != null)
				{
					state.STR.Flush();
				}
			}
		}
		
		public override void Close()
		{
			try
			{
				state.STR.Close();
				state.FileHandle.Close();
			}
			catch
			{}
		}
		
		// Used to refresh the device when locked
		public void ReOpen()
		{
			this.Close();
			// Always reopens for read and write, whatever access was first requested.
			OpenFile(this.DeviceName, FileAccess.ReadWrite);
		}
		
		public DeviceType Type
		{
			get { return driveType; }
		}
		public override long Length
		{
			// Length comes from the disk geometry, not from the stream.
			get { return hddGeometry.DiskSize; }
		}
		public string DeviceName
		{
			get
			{
                if (driveType == DeviceType.PhysicalDrive)
                {
                    // Physical drives are named by the enum name followed by the index.
                    return string.Concat(driveType.ToString(), driveindex.ToString());
                }
                else
                {
                    char ch = (char)driveindex;
                    // Drive letter followed by a colon, for example "E:".
                    return string.Concat(ch.ToString(), (char)58);
                }
			}
		}
		public bool Accessed
		{
			get
			{
				if (state.FileHandle != null)
					return state.FileHandle.IsClosed == false && !state.FileHandle.IsInvalid;
				else
					return false;
			}
		}
		public DiskGeometry Geometry
		{
			get { return hddGeometry; }
		}
		
		internal void LoadGeometry()
		{
			hddGeometry = new DiskGeometry();
			if (image != null)
			{
				hddGeometry = new DiskGeometry(image.Length, 512);
				return;
			}
			
			bool loaded = NativeMethods.GetDiskGeometry(ref hddGeometry, driveindex, state.FileHandle);
		}
		
		internal SafeFileHandle OpenHandle(string device)
		{
			// The \\.\ prefix opens the raw device, and no-buffering mode needs sector-aligned
			// positions and lengths, which is why Read and Write round to whole sectors.
			try
			{
				return NativeMethods.CreateFile(string.Concat(@"\\.\", device), FileAccess.ReadWrite, FileShare.ReadWrite, IntPtr.Zero, FileMode.OpenOrCreate, NativeMethods.FileFlagsAndAttributes.NoBuffering, IntPtr.Zero);
			}
			catch (TypeLoadException)
			{
				// Where kernel32 can't run (its library or entry point is missing), the disk image
				// file that ImagePath names stands in for the first physical drive; every other
				// device stays unreachable.
				if (driveType != DeviceType.PhysicalDrive || driveindex != 0 || !File.Exists(ImagePath))
					throw;
				if (image != null)
					image.Close();
				image = new FileStream(ImagePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
				return image.SafeFileHandle;
			}
		}
		
		/// <summary>The disk image file that stands in for a drive: the FATX_IMAGE setting.</summary>
		public static string ImagePath
		{
			get { return Environment.GetEnvironmentVariable("FATX_IMAGE"); }
		}
		
		// the stand-in image while it is open; its handle is the one the drive stream uses
		private FileStream image;
		
		/// <summary>Opens the device, or gives null when it can't be opened.</summary>
		public static DiskIO Get(Device device, FileAccess fileacces)
		{
			try
			{
				DiskIO io = new DiskIO(device, fileacces);
				return io.Accessed ? io : null;
			}
			catch
			{
				return null;
			}
		}

		
		public override bool CanRead
		{
			get { return state.STR.CanRead; }
		}
		public override bool CanSeek
		{
			get { return state.STR.CanSeek; }
		}
		public override bool CanWrite
		{
			get { return state.STR.CanWrite; }
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!state.FileHandle.IsClosed)
			{
				if (state.STR.CanRead)
				{
					// create a buffer to align reads to
					if (buffer == null)
						buffer = new byte[count];
					
					if (buffer.Length < offset + count)
						throw new ArgumentOutOfRangeException("buffer");
					
					// align reads to sectors
					long sectorpos = this.Position;
					int oldaligner = (int)(sectorpos % hddGeometry.BytesPerSector);
					if (oldaligner != 0)
						this.Position = sectorpos - oldaligner;
					
					// create a new count that is aligned as well
					int sectorcount = (int)(((count + oldaligner - 1) / hddGeometry.BytesPerSector + 1) * hddGeometry.BytesPerSector);
					
					byte[] tmpbuffer = new byte[sectorcount];
					int readlength = state.STR.Read(tmpbuffer, 0, sectorcount);
					if (readlength < 1)
						return readlength;
					// The inner read leaves the position at a sector boundary, so reset it to the
					// caller's position plus count.
					long newpos = sectorpos + count;
					
					// Seek here too as readbytes mungs the current position
					this.Position = newpos;
					// Skip the leading bytes that were only read to reach a sector boundary.
					Buffer.BlockCopy(tmpbuffer, oldaligner, buffer, offset, count);
					tmpbuffer = null;
					
					// Return the length of the bytes read
					return count;
				}
			}
			
			return 0;
		}
		public override long Seek(long offset, SeekOrigin origin)
		{
            return state.STR.Seek(offset, origin);
		}
		public override void SetLength(long value)
		{
            state.STR.SetLength(value);
		}
		/// <summary>
		/// Read-modify-write: read the covering sectors, overlay the caller's bytes, then write the
		/// whole sectors back so the bytes around the range keep their values.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int length)
		{
			if (!state.FileHandle.IsClosed)
			{
				if (state.STR.CanWrite)
				{
					if (state.STR.CanRead)
					{
						// see if the writes need to be aligned
						long sectorpos = this.Position;
						int oldaligner = (int)(sectorpos % hddGeometry.BytesPerSector);
						if (oldaligner != 0)
							this.Position = sectorpos - oldaligner;
						
						// create a new length in multiples of sectors
						int count = length + oldaligner;
						
						// With 512-byte sectors, position 700 and length 10: count = 198, and (197
						// / 512 + 1) = 1 sector of 512 bytes.
						int newsectors = (int)((count - 1) / hddGeometry.BytesPerSector + 1);
						
						if (newsectors == 0)
							newsectors += 1;
						
						count = (int)(newsectors * hddGeometry.BytesPerSector);
						
						byte[] tmpbuffer = new byte[count];
						int readlength = state.STR.Read(tmpbuffer, 0, count);
						
						// Modify copy buffer
						Buffer.BlockCopy(buffer, offset, tmpbuffer, oldaligner, length);
						
						// Restore position for write
						this.Position = sectorpos - oldaligner;
						// The earlier read moved the position, so it is moved back to the aligned
						// start before writing.
						state.STR.Write(tmpbuffer, 0, count);
						
						// Cleanup
						tmpbuffer = null;
						
						// instant flush
						this.Position = sectorpos + length;
						state.STR.Flush();
						
						return;
					}
				}
				
				// Writing needs read access too, because partial sectors must be read before being
				// rewritten.
				throw new ArgumentOutOfRangeException("stream");
			}
		}
		public override int ReadByte()
		{
            return this.ReadBytes(1)[0];
		}
		public override void WriteByte(byte value)
		{
            this.WriteBytes(new byte[]{value});
		}
		public byte[] ReadBytes(int length, bool isbigendian)
		{
            byte[] tmp = new byte[length];
            int readlength = this.Read(tmp, 0, length);
            if (isbigendian)
            {
                Array.Reverse(tmp);
            }
            return tmp;
		}
		public byte[] ReadBytes(int length)
		{
            return this.ReadBytes(length, false);
		}
		public void WriteBytes(byte[] data, bool isbigendian)
		{
            if (isbigendian)
            {
                Array.Reverse(data);
            }
            this.Write(data, 0, data.Length);
            // Reverse again so the caller's array is left in its original order.
            if (isbigendian)
            {
                Array.Reverse(data);
            }
		}
		public void WriteBytes(byte[] data)
		{
            this.Write(data, 0, data.Length);
		}
	}
}
