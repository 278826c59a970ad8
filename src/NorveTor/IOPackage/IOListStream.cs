/*
 * Wraps a List<byte> as a seekable Stream that reads, peeks and writes integers, 24-bit values,
 * floats, file times and strings in a chosen byte order, and can search, replace, insert and
 * delete runs of bytes. Xposition is an index into the list, and Position is that index minus
 * xorigin, so most typed readers and writers share one cursor through Position, Read and Write.
 * Readers pull fixed-size arrays through ReadBytes or PeekBytes, reverse them for Big and hand
 * them to BitConverter; writers go the other way through WriteBytes and Write, which overwrite in
 * place and append at the list's end. xlength marks the end that ToArray, WriteTo and Seek from
 * End use, and Write, InsertBytes, DeleteBytes and SetLength keep it in step. Searching runs on a
 * worker thread while the caller pumps Windows Forms messages, and Close drops the list so later
 * calls throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace NorveTor.IOPackage
{
    /// <summary>
    /// Readers built on ReadBytes or PeekBytes do not throw at the end of the data: they read short
    /// and leave the missing bytes as zeros.
    /// </summary>
    [ComVisible(true)]
    [Serializable]
    public class IOListStream : Stream
    {
        /// <summary>
        /// Chooses how StringToBytes and BytesToString map text: ASCII, UTF-16 whose byte order
        /// follows the current endian, or two hex digits per byte.
        /// </summary>
        public enum StringType
        {
            ASCII,
            Unicode,
            HexString,
        }

        /// <summary>
        /// Big makes ReadBytes, PeekBytes and WriteBytes reverse each value's bytes; Little leaves
        /// them in the order BitConverter uses on the machine.
        /// </summary>
        public enum EndianType
        {
            Big,
            Little,
        }

        /// <summary>
        /// Position, relative to xorigin, recorded when ReadBytes or WriteBytes starts;
        /// LastPosition exposes it and Jumpback() returns to it.
        /// </summary>
        long XLast;
        /// <summary>
        /// Absolute index into xData; the Position getter subtracts xorigin and the setter adds it
        /// back.
        /// </summary>
        long Xposition;
        EndianType xCurrenEndian;

        /// <summary>
        /// Backing bytes; the list constructors keep the caller's list rather than a copy, so
        /// changes show on both sides, and Close sets it to null.
        /// </summary>
        List<byte> xData;

        bool xisOpen;
        /// <summary>
        /// Absolute index one past the stream's last byte (index + count for a window); the
        /// parameterless constructor leaves it at 0 until writes, inserts or SetLength raise it.
        /// </summary>
        int xlength;
        /// <summary>
        /// Absolute list index that Position 0 maps to.
        /// </summary>
        int xorigin;
        /// <summary>
        /// Worker that runs SearchBytesAction for SearchBytes and ReplaceBytes; each of those calls
        /// replaces it.
        /// </summary>
        Thread xthread;

        #region Constructors
        /// <summary>
        /// Starts with an empty list, so Length is 0 and the first Write appends.
        /// </summary>
        public IOListStream(EndianType Endian = EndianType.Big)
        {
            xData = new List<byte>();

            this.xCurrenEndian = Endian;

            this.xorigin = 0;

            this.xisOpen = true;
        }

        /// <summary>
        /// Wraps Data as a whole, so xlength equals its count and Position 0 is list index 0.
        /// </summary>
        public IOListStream(List<byte> Data, EndianType Endian = EndianType.Big)
        {
            if (Data == null)
            {
                throw new ArgumentNullException("Data", "Data is Null");
            }
            this.xData = Data;

            this.xCurrenEndian = Endian;

            this.xlength = this.xData.Count;

            this.xorigin = 0;

            this.xisOpen = true;
        }

        /// <summary>
        /// Exposes Data[index .. index + count) as the stream: with a 10-byte list, index 2 and
        /// count 5, xorigin is 2, xlength is 7, Position starts at 0 and ToArray returns list bytes
        /// 2 to 6.
        /// </summary>
        public IOListStream([In, Out] List<byte> Data, int index, int count, EndianType Endian = EndianType.Big)
        {
            if (Data == null) throw new ArgumentNullException("Data", "Data is Null");
            if (index < 0) throw new ArgumentOutOfRangeException("index", "index is less than 0");
            if (count < 0) throw new ArgumentOutOfRangeException("index", "index is less than 0");
            if (Data.Count - index < count) throw new ArgumentException("index and count exceed length of data");

            this.xData = Data;

            this.xCurrenEndian = Endian;

            this.xorigin = index;

            this.Xposition = index;

            this.xlength = index + count;

            this.xisOpen = true;
        }
        #endregion

        #region Peek and Read
        #region Bytes
        /// <summary>
        /// Always returns an array of Length bytes and advances Position by the number actually
        /// read; XLast keeps the start so Jumpback() can undo the read.
        /// </summary>
        public byte[] ReadBytes(int Length, EndianType Endian)
        {
            if (!xisOpen) throw new Exception("io is closed");

            byte[] bytes = new byte[Length];

            this.XLast = this.Position;

            // Read may return fewer than Length bytes near the end. The unread tail of bytes
            // stays zero, and for Big those zeros end up at the front after the reversal.
            int read = this.Read(bytes, 0, Length);

            // On a little-endian machine this reversal turns the stream's big-endian bytes into
            // the order BitConverter decodes.
            if (Endian == EndianType.Big) Array.Reverse(bytes);

            return bytes;
        }
        /// <summary>
        /// Uses Little, not the current endian, so the bytes come back in stream order; the wider
        /// typed readers pass an endian themselves.
        /// </summary>
        public byte[] ReadBytes(int length)
        {
            return ReadBytes(length, EndianType.Little);
        }
        #endregion

        #region Byte
        /// <summary>
        /// At the end of the data Read copies nothing, so this returns 0 instead of throwing.
        /// </summary>
        public byte ReadUInt8()
        {
            if (!xisOpen) throw new Exception("io is closed");
            return ReadBytes(1)[0];
        }
        #endregion

        #region Bools
        /// <summary>
        /// Any nonzero byte reads as true.
        /// </summary>
        public Boolean ReadBoolean()
        {
            if (!xisOpen) throw new Exception("io is closed");
            return Convert.ToBoolean(ReadBytes(1)[0]);
        }
        #endregion

        #region 8 Bit
        /// <summary>
        /// Reinterprets the byte as signed; in the default unchecked context 200 reads as -56.
        /// </summary>
        public SByte ReadInt8()
        {
            if (!xisOpen) throw new Exception("io is closed");
            return (SByte)ReadBytes(1)[0];
        }
        #endregion

        #region 16 Bit
        /// <summary>
        /// reads the next 2 bytes
        /// </summary>
        public UInt16 ReadUint16(EndianType endian)
        {
            // With Big, stream bytes 0x12 0x34 are reversed to {0x34, 0x12} and decode to 0x1234
            // on a little-endian machine.
            return BitConverter.ToUInt16(ReadBytes(2, endian), 0);
        }

        public Int16 ReadInt16(EndianType endian)
        {
            return BitConverter.ToInt16(ReadBytes(2, endian), 0);
        }

        /// <summary>
        /// Uses CurrentEndian, which the constructors set to Big unless told otherwise.
        /// </summary>
        public UInt16 ReadUint16()
        {
            return (ReadUint16(this.xCurrenEndian));
        }

        public Int16 ReadInt16()
        {
            return (ReadInt16(this.xCurrenEndian));
        }


        #endregion

        #region 24 Bit
        public Int32 ReadInt24(EndianType Endian)
        {
            byte[] bytes = ReadBytes(3, Endian);
            // As with BitConverter, the last array byte becomes the high byte. The result is at
            // most 16777215, so ReadInt24 never returns a negative value.
            return (Int32)(((bytes[2] << 16) | (bytes[1] << 8) | bytes[0]));
        }

        /// <summary>
        /// Same three bytes and layout as ReadInt24, returned unsigned; both advance Position by 3.
        /// </summary>
        public UInt32 ReadUInt24(EndianType Endian)
        {
            byte[] bytes = ReadBytes(3, Endian);
            return (UInt32)(((bytes[2] << 16) | (bytes[1] << 8) | bytes[0]));
        }


        public Int32 ReadInt24()
        {
            return ReadInt24(this.xCurrenEndian);
        }

        public UInt32 ReadUInt24()
        {
            return ReadUInt24(this.xCurrenEndian);
        }
        #endregion

        #region 32 Bit
        /// <summary>
        ///  Reads the next 4 bytes
        /// </summary>
        public Int32 ReadInt32(EndianType Endian)
        {
            return BitConverter.ToInt32(ReadBytes(4, Endian), 0);
        }

        public UInt32 ReadUInt32(EndianType Endian)
        {
            return BitConverter.ToUInt32(ReadBytes(4, Endian), 0);
        }

        public Int32 ReadInt32()
        {
            return (ReadInt32(this.xCurrenEndian));
        }
        public UInt32 ReadUInt32()
        {
            return (ReadUInt32(this.xCurrenEndian));
        }
        #endregion

        #region 64 Bit
        /// <summary>
        /// reads the next 8 bytes
        /// </summary>
        public Int64 ReadInt64(EndianType Endian)
        {
            return BitConverter.ToInt64(ReadBytes(8, Endian), 0);
        }

        public UInt64 ReadUInt64(EndianType Endian)
        {
            return BitConverter.ToUInt64(ReadBytes(8, Endian), 0);
        }

        public Int64 ReadInt64()
        {
            return BitConverter.ToInt64(ReadBytes(8, this.xCurrenEndian), 0);
        }
        public UInt64 ReadUInt64()
        {
            return BitConverter.ToUInt64(ReadBytes(8, this.xCurrenEndian), 0);
        }
        #endregion

        #region Time Structures
        /// <summary>
        /// Reads 8 bytes as a Windows file time, 100-nanosecond ticks since 1601 UTC, and converts
        /// it to local time; DateTime.FromFileTime throws for negative values.
        /// </summary>
        public DateTime ReadFileTime(EndianType Endian)
        {
            return DateTime.FromFileTime(ReadInt64(Endian));
        }

        public DateTime ReadFileTime()
        {
            return DateTime.FromFileTime(ReadInt64(this.xCurrenEndian));
        }
        #endregion

        #region Float
        /// <summary>
        /// Reads the next 4 bytes
        /// </summary>
        public Single ReadSingle(EndianType Endian)
        {
            // Decodes 4 bytes as an IEEE 754 single after any Big reversal.
            return BitConverter.ToSingle(ReadBytes(4, Endian), 0);
        }

        public Single ReadSingle()
        {
            return BitConverter.ToSingle(ReadBytes(4, this.xCurrenEndian), 0);
        }
        #endregion

        #region String
        public string ReadString(StringType Stringtype, int Length, EndianType Endian)
        {
            // Text bytes stay in stream order whatever the endian; only Unicode's byte order
            // follows the current endian, in BytesToString.
            return BytesToString(ReadBytes(Length), Stringtype);
        }

        public string ReadString(StringType Stringtype, int Length)
        {
            return ReadString(Stringtype, Length, this.xCurrenEndian);
        }
        #endregion
        #endregion

        #region Localized Methods
        /// <summary>
        /// Un-Safe Thread Method*
        /// </summary>
        private void SearchBytesAction(byte[] criteria, int startPosition, Boolean returnOnFirst, int endPosition, List<long> results)
        {
            // Scans xData for criteria, which must hold at least one byte, from startPosition
            // until a match would pass endPosition, adding each match's list index to results.
            if (!xisOpen) throw new Exception("io is closed");
            // IndexOf finds candidates by their first byte only; the full compare follows.
            int i = xData.IndexOf(criteria[0], startPosition);
            byte[] candidate = new byte[criteria.Length];
            while (i > -1 && i + criteria.Length <= endPosition)
            {
                if (results.Count > 0)
                {
                    if (returnOnFirst == true)
                    {
                        break;
                    }
                }
                // Moves the shared cursor, so after a search Position sits just past the last
                // candidate read.
                Position = i;
                int read = this.Read(candidate, 0, criteria.Length);
                if (CompareBytes(candidate, criteria))
                {
                    results.Add(i);
                    // Resumes after the match, so hits never overlap: searching 1 2 in 1 2 1 2 1
                    // gives 0 and 2, and the candidate at 4 ends the loop because 4 + 2 > 5.
                    i = xData.IndexOf(criteria[0], i + criteria.Length);
                }
                else
                {
                    // No match here: look for the next occurrence of the first byte one past this
                    // one.
                    i = xData.IndexOf(criteria[0], i + 1);
                }
                if (results.Count > 0)
                {
                    if (returnOnFirst == true)
                    {
                        break;
                    }
                }
            }

            if (xthread.ThreadState == ThreadState.Running)
            {
                xthread.Abort();
            }
        }

        /// <summary>
        /// Return Array of Long that is the position of the Value to search
        /// </summary>
        public List<long> SearchBytes(byte[] Criteria, int StartPosition = 0, bool ReturnOnFirst = false, int Endposition = -1)
        {
            // Endposition -1 means the list's end; StartPosition, Endposition and the returned
            // positions are all list indices.
            if (!xisOpen) throw new Exception("io is closed");
            if (Endposition == -1)
            {
                Endposition = xData.Count;
            }
            List<long> returnresult = new List<long>();
            // The search runs on a new thread while this thread loops on Application.DoEvents, so
            // the call blocks until the worker leaves Running but Windows Forms messages are still
            // handled.
            xthread = new Thread(new ThreadStart(() =>
                                {
                                    SearchBytesAction(Criteria, StartPosition, ReturnOnFirst, Endposition, returnresult);
                                }));
            xthread.Start();
            while (xthread.ThreadState == ThreadState.Running)
            {
                Application.DoEvents();
            }
            // The worker fills returnresult; it is returned only after the wait loop ends.
            return returnresult;
        }
        #endregion

        #region Seek and Read Functions
        #region ByteArray
        /// <summary>
        /// Copies up to count bytes from Xposition into buffer[Index..], stopping at the end of
        /// xData rather than at xlength, and returns the number copied: with 10 bytes and Xposition
        /// 8, a request for 4 copies 2.
        /// </summary>
        public override int Read(byte[] buffer, int Index, int count)
        {
            #region Detection checks
            if (buffer == null)
            {
                buffer = new byte[count];
            }
            else if (buffer.Length < Index + count)
            {
                Array.Resize<byte>(ref buffer, count);
            }
            if (Index < 0)
            {
                throw new ArgumentOutOfRangeException("index", "index is less than 0");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count is less than 0");
            }
            if (!xisOpen)
            {
                throw new Exception("io is closed");
            }
            #endregion
            int copied = (int)(xData.Count - Xposition);
            if (copied > count)
            {
                copied = count;
            }
            // At or past the end nothing is copied and 0 is returned, as Stream.Read does at end
            // of stream.
            if (copied <= 0)
            {
                return 0;
            }
            for (int i = 0; i <= copied - 1; i += 1)
            {
                buffer[Index + i] = xData[(int)(Xposition + i)];
            }
            // Advancing through Position keeps Xposition and the relative position in step.
            Position += copied;
            return copied;
        }
        /// <summary>
        /// Sets Position to allow seek
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            #region Detection checks
            if (!xisOpen)
            {
                throw new IOException("io closed");
            }
            if (offset > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("offset", "offset is more than the max integer");
            }
            #endregion
            // Every origin resolves to a position relative to xorigin: for a window at index 2
            // with xlength 10, Seek(-3, End) gives 10 - 2 - 3 = 5 and puts Xposition at 7.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Position counts from the origin and its setter adds the origin itself.
                    int fromBegin = (int)offset;
                    if (offset < 0L || fromBegin < 0)
                    {
                        throw new IOException("invalid offset");
                    }
                    this.Position = fromBegin;
                    break;
                case SeekOrigin.Current:
                    // A negative sum throws IOException here; the Position setter then rejects
                    // anything past the list's end.
                    int fromCurrent = (int)(this.Position + offset);
                    if ((this.Position + offset < 0L) || fromCurrent < 0)
                    {
                        throw new IOException("invalid offset");
                    }
                    this.Position = fromCurrent;
                    break;
                case SeekOrigin.End:
                    int fromEnd = (this.xlength - this.xorigin + (int)offset);
                    if ((this.xlength - this.xorigin + offset < 0L) || fromEnd < 0)
                    {
                        throw new IOException("invalid offset");
                    }
                    this.Position = fromEnd;
                    break;
                default:
                    throw new ArgumentException("invalid SeekOrigin");
            }
            // Returns the new position relative to xorigin.
            return (int)this.Position;
        }

        /// <summary>
        /// Allows you to peek ahead without moving position
        /// </summary>
        public byte[] PeekBytes(int Length, EndianType Endian)
        {
            // Reads through Read and then restores Position, so the cursor is unchanged and XLast
            // is left alone; bytes past the end stay zero.
            if (!xisOpen) throw new Exception("io is closed");

            long start = this.Position;
            byte[] data = new byte[Length];
            int read = this.Read(data, 0, Length);

            Position = start;

            if (Endian == EndianType.Big) Array.Reverse(data);

            return data;
        }

        /// <summary>
        /// Unlike ReadBytes(int), this defaults to the current endian, so PeekBytes(n) and
        /// ReadBytes(n) can return the same bytes in opposite orders.
        /// </summary>
        public byte[] PeekBytes(int length)
        {
            return PeekBytes(length, this.xCurrenEndian);
        }
        #endregion
        #region Byte
        public byte PeekUInt8()
        {
            if (!xisOpen) throw new Exception("io is closed");
            // Indexes the list directly, so at the end of the data this throws
            // ArgumentOutOfRangeException instead of returning 0 as ReadUInt8 does.
            return xData[(int)this.Xposition];
        }
        #endregion
        #region 8 Bit

        public SByte PeekInt8()
        {
            if (!xisOpen) throw new Exception("io is closed");
            // The same byte PeekUInt8 returns, reinterpreted as signed.
            return (SByte)PeekUInt8();
        }

        #endregion
        #region 16 Bit
        /// <summary>
        /// Allows you to peek ahead without moving position
        /// </summary>
        public UInt16 PeekUint16(EndianType endian)
        {
            // Reads 2 bytes through PeekBytes, so Position is the same afterwards.
            return (BitConverter.ToUInt16(PeekBytes(2, endian), 0));
        }

        public Int16 PeekInt16(EndianType endian)
        {
            return (BitConverter.ToInt16(PeekBytes(2, endian), 0));
        }

        public UInt16 PeekUint16()
        {
            return (PeekUint16(this.xCurrenEndian));
        }

        public Int16 PeekInt16()
        {
            return (PeekInt16(this.xCurrenEndian));
        }


        #endregion
        #region 24 Bit

        public Int32 PeekInt24(EndianType Endian)
        {
            byte[] bytes = PeekBytes(3, Endian);
            // Same layout as ReadInt24: bytes[2] is the high byte after any Big reversal.
            return (Int32)(((bytes[2] << 16) | (bytes[1] << 8) | bytes[0]));
        }

        public UInt32 PeekUInt24(EndianType Endian)
        {
            byte[] bytes = PeekBytes(3, Endian);
            return (UInt32)(((bytes[2] << 16) | (bytes[1] << 8) | bytes[0]));
        }


        public Int32 PeekInt24()
        {
            return PeekInt24(this.xCurrenEndian);
        }

        public UInt32 PeekUInt24()
        {
            return PeekUInt24(this.xCurrenEndian);
        }
        #endregion
        #region 32 Bit
        /// <summary>
        /// Allows you to peek without moving position
        /// </summary>
        public Int32 PeekInt32(EndianType Endian)
        {
            return (BitConverter.ToInt32(PeekBytes(4, Endian), 0));
        }
        public UInt32 PeekUInt32(EndianType Endian)
        {
            return (BitConverter.ToUInt32(PeekBytes(4, Endian), 0));
        }

        public Int32 PeekInt32()
        {
            return (PeekInt32(this.xCurrenEndian));
        }

        public UInt32 PeekUInt32()
        {
            return (PeekUInt32(this.xCurrenEndian));
        }
        #endregion
        #region 64 Bit

        /// <summary>
        /// Allows you to peek ahead without moving position
        /// </summary>
        public Int64 PeekInt64(EndianType Endian)
        {
            return (BitConverter.ToInt64(PeekBytes(8, Endian), 0));
        }

        public UInt64 PeekUInt64(EndianType Endian)
        {
            return (BitConverter.ToUInt64(PeekBytes(8, Endian), 0));
        }

        public Int64 PeekInt64()
        {
            return BitConverter.ToInt64(PeekBytes(8, this.xCurrenEndian), 0);
        }

        public UInt64 PeekUInt64()
        {
            return BitConverter.ToUInt64(PeekBytes(8, this.xCurrenEndian), 0);
        }
        #endregion
        #region Time Structures

        public DateTime PeekFileTime(EndianType Endian)
        {
            // Same 8-byte file time as ReadFileTime, without moving Position.
            return DateTime.FromFileTime(PeekInt64(Endian));
        }

        public DateTime PeekFileTime()
        {
            return DateTime.FromFileTime(PeekInt64(xCurrenEndian));
        }
        #endregion
        #region Float

        /// <summary>
        /// Allows you to peek ahead without moving position
        /// </summary>
        public Single PeekSingle(EndianType Endian)
        {
            return (BitConverter.ToSingle(PeekBytes(4, Endian), 0));
        }
        public Single PeekSingle()
        {
            return (BitConverter.ToSingle(PeekBytes(4, this.xCurrenEndian), 0));
        }
        #endregion

        #region String
        public string PeekString(StringType Stringtype, int Length, EndianType Endian)
        {
            // Passes Little so the text bytes are not reversed, matching ReadString; the Endian
            // argument does not change the result.
            return BytesToString(PeekBytes(Length, EndianType.Little), Stringtype);
        }

        public string PeekString(StringType Stringtype, int Length)
        {
            return PeekString(Stringtype, Length, this.xCurrenEndian);
        }
        #endregion
        #endregion

        #region Write Functions 
        #region Bytes
        /// <summary>
        /// Write exactly, byte for byte
        /// </summary>
        public void WriteBytes(byte[] buffer, int SourceIndex, EndianType endian, int Destinationindex, int length)
        {
            #region Quit on conditions that are not allowed ( Exceptions )
            // Writes length bytes from buffer[SourceIndex..] at relative position
            // Destinationindex, reversed for Big, and leaves Position just after them; XLast keeps
            // the position from before the jump.
            if (!xisOpen)
            {
                throw new Exception("io is closed");
            }
            if (xData == null)
            {
                throw new Exception("io have no data");
            }
            #endregion
            XLast = this.Position;
            // The Position setter throws if Destinationindex is negative or lies past the list's
            // end relative to xorigin.
            Position = Destinationindex;
            // Working on a copy means the reversal never changes the caller's array.
            byte[] copy = new byte[length];
            Array.Copy(buffer, SourceIndex, copy, 0, length);
            buffer = null;
            if (endian == EndianType.Big)
            {
                Array.Reverse(copy);
            }
            this.Write(copy, 0, length);
            copy = null;
        }

        /// <summary>
        /// Overwrites bytes from Xposition and appends once it reaches the list's end: with 4 bytes
        /// and Xposition 3, writing 3 bytes replaces index 3, appends indices 4 and 5, and leaves
        /// Xposition at 6.
        /// </summary>
        public override void Write(byte[] buffer, int Index, int count)
        {
            #region Detection checks
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", "buffer is null");
            }
            // Index must lie inside buffer, so an empty buffer is rejected even when count is 0.
            if (Index < 0 || Index > buffer.Length - 1)
            {
                throw new ArgumentOutOfRangeException("index", "index is outside the length of the buffer");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count is less than 0");
            }
            if (!xisOpen)
            {
                throw new Exception("io is closed");
            }
            #endregion
            if (count > buffer.Length)
            {
                Array.Resize<byte>(ref buffer, count);
            }
            // A cursor past the last byte is placed at the list's end so the loop appends.
            if (this.Xposition > this.xData.Count - 1)
            {
                this.Position = this.xData.Count - this.xorigin;
            }
            for (int i = 0; i <= count - 1; i += 1)
            {
                if (this.Xposition == this.xData.Count)
                {
                    this.xData.Add(buffer[Index + i]);
                }
                else
                {
                    this.xData[(int)(this.Xposition)] = (buffer[Index + i]);
                }
                // Position moves one byte at a time; after an append the list has already grown,
                // so the setter's bound check passes.
                this.Position += 1;
            }
            // A write past the end moves the end, so ToArray and WriteTo include it.
            if (this.Xposition > this.xlength)
            {
                this.xlength = (int)this.Xposition;
            }
        }

        public virtual void WriteTo(Stream stream)
        {
            #region Exception Checks
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "Stream is null");
            }
            if (!this.xisOpen)
            {
                throw new Exception("io closed");
            }
            if (!stream.CanWrite)
            {
                throw new Exception("stream cannot write");
            }
            #endregion
            // Writes only the window from xorigin to xlength, using a full copy of the list as the
            // source array.
            stream.Write(this.xData.ToArray(), this.xorigin, this.xlength - this.xorigin);
        }

        public void WriteBytes(byte[] buffer, EndianType endian, int Destinationindex)
        {
            this.WriteBytes(buffer, 0, endian, Destinationindex, buffer.Length);
        }

        public void WriteBytes(byte[] buffer, EndianType endian)
        {
            this.WriteBytes(buffer, 0, endian, (int)this.Position, buffer.Length);
        }

        public void WriteBytes(byte[] buffer)
        {
            // Uses the current endian, so with Big the buffer is written reversed.
            this.WriteBytes(buffer, 0, this.xCurrenEndian, (int)this.Position, buffer.Length);
        }
        #endregion

        #region Byte ( Bool - Int8 - UInt8 ) X8 ( Byte )
        /// <summary>
        /// Writes straight into the list at Xposition: it cannot append, so at the end of the data
        /// the list indexer throws, and it changes neither XLast nor xlength.
        /// </summary>
        public void WriteBoolean(bool Value)
        {
            this.xData[(int)this.Xposition] = (Convert.ToByte(Value));
            this.Position += 1;
        }

        /// <summary>
        /// Same in-place rule as WriteBoolean; the value's bits are stored unchanged, so -1 becomes
        /// 255.
        /// </summary>
        public void WriteInt8(SByte value)
        {
            this.xData[(int)this.Xposition] = ((Byte)value);
            this.Position += 1;
        }

        /// <summary>
        /// Same in-place rule as WriteBoolean.
        /// </summary>
        public void WriteUInt8(Byte value)
        {
            this.xData[(int)this.Xposition] = value;
            this.Position += 1;
        }
        #endregion

        #region 16 Bit
        /// <summary>
        /// BitConverter.GetBytes gives the machine's byte order; WriteBytes reverses it for Big,
        /// mirroring ReadInt16.
        /// </summary>
        public void WriteInt16(Int16 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteUInt16(UInt16 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteInt16(Int16 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }

        public void WriteUInt16(UInt16 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }
        #endregion

        #region 24 Bit
        /// <summary>
        /// Int24ToBytes throws unless Value is between 0 and 16777215, so negative values cannot be
        /// written here.
        /// </summary>
        public void WriteInt24(Int32 Value)
        {
            this.WriteBytes(this.Int24ToBytes(Value), this.xCurrenEndian);
        }

        public void WriteUInt24(UInt32 Value)
        {
            // After the cast, values above 16777215 fail the same range check.
            this.WriteBytes(this.Int24ToBytes((int)Value), this.xCurrenEndian);
        }

        public void WriteInt24(Int32 Value, EndianType Endian)
        {
            this.WriteBytes(this.Int24ToBytes(Value), Endian);
        }

        public void WriteUInt24(UInt32 Value, EndianType Endian)
        {
            this.WriteBytes(this.Int24ToBytes((int)Value), Endian);
        }
        #endregion

        #region 32 Bit
        public void WriteInt32(Int32 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteUInt32(UInt32 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteInt32(Int32 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }

        public void WriteUInt32(UInt32 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }
        #endregion

        #region 64 Bit
        public void WriteInt64(Int64 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteUInt64(UInt64 Value)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), this.xCurrenEndian);
        }

        public void WriteInt64(Int64 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }

        public void WriteUInt64(UInt64 Value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(Value), Endian);
        }
        #endregion

        #region Time
        public void WriteFileTime(DateTime time)
        {
            // The whole 64-bit file time, matching the 8 bytes ReadFileTime consumes.
            this.WriteInt64(time.ToFileTime());
        }

        public void WriteFileTime(DateTime time, EndianType Endian)
        {
            this.WriteInt64(time.ToFileTime(), Endian);
        }
        #endregion

        #region Float
        public void WriteSingle(Single value)
        {
            // Writes 4 IEEE 754 bytes, reversed for Big.
            this.WriteBytes(BitConverter.GetBytes(value), this.xCurrenEndian);
        }

        public void WriteSingle(Single value, EndianType Endian)
        {
            this.WriteBytes(BitConverter.GetBytes(value), Endian);
        }
        #endregion

        #region String 
        public void WriteString(string value, StringType Type)
        {
            // Always passes Little so the bytes are written in the order StringToBytes returns
            // them; for Unicode that order already follows the current endian.
            this.WriteBytes(StringToBytes(value, Type), EndianType.Little);
        }

        public void WriteString(string value, StringType Type, EndianType Endian)
        {
            // Writes the same bytes as the two-argument overload; Endian does not affect them.
            this.WriteBytes(StringToBytes(value, Type), EndianType.Little);
        }
        #endregion

        /// <summary>
        /// Allows to write Null Bytes
        /// </summary>
        public void WriteNull(int count)
        {
            // Writes count zero bytes at Position; a count of 0 gives an empty buffer, which Write
            // rejects.
            byte[] buffer = new byte[count];
            this.WriteBytes(buffer);
        }
        #endregion

        #region Property's
        public override long Position
        {
            get
            {
                // Returns Xposition - xorigin, or the raw Xposition when that difference is
                // negative, which can happen after Origin is raised past the cursor.
                if (!xisOpen)
                {
                    throw new Exception("io closed");
                }
                if ((Xposition - this.xorigin) < 0)
                {
                    return Xposition;
                }
                else
                {
                    return (int)(Xposition - this.xorigin);
                }
            }
            set
            {
                // Accepts 0 up to the list's end relative to Origin, so one past the last byte is
                // allowed, which Write uses for appending.
                if (value < 0L | value + this.Origin > this.xData.Count)
                {
                    throw new ArgumentOutOfRangeException("value", "position is outside the capacity");
                }
                if (!xisOpen)
                {
                    throw new Exception("io closed");
                }
                if (value > int.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("value", "value is more than the max integer");
                }
                // XLast is left alone: ReadBytes and WriteBytes record it, so Jumpback() returns to
                // where they started.
                this.Xposition = (this.xorigin + (int)(value));
            }
        }

        public long LastPosition
        {
            // The position recorded by the last ReadBytes or WriteBytes call.
            get { return XLast; }
        }

        public bool IsOpen
        {
            get { return xisOpen; }
        }

        /// <summary>
        /// Used by the numeric overloads that take no endian, by PeekBytes(int) and
        /// WriteBytes(byte[]), and for Unicode in StringToBytes and BytesToString.
        /// </summary>
        public EndianType CurrentEndian
        {
            get { return xCurrenEndian; }
            set { xCurrenEndian = value; }
        }

        /// <summary>
        /// Gets length ?!
        /// </summary>
        public override long Length
        {
            get
            {
                if (!xisOpen)
                {
                    throw new Exception("io is closed");
                }
                // Counts the whole list and ignores xorigin and xlength, so for a window it
                // differs from the length of ToArray.
                return (this.xData.Count);
            }
        }

        /// <summary>
        /// Values at or above the list's count are ignored without error; a change shifts what
        /// Position reports without moving Xposition.
        /// </summary>
        public int Origin
        {
            get { return xorigin; }
            set { if (value < xData.Count) { xorigin = value; } }
        }

        public override bool CanRead
        {
            // All three capabilities follow whether the stream is open.
            get { return xisOpen; }
        }

        public override bool CanSeek
        {
            get { return xisOpen; }
        }

        public override bool CanWrite
        {
            get { return xisOpen; }
        }

        /// <summary>
        /// Reports the list's allocated capacity; the setter refuses values below the current
        /// count.
        /// </summary>
        public int Capacity
        {
            get
            {
                return xData.Capacity;
            }
            set
            {
                if (value < this.xData.Count)
                {
                    throw new Exception("can not lower capacity below length");
                }

                if (value > int.MaxValue)
                {
                    xData.Resize(value);
                }
            }
        }

        /// <summary>
        /// The live backing list, not a copy; edits made through it bypass xlength and the cursor.
        /// </summary>
        public List<Byte> Data { get { return xData; } }
        #endregion

        #region Methods
        /// <summary>
        /// Compares the two lists to see if they are identical
        /// </summary>
        public static Boolean CompareBytes(byte[] First, byte[] Second)
        {
            // A null on either side counts as different, even when both are null.
            if (First == null || Second == null) return false;
            if (First.Length != Second.Length) return false;
            for (int i = 0; i <= First.Length - 1; i += 1)
            {
                if (First[i] != Second[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Since there is no Int24 we made this method manager only
        /// </summary>
        public byte[] Int24ToBytes(int value)
        {
            // Returns the low three bytes lowest first, the layout ReadInt24 decodes: 0x123456
            // gives {0x56, 0x34, 0x12}.
            if (value < 0 || value > 16777215)
            {
                throw new Exception("Input can't be Valid.");
            }
            byte[] bytes = new byte[3];
            bytes[0] = (byte)(value & 255);
            bytes[1] = (byte)((value >> 8) & 255);
            bytes[2] = (byte)((value >> 16) & 255);
            return bytes;
        }

        /// <summary>
        /// Sets the position back to last position sought
        /// </summary>
        public void Jumpback()
        {
            // XLast is relative like Position, so this lands where the last ReadBytes or
            // WriteBytes began.
            this.Position = this.XLast;
        }

        /// <summary>
        /// Sets the position back by count
        /// </summary>
        public void Jumpback(int count)
        {
            // Throws through the Position setter if count would take the position below 0.
            this.Position -= count;
        }

        public void InsertBytes(byte[] Source, uint SourceIndex, uint DestinationIndex, uint Length)
        {
            // Inserts Length bytes at list index DestinationIndex, shifting later bytes up, and
            // pads with zeros once the source runs out: Source {7, 9}, SourceIndex 1 and Length 3
            // insert 9, 0, 0; Position is not adjusted.
            if (!xisOpen) throw new Exception("io is closed");
            for (int i = 0; i <= (int)Length - 1; i += 1)
            {
                xData.Insert((int)DestinationIndex + i, SourceIndex + i > Source.Length - 1 ? (byte)0 : Source[(int)SourceIndex + i]);
            }
            // Bytes inserted up to the stream's end move that end with them.
            if (DestinationIndex <= this.xlength)
                this.xlength += (int)Length;
        }

        public void InsertBytes(byte[] Source, uint DestinationIndex)
        {
            // Inserts all of Source, so no padding occurs.
            InsertBytes(Source, 0, DestinationIndex, (uint)Source.Length);
        }

        /// <summary>
        /// Removes Bytes From Array
        /// </summary>
        public void DeleteBytes(uint Index, uint Length)
        {
            // Removes up to Length bytes at list index Index, clamped to the list's end; with
            // xlength 10, Index 8 and 5 bytes removed, xlength drops by min(5, 2) to 8.
            if (!xisOpen)
            {
                throw new Exception("io is closed");
            }
            int removeCount;
            if (Index + Length <= this.xData.Count) //Get the finish of the delete index
            {
                removeCount = (int)(Length);
            }
            else
            {
                // An Index past the list's end makes this negative, so the loop removes nothing.
                removeCount = (this.xData.Count - (int)Index);
            }


            for (int i = 0; i <= removeCount - 1; i += 1)
            {
                // Removing at the same index repeatedly deletes consecutive bytes as later ones
                // shift down.
                this.xData.RemoveAt((int)(Index));
            }
            // Bytes removed before the stream's end move that end back with them.
            if (Index < this.xlength)
                this.xlength -= Math.Min(removeCount, this.xlength - (int)Index);
        }

        public byte[] StringToBytes(string Value, StringType stringtype)
        {
            switch (stringtype)
            {
                case StringType.ASCII:
                    return Encoding.ASCII.GetBytes(Value);

                case StringType.HexString:
                    // Each pair of hex digits becomes one byte: "0AFF" gives {0x0A, 0xFF}; the "0"
                    // prefixed before parsing does not change the value.
                    if (IsValidHex(Value) == false) throw new Exception("value isn't a valid hexstring");
                    byte[] bytes = new byte[Value.Length / 2];
                    for (int i = 0; i <= (Value.Length / 2 - 1); i += 1)
                    {
                        bytes[i] = byte.Parse("0" + Value.Substring(i * 2, 2), NumberStyles.HexNumber);
                    }

                    return bytes;

                case StringType.Unicode:
                    // UTF-16 byte order comes from the current endian, not a parameter, so text
                    // must be read under the same CurrentEndian it was written with.
                    if (xCurrenEndian != EndianType.Big)
                    {
                        return Encoding.Unicode.GetBytes(Value);
                    }
                    else
                    {
                        return Encoding.BigEndianUnicode.GetBytes(Value);
                    }
            }
            // Reached only for a StringType value outside the enum's three members.
            return null;
        }

        public Boolean IsValidHex(string value)
        {
            // Requires an even length and only hex digits; an empty string passes and converts to
            // an empty array.
            if (value.Length % 2 != 0) return false;
            else return !new Regex("[^0-9A-Fa-f]", RegexOptions.IgnoreCase).IsMatch(value);
        }

        public string BytesToString(Byte[] buffer, StringType stringtype)
        {
            switch (stringtype)
            {
                case StringType.ASCII:
                    return Encoding.ASCII.GetString(buffer);

                case StringType.Unicode:
                    if (xCurrenEndian != EndianType.Big)
                    {
                        return Encoding.Unicode.GetString(buffer);
                    }
                    else
                    {
                        return Encoding.BigEndianUnicode.GetString(buffer);
                    }

                case StringType.HexString:
                    // BitConverter.ToString gives "0A-FF"; removing the dashes yields uppercase
                    // "0AFF", which StringToBytes accepts back.
                    return BitConverter.ToString(buffer).Replace("-", "");
            }
            return null;
        }

        /// <summary>
        /// Returns how many were replaced
        /// </summary>
        public int ReplaceBytes(byte[] Source, byte[] ArrayToReplace, EndianType Endian, Boolean ReplaceFirstOnly = false)
        {
            // Searches the whole list for ArrayToReplace and overwrites each hit with Source
            // without changing the list's size, so a longer Source also overwrites the bytes after
            // a match and a shorter one leaves the match's tail.
            if (!xisOpen) throw new Exception("io is closed");

            List<long> result = new List<long>();
            // Same worker-thread search as SearchBytes; ReplaceFirstOnly stops it after one hit.
            xthread = new Thread(new ThreadStart(() =>
            {
                this.SearchBytesAction(ArrayToReplace, 0, ReplaceFirstOnly, xData.Count, result);
            }));
            xthread.Start();
            while (xthread.ThreadState == ThreadState.Running)
            {
                Application.DoEvents();
            }

            if (result.Count > 0)
            {
                if (ReplaceFirstOnly)
                {
                    this.WriteBytes(Source, 0, Endian, (int)result[0], Source.Length);
                    return 1;
                }
                else
                {
                    foreach (var hit in result)
                    {
                        this.WriteBytes(Source, 0, Endian, (int)hit, Source.Length);
                    }
                    // Position ends just after the last write, and XLast holds the position from
                    // before that write's jump.
                    return result.Count;
                }
            }
            else
            {
                return 0;
            }
        }

        public int ReplaceBytes(byte[] Source, byte[] ArrayToReplace, Boolean ReplaceFirstOnly = false)
        {
            return ReplaceBytes(Source, ArrayToReplace, xCurrenEndian, ReplaceFirstOnly);
        }
        /// <summary>
        /// Converts the stream to an array
        /// </summary>
        public virtual Byte[] ToArray()
        {
            if (!xisOpen) throw new Exception("io is closed");
            // Copies the window xorigin to xlength; with the parameterless constructor and no
            // writes xlength is 0, giving an empty array.
            byte[] bytes = new byte[this.xlength - this.xorigin];
            Array.Copy(this.xData.ToArray(), this.xorigin, bytes, 0, bytes.Length);
            return bytes;
        }

        public override void SetLength(long value)
        {
            if (value > int.MaxValue | value < 0L)
            {
                throw new Exception("value exceeds the max integer or value is less than the min integer");
            }
            // Trims bytes from the end, or otherwise calls Resize with the new length, before
            // xlength and Position are brought in line.
            if (value < this.xData.Count)
            {
                for (int i = this.xData.Count - 1; i >= (int)(value); i -= 1)
                {
                    this.xData.RemoveAt(i);
                }
            }
            else
            {
                this.xData.Resize((int)(value));
            }
            // The stream's end follows the new length, as Length does.
            this.xlength = (int)value;
            // Pulls the cursor back when it lay past the new length.
            if (this.Position > this.Length)
            {
                this.Position = this.Length;
            }
        }

        /// <summary>
        /// Nothing to flush: every write already lands in xData.
        /// </summary>
        public override void Flush() { }
        #endregion

        #region Deconstructor
        public void Close(Boolean dispose)
        {
            // Only the first call acts: it drops xData and marks the stream closed, after which
            // members that check xisOpen throw and Data returns null.
            if (this.xisOpen == true)
            {
                this.xData = null;
                this.xisOpen = false;
                base.Close();
                if (dispose)
                {
                    base.Dispose(false);
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            try
            {
                // Neither branch clears xisOpen or xData; only Close(bool) closes the stream.
                if (disposing)
                {
                    // With false this call skips the branch and goes straight to
                    // base.Dispose(false); base.Dispose(true) then runs in finally.
                    this.Dispose(false);
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
