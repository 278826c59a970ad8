/*
 * Six exception objects are built once, with messages read from StringTable by numeric key, and
 * handed out through read-only static properties.
 */
using System;
using App.Holders;

namespace NorveTor.Fatx
{
    public static class FatxExceptsions
    {
        /// <summary>
        /// The messages are read when the type is first initialized, before any property can
        /// return.
        /// </summary>
        private static readonly Exception partitionExcept = new Exception(StringTable.ReadString(18993));
        private static readonly Exception driveExcept = new Exception(StringTable.ReadString(19024));
        private static readonly Exception sizeExcept = new Exception(StringTable.ReadString(19057));
        private static readonly Exception validExcept = new Exception(StringTable.ReadString(19122));
        private static readonly Exception typeConflict = new Exception(StringTable.ReadString(19163));
        private static readonly Exception folderContents = new Exception(StringTable.ReadString(19188));
        /// <summary>
        /// Each getter returns the same stored instance on every access, so all callers share one
        /// object.
        /// </summary>
        public static Exception PartitionExcept { get { return partitionExcept; } }
        public static Exception DriveExcept { get { return driveExcept; } }
        public static Exception SizeExcept { get { return sizeExcept; } }
        public static Exception ValidExcept { get { return validExcept; } }
        public static Exception TypeConflict { get { return typeConflict; } }
        public static Exception FolderContents { get { return folderContents; } }
    }
}
