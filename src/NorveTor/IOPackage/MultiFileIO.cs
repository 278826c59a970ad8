/*
 * Presents an ordered array of streams, opened from paths or passed in, as one forward-only
 * stream. Read and Write serve the request from the current part when it has room; otherwise they
 * count how many following parts it reaches and walk through them, whole parts first and the
 * remainder last. Both end by assigning Position, whose setter rewinds every part and picks the
 * part holding the new offset. Seek and SetLength throw, and Close closes every part.
 */
using System;
using System.IO;

namespace NorveTor.IOPackage
{
    /// <summary>
    /// Joins the parts end to end in array order. current is the index of the current part, and Length is
    /// the sum of the part lengths.
    /// </summary>
    public class MultiFileIO : Stream
    {
        /// <summary>
        /// Position and Read/Write keep current and the current part's Position together, so their order
        /// must stay in step.
        /// </summary>
        int current;
        /// <summary>
        /// The array from the second constructor is kept as given, not copied.
        /// </summary>
        Stream[] parts;

        /// <summary>
        /// Opens one FileStream per path, in order, all with the same mode. With no paths, members
        /// that index parts[current] throw IndexOutOfRangeException.
        /// </summary>
        public MultiFileIO(string[] filePaths, FileMode mode)
        {
            parts = new Stream[filePaths.Length];
            for (int index = 0; index < filePaths.Length; index++)
            {
                parts[index] = new FileStream(filePaths[index], mode);
            }
        }

        public MultiFileIO(Stream[] Streams)
        {
            parts = Streams;
        }

        public override bool CanRead
        {
            // CanRead and CanWrite report only the current part, which changes as the offset
            // crosses parts.
            get { return parts[current].CanRead; }
        }

        public override bool CanSeek
        {
            // False even though the Position setter moves the offset.
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return parts[current].CanWrite; }
        }

        public override void Flush()
        {
            // Parts written earlier in a spanning Write are not flushed here.
            parts[current].Flush();
        }

        public override long Length
        {
            get
            {
                long len = 0;
                for (int part = 0; part < parts.Length; part++)
                {
                    len += parts[part].Length;
                }
                return len;
            }
        }

        public override long Position
        {
            // Example: with parts of 100 and 50 bytes, current = 1 and an inner position of 20 give 120.
            get
            {
                long len = 0;
                for (int part = 0; part < current; part++)
                {
                    len += parts[part].Length;
                }
                return len + parts[current].Position;
            }
            set
            {
                // Rewinding all parts first leaves the parts after the chosen one at 0 for later
                // spanning reads and writes.
                for (int part = 0; part < parts.Length; part++)
                {
                    parts[part].Position = 0;
                }
                long tempValue = value;
                // A part strictly shorter than the remaining offset is skipped and its length
                // subtracted; the first part that holds the remainder becomes current. If value
                // passes Length, no part breaks the loop and the previous current receives the
                // leftover.
                for (int part = 0; part < parts.Length; part++)
                {
                    if (parts[part].Length < tempValue)
                    {
                        tempValue -= parts[part].Length;
                    }
                    else
                    {
                        current = part;
                        break;
                    }
                }

                // A value that lands exactly on a part's end moves to the start of the next part,
                // which is already at 0. For example, 100 selects part 1. The last part keeps
                // the end.
                if (tempValue == parts[current].Length && current < parts.Length - 1)
                {
                    current += 1;
                    return;
                }
                parts[current].Position = tempValue;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesRead = 0;
            // Saved first because the closing Position assignment rebuilds all part positions from
            // it.
            long originalPosition = this.Position;

            if (parts[current].Length - parts[current].Position >= count)
            {
                bytesRead += parts[current].Read(buffer, offset, count);
            }
            else
            {
                // toFile is the portion of the request past the current part. The loop counts
                // following parts up to the first whose length covers toFile, or to the last part.
                // Parts of 100, 50 and 80 at offset 90 with count 30 give thisFileBytes 10, toFile
                // 20 and fileCount 1.
                long totalCount = count;
                long fileCount = 0;
                long thisFileBytes = parts[current].Length - parts[current].Position;
                long lastPart = current + 1;
                long toFile = totalCount - thisFileBytes;
                while (lastPart < parts.Length)
                {
                    fileCount++;
                    if (parts[lastPart].Length >= toFile)
                    {
                        break;
                    }
                    lastPart++;
                }

                // Though asked for count, the current part can supply only its remaining bytes.
                bytesRead = parts[current].Read(buffer, offset, count);
                totalCount -= bytesRead;

                long next = current + 1;
                byte[] tempBuffer;
                for (int step = 0; step < fileCount; step++)
                {
                    // The last counted part supplies the remainder; earlier ones supply their
                    // whole length, read from their own position, which a Position set leaves at
                    // 0.
                    if (step == fileCount - 1)
                    {
                        tempBuffer = new byte[(int)totalCount];
                    }
                    else
                    {
                        tempBuffer = new byte[(int)parts[next].Length];
                    }
                    bytesRead += parts[next].Read(tempBuffer, 0, tempBuffer.Length);
                    // offset + count - totalCount lies just past the bytes placed so far, offset +
                    // 10 in the example.
                    Buffer.BlockCopy(tempBuffer, 0, buffer, offset + count - (int)totalCount, tempBuffer.Length);

                    totalCount -= parts[next].Length;
                    next += 1;
                }
            }
            // Re-running the setter moves current and every part's position to the new combined offset.
            this.Position = originalPosition + bytesRead;
            return bytesRead;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            long originalPosition = this.Position;
            if (parts[current].Length - parts[current].Position >= count)
            {
                parts[current].Write(buffer, offset, count);
            }
            else
            {
                long totalCount = count;
                long fileCount = 0;
                long thisFileBytes = parts[current].Length - parts[current].Position;
                long lastPart = current + 1;
                long toFile = totalCount - thisFileBytes;
                while (lastPart < parts.Length)
                {
                    fileCount++;
                    if (parts[lastPart].Length >= toFile)
                    {
                        break;
                    }
                    lastPart++;
                }

                byte[] tempBuffer = new byte[(int)thisFileBytes];
                Buffer.BlockCopy(buffer, offset, tempBuffer, 0, tempBuffer.Length);
                // Fills the current part to its end with the first thisFileBytes bytes of buffer.
                parts[current].Write(buffer, offset, tempBuffer.Length);
                totalCount -= tempBuffer.Length;
                int step = 0;
                long next = current + 1;
                // The last step writes all that remains, which can lengthen the array's final part
                // when the write runs past Length.
                while (step < fileCount)
                {
                    tempBuffer = new byte[(int)parts[next].Length];
                    if (step == fileCount - 1)
                    {
                        tempBuffer = new byte[(int)totalCount];
                    }
                    else
                    {
                        tempBuffer = new byte[(int)parts[next].Length];
                    }
                    Buffer.BlockCopy(buffer, offset + count - (int)totalCount, tempBuffer, 0, tempBuffer.Length);
                    parts[next].Write(tempBuffer, 0, tempBuffer.Length);
                    totalCount -= parts[next].Length;
                    step++;
                    next++;
                }
            }
            // Moves the combined offset past all count bytes and reselects the part holding it.
            this.Position = originalPosition + count;
        }

        public override void Close()
        {
            // Caller-supplied streams are closed as well.
            foreach (Stream part in parts)
            {
                part.Close();
            }
        }
    }
}
