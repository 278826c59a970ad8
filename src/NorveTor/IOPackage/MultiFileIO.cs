using System;
using System.IO;

namespace NorveTor.IOPackage
{
    /// <summary>
    /// Joins the parts end to end in array order. i is the index of the current part, and Length is
    /// the sum of the part lengths.
    /// </summary>
    public class MultiFileIO : Stream
    {
        /// <summary>
        /// Position and Read/Write keep i and the current part's Position together, so their order
        /// must stay in step.
        /// </summary>
        int i;
        Stream[] str;

        /// <summary>
        /// Opens one FileStream per path in the given order. That order fixes where each file's
        /// bytes fall in the combined stream.
        /// </summary>
        public MultiFileIO(string[] filePaths, FileMode mode)
        {
            str = new Stream[filePaths.Length];
            for (int Num = 0; Num < filePaths.Length; Num++)
            {
                str[Num] = new FileStream(filePaths[Num], mode);
            }
        }

        /// <summary>
        /// The array is used as given, and Close will close every stream in it.
        /// </summary>
        public MultiFileIO(Stream[] Streams)
        {
            str = Streams;
        }

        /// <summary>
        /// Reports only the current part, not every part.
        /// </summary>
        public override bool CanRead
        {
            get { return str[i].CanRead; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return str[i].CanWrite; }
        }

        public override void Flush()
        {
            str[i].Flush();
        }

        public override long Length
        {
            get
            {
                long len = 0;
                for (int stream = 0; stream < str.Length; stream++)
                {
                    len += str[stream].Length;
                }
                return len;
            }
        }

        public override long Position
        {
            // Example: with parts of 100 and 50 bytes, i = 1 and an inner position of 20 give 120.
            get
            {
                long len = 0;
                for (int stream = 0; stream < i; stream++)
                {
                    len += str[stream].Length;
                }
                return len + str[i].Position;
            }
            set
            {
                // Every part is rewound first, so parts after the target are read or written from
                // their start.
                for (int stream = 0; stream < str.Length; stream++)
                {
                    str[stream].Position = 0;
                }
                long tempValue = value;
                for (int stream = 0; stream < str.Length; stream++)
                {
                    if (str[stream].Length < tempValue)
                    {
                        tempValue -= str[stream].Length;
                    }
                    else
                    {
                        // Example: with parts of 100 and 50 bytes, value 130 selects part 1 with
                        // offset 30.
                        i = stream;
                        break;
                    }
                }

                // A value that lands exactly on a part's end moves to the start of the next part,
                // which is already at 0. For example, 100 selects part 1. The last part keeps
                // the end.
                if (tempValue == str[i].Length && i < str.Length - 1)
                {
                    i += 1;
                    return;
                }
                str[i].Position = tempValue;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesRead = 0;
            long originalPosition = this.Position;

            if (str[i].Length - str[i].Position >= count)
            {
                bytesRead += str[i].Read(buffer, offset, count);
            }
            else
            {
                long totalCount = count;
                long fileCount = 0;
                long thisFileBytes = str[i].Length - str[i].Position;
                long file = i + 1;
                long toFile = totalCount - thisFileBytes;
                // Counts how many later parts the request reaches. It stops at the first part long
                // enough to hold the remainder.
                while (file < str.Length)
                {
                    fileCount++;
                    if (str[file].Length >= toFile)
                    {
                        break;
                    }
                    file++;
                }

                bytesRead = str[i].Read(buffer, offset, count);
                totalCount -= bytesRead;

                long File = i + 1;
                byte[] tempBuffer;
                for (int stream = 0; stream < fileCount; stream++)
                {
                    if (stream == fileCount - 1)
                    {
                        tempBuffer = new byte[(int)totalCount];
                    }
                    else
                    {
                        tempBuffer = new byte[(int)str[File].Length];
                    }
                    bytesRead += str[File].Read(tempBuffer, 0, tempBuffer.Length);
                    // offset + count - totalCount is where the bytes already copied end.
                    Buffer.BlockCopy(tempBuffer, 0, buffer, offset + count - (int)totalCount, tempBuffer.Length);

                    totalCount -= str[File].Length;
                    File += 1;
                }
            }
            // Re-running the setter moves i and every part's position to the new combined offset.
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
            if (str[i].Length - str[i].Position >= count)
            {
                str[i].Write(buffer, offset, count);
            }
            else
            {
                long totalCount = count;
                long fileCount = 0;
                long thisFileBytes = str[i].Length - str[i].Position;
                long file = i + 1;
                long toFile = totalCount - thisFileBytes;
                while (file < str.Length)
                {
                    fileCount++;
                    if (str[file].Length >= toFile)
                    {
                        break;
                    }
                    file++;
                }

                byte[] tempBuffer = new byte[(int)thisFileBytes];
                Buffer.BlockCopy(buffer, offset, tempBuffer, 0, tempBuffer.Length);
                str[i].Write(buffer, offset, tempBuffer.Length);
                totalCount -= tempBuffer.Length;
                int stream = 0;
                long File = i + 1;
                while (stream < fileCount)
                {
                    tempBuffer = new byte[(int)str[File].Length];
                    if (stream == fileCount - 1)
                    {
                        tempBuffer = new byte[(int)totalCount];
                    }
                    else
                    {
                        tempBuffer = new byte[(int)str[File].Length];
                    }
                    Buffer.BlockCopy(buffer, offset + count - (int)totalCount, tempBuffer, 0, tempBuffer.Length);
                    str[File].Write(tempBuffer, 0, tempBuffer.Length);
                    totalCount -= str[File].Length;
                    stream++;
                    File++;
                }
            }
            this.Position = originalPosition + count;
        }

        public override void Close()
        {
            foreach (Stream File in str)
            {
                File.Close();
            }
        }
    }
}
