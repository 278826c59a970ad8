using System;
using System.IO;
using System.Text;
using NorveTor.Fatx;
using NorveTor.IOPackage;

namespace NorveTor.STFSPackage
{
    /// <summary>
    /// An STFS package (CON, LIVE or PIRS) opened on a stream. Its header fields are read and
    /// written in place through Header.
    /// </summary>
    public class Stfs
    {
        internal StreamIO IO;
        internal HeaderData Header;

        /// <summary>Throws when the stream does not start with an STFS magic.</summary>
        public Stfs(Stream stream)
        {
            IO = new StreamIO(stream, true);
            IO.Position = 0;
            PackageMagic magic = (PackageMagic)IO.ReadUInt32();
            if (magic != PackageMagic.CON && magic != PackageMagic.LIVE && magic != PackageMagic.PIRS)
            {
                throw new InvalidDataException("The data is not an STFS package.");
            }
            Header = new HeaderData(IO);
        }

        public Stfs(string path)
            : this(new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
        {
        }

        public void Close()
        {
            IO.Flush();
            IO.Close();
        }
    }

    /// <summary>
    /// The fields of an STFS header, at their offsets in the public layout. Each getter reads the
    /// package and each setter writes it at once; numbers are big-endian and text UTF-16BE.
    /// </summary>
    public class HeaderData
    {
        internal const int ContentTypeOffset = 0x344;
        internal const int MetadataVersionOffset = 0x348;
        internal const int ConsoleIDOffset = 0x36C;
        internal const int ProfileIDOffset = 0x371;
        internal const int DeviceIDOffset = 0x3FD;
        internal const int TitleNameOffset = 0x1691;
        internal const int ThumbnailSizeOffset = 0x1712;
        internal const int ThumbnailOffset = 0x171A;

        private StreamIO IO;

        internal HeaderData(StreamIO io)
        {
            IO = io;
        }

        public ContentType ContentType
        {
            get { IO.Position = ContentTypeOffset; return (ContentType)IO.ReadUInt32(); }
            set { IO.Position = ContentTypeOffset; IO.WriteUInt32((uint)value); }
        }

        /// <summary>The 5-byte ID of the console that made the package.</summary>
        public byte[] ConsoleID
        {
            get { IO.Position = ConsoleIDOffset; return IO.ReadBytes(5); }
            set { IO.Position = ConsoleIDOffset; IO.ByteArray(5, value); }
        }

        /// <summary>The ID of the profile that owns the package.</summary>
        public ulong ProfileID
        {
            get { IO.Position = ProfileIDOffset; return IO.ReadUInt64(); }
            set { IO.Position = ProfileIDOffset; IO.WriteUInt64(value); }
        }

        /// <summary>The 20-byte ID of the storage device the package belongs to.</summary>
        public byte[] DeviceID
        {
            get { IO.Position = DeviceIDOffset; return IO.ReadBytes(0x14); }
            set { IO.Position = DeviceIDOffset; IO.ByteArray(0x14, value); }
        }

        /// <summary>The title's name, up to 0x40 characters.</summary>
        public string TitleName
        {
            get { IO.Position = TitleNameOffset; return Encoding.BigEndianUnicode.GetString(IO.ReadBytes(0x80)).TrimEnd('\0'); }
            set { IO.Position = TitleNameOffset; IO.ByteArray(0x80, Encoding.BigEndianUnicode.GetBytes(value)); }
        }

        /// <summary>
        /// Empties the thumbnail and title thumbnail: both sizes become 0 and their images zeros.
        /// Metadata version 2 keeps the title thumbnail at 0x541A, version 1 at 0x571A.
        /// </summary>
        internal void RemoveThumbnails()
        {
            IO.Position = MetadataVersionOffset;
            int titleThumbnailOffset = IO.ReadUInt32() == 2 ? 0x541A : 0x571A;
            IO.Position = ThumbnailSizeOffset;
            uint thumbnailSize = IO.ReadUInt32();
            uint titleThumbnailSize = IO.ReadUInt32();
            IO.Position = ThumbnailSizeOffset;
            IO.WriteUInt32(0);
            IO.WriteUInt32(0);
            IO.Position = ThumbnailOffset;
            IO.WriteBytes(new byte[Math.Min(thumbnailSize, (uint)(titleThumbnailOffset - ThumbnailOffset))]);
            IO.Position = titleThumbnailOffset;
            IO.WriteBytes(new byte[Math.Min(titleThumbnailSize, (uint)(titleThumbnailOffset - ThumbnailOffset))]);
        }
    }

    /// <summary>
    /// Opens, reads and closes the STFS packages of saves, on a console drive or a local file.
    /// </summary>
    public static class Utils
    {
        /// <summary>The file's data as a package, or null when it is not one.</summary>
        public static Stfs StfsFatxDecompressed(NorveTor.Fatx.FileEntry file)
        {
            return file.GetSTFSPackage();
        }

        public static Stfs StfsFatxDecompressed(string path)
        {
            return new Stfs(path);
        }

        public static HeaderData GetHeaderData(Stfs package)
        {
            return package.Header;
        }

        public static void CloseStfsPackage(Stfs package)
        {
            package.Close();
        }

        /// <summary>Strips the package's thumbnail images from its metadata.</summary>
        public static void RemoveMetaDataFromPackage(Stfs package)
        {
            package.Header.RemoveThumbnails();
        }

        /// <summary>Clears the entry's flag besides its folder flag, and writes the entry back.</summary>
        public static bool FileUnlockReadOnly(NorveTor.Fatx.FileEntry file)
        {
            file.UnknownFlag = false;
            return file.WriteEntry();
        }
    }

    /// <summary>
    /// Moves a save between a console drive and a local file.
    /// </summary>
    public static class HostLocation
    {
        public static bool ExportFile(NorveTor.Fatx.FileEntry file, string path)
        {
            return file.Extract(path);
        }

        public static bool ReplaceFile(NorveTor.Fatx.FileEntry file, string path)
        {
            return file.Replace(path);
        }
    }
}
