/*
 * Seven sealed classes each expose one static field, giving process-wide shared slots for library
 * objects; no field is initialized here, so each reads null until assigned, and no access is
 * synchronized.
 */
using System.Collections.Generic;

namespace App.Holders
{
    internal sealed class FolderEntryHolder
    {
        internal static NorveTor.Fatx.FolderEntry CurrentEntry;
    }

    internal sealed class FileEntryListHolder
    {
        internal static List<NorveTor.STFSPackage.FileEntry> FileEntries;
    }

    internal sealed class FtpDirectoryHolder
    {
        internal static NorveTor.FTP.FtpDirectory CurrentDirectory;
    }

    internal sealed class Crc32Holder
    {
        internal static NorveTor.Compressions.Crc.CRC32 Checksum;
    }

    internal sealed class DeviceHolder
    {
        internal static NorveTor.Fatx.Device CurrentDevice;
    }

    internal sealed class ThreadHolder
    {
        /// <summary>
        /// Stores a thread reference only; nothing here starts or joins it.
        /// </summary>
        internal static System.Threading.Thread WorkerThread;
    }

    internal sealed class ArrayListHolder
    {
        /// <summary>
        /// Untyped collection, so readers must cast elements.
        /// </summary>
        internal static System.Collections.ArrayList Items;
    }
}
