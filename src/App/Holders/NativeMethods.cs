/*
 * Declares the Win32 interop for opening a physical disk and reading its geometry. The flag and
 * code enums feed the CreateFile overloads, the resulting handle is passed to GetDiskGeometry
 * (which calls DeviceIoControl and writes into a DiskGeometry supplied by the caller), and
 * CloseHandle releases the handle when done. The class keeps no state, and every declared member
 * is either static or a nested enum.
 */
namespace App.Holders
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;
    using System.IO;

    sealed class NativeMethods
    {
        #region "Hard Disk2"

        /// <summary>
        /// Win32 GENERIC_* access rights, each a single high bit, so they combine with | into the
        /// desiredAccess argument of the uint CreateFile overload; for example GenericRead |
        /// GenericWrite is 0xC0000000.
        /// </summary>
        [FlagsAttribute]
        public enum GenericAccess : uint
        {
            GenericAll = 0x10000000,
            GenericExecute = 0x20000000,
            GenericWrite = 0x40000000,
            GenericRead = 0x80000000
        }


        /// <summary>
        /// Win32 file flags (0x00080000 and above) and file attributes (0x00004000 and below) share
        /// one enum because both go into the single flagsAndAttributes argument; for example
        /// NoBuffering | WriteThrough is 0xA0000000.
        /// </summary>
        [FlagsAttribute]
        public enum FileFlagsAndAttributes : uint
        {
            FirstPipeInstance = 0x00080000,
            OpenNoRecall = 0x00100000,
            OpenReparsePoint = 0x00200000,
            PosixSemantics = 0x01000000,
            BackupSemantics = 0x02000000,
            DeleteOnClose = 0x04000000,
            SequentialScan = 0x08000000,
            RandomAccess = 0x10000000,
            NoBuffering = 0x20000000,
            Overlapped = 0x40000000,
            WriteThrough = 0x80000000,
            ReadOnly = 0x00000001,
            Hidden = 0x00000002,
            System = 0x00000004,
            Directory = 0x00000010,
            Archive = 0x00000020,
            Device = 0x00000040,
            Normal = 0x00000080,
            Temporary = 0x00000100,
            SparseFile = 0x00000200,
            ReparsePoint = 0x00000400,
            Compressed = 0x00000800,
            Offline = 0x00001000,
            NotContentIndexed = 0x00002000,
            Encrypted = 0x00004000
        }

        // Use this to open the physical disk.
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", SetLastError = true)]
        public static extern SafeFileHandle CreateFile(
           string fileName, FileAccess fileAccess, FileShare fileShare, IntPtr securityAttributes, FileMode creationDisposition,
            FileFlagsAndAttributes flagsAndAttributes, IntPtr templateFile);

        /// <summary>
        /// Raw overload that takes access, share, disposition and flags as plain uints built from
        /// the enums below and returns a bare IntPtr. The caller owns that handle and must release
        /// it with CloseHandle(IntPtr). A failed open returns INVALID_HANDLE_VALUE (-1), not zero,
        /// and SetLastError lets Marshal.GetLastWin32Error report the cause. CharSet.Ansi marshals
        /// fileName as an ANSI string.
        /// </summary>
        [DllImport("kernel32",
      EntryPoint = "CreateFile",
      SetLastError = true,
      CharSet = CharSet.Ansi)]
        public static extern IntPtr CreateFile(
          string fileName,
          uint desiredAccess,
          uint shareMode,
          IntPtr securityAttributes,
          uint creationDisposition,
          uint flagsAndAttributes,
          IntPtr templateFile);

        /// <summary>
        /// Within this class only GetDiskGeometry calls this, and it marshals the output buffer by
        /// ref straight into a DiskGeometry struct, so outBufferSize has to equal that struct's
        /// marshalled size.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl")]
        private static extern bool DeviceIoControl(
           SafeHandle device,
           uint ioControlCode,
           IntPtr inBuffer,
           uint inBufferSize,
           ref NorveTor.Fatx.DiskGeometry outBuffer,
           uint outBufferSize,
           out uint bytesReturned,
           IntPtr overlapped);

        /// <summary>
        /// Fills geometry in place and returns the success flag from DeviceIoControl, passing a
        /// null input buffer along with a control code and input size both read from
        /// ResourceReader.
        /// </summary>
        public static bool GetDiskGeometry(
            ref NorveTor.Fatx.DiskGeometry geometry,
            int index,
            SafeFileHandle handle)
        {
            bool result;
            uint bytesReturned;
            // The output size is Marshal.SizeOf(DiskGeometry), which caps what the driver writes
            // at the struct's marshalled layout; bytesReturned gets the byte count actually
            // written but is not passed back to the caller.
            result = DeviceIoControl(
              handle,
              (uint)ResourceReader.ReadInt32(24896),
              IntPtr.Zero,
              (uint)ResourceReader.ReadInt32(24900),
              ref geometry,
              (uint)Marshal.SizeOf(typeof(NorveTor.Fatx.DiskGeometry)),
              out bytesReturned,
              IntPtr.Zero);
             return result;
        }

        /// <summary>
        /// Win32 creation-disposition codes 1 to 5 for the uint CreateFile overload; Open (3) fails
        /// when the target does not already exist instead of creating it.
        /// </summary>
        public enum FileCreationMode : uint
        {
            CreateNew = 0x00000001,
            Create = 0x00000002,
            Open = 0x00000003,
            OpenOrCreate = 0x00000004,
            Truncate = 0x00000005,
        }

        /// <summary>
        /// Win32 FILE_SHARE_* bits: None (0) blocks any other open while the handle is held, and
        /// Read | Write is 0x3.
        /// </summary>
        [Flags]
        public enum ShareMode : uint
        {
            None = 0,
            Write = 0x2,
            Read = 0x00000001,
            Delete = 0x00000004,
        }

        /// <summary>
        /// Zero-based alphabet positions from DriveA = 0 to DriveZ = 25, so a letter's value is its
        /// character minus 'A'; for example DriveC is 2.
        /// </summary>
        [Flags]
        public enum DriveLetter : uint
        {
            DriveZ = 0x00000019,
            DriveW = 0x00000016,
            DriveU = 0x00000014,
            DriveY = 0x00000018,
            DriveI = 0x00000008,
            DriveJ = 0x00000009,
            DriveT = 0x00000013,
            DriveK = 0x0000000a,
            DriveO = 0x0000000e,
            DriveN = 0x0000000d,
            DriveX = 0x00000017,
            DriveS = 0x00000012,
            DriveR = 0x00000011,
            DriveQ = 0x00000010,
            DriveM = 0x0000000c,
            DriveL = 0x0000000b,
            DriveP = 0x0000000f,
            DriveV = 0x00000015,
            DriveH = 0x00000007,
            DriveG = 0x00000006,
            DriveF = 0x00000005,
            DriveE = 0x00000004,
            DriveD = 0x00000003,
            DriveC = 0x00000002,
            DriveB = 0x00000001,
            DriveA = 0x00000000,
        }

        /// <summary>
        /// The DeviceIoControl request code IOCTL_DISK_GET_DRIVE_GEOMETRY, which asks a disk driver
        /// for its geometry.
        /// </summary>
        public enum DiskControlCode : int
        {
            GetDriveGeometry = 0x00070000
        }


        // Use interop to call the CloseHandle function.
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern int CloseHandle(IntPtr handle);

        /// <summary>
        /// SafeFileHandle overload; returns nonzero on success and zero on failure, with the cause
        /// available from Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern int CloseHandle(SafeFileHandle handle);
        #endregion
    }
}
