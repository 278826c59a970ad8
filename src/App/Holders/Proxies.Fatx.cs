namespace App.Holders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    using NorveTor.Fatx;
    using NorveTor.iExtensions;
    using NorveTor.IOPackage;

    // Proxy helpers for NorveTor.Fatx and its drive: each does the one call its call sites show.

    internal static class FileEntryArrays { internal static FileEntry[] Convert(List<FileEntry> list) { return list.ToArray(); } }

    internal static class SingletonHolder63 { internal static FolderEntry[] Convert(List<FolderEntry> list) { return list.ToArray(); } }

    internal static class KestrelWillowStore { internal static Partition[] Convert(List<Partition> list) { return list.ToArray(); } }

    internal static class InstanceHolder49 { internal static string Invoke(string a, string b) { return string.Concat(a, b); } }

    internal static class StaticHolder0082 { internal static string Invoke(ref byte value) { return value.ToString(); } }

    internal static class InstanceHolder222 { internal static string Invoke(ref char value) { return value.ToString(); } }

    internal static class UIntConverter { internal static int Invoke(Type type) { return Marshal.SizeOf(type); } }

    internal static class InstanceHolder140 { internal static Type Invoke(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); } }

    internal static class DiskGeometryTypeHandle { internal static RuntimeTypeHandle GetTypeHandle() { return typeof(DiskGeometry).TypeHandle; } }

    // FatxEntry's reads and writes of its 0x40-byte record.

    internal static class ProxyHolder1FD { internal static byte[] InvokeVirtual(StreamIO io, int count, bool advance) { return io.ReadBytes(count, advance); } }

    internal static class SingletonHolder1305 { internal static void InvokeVirtual(StreamIO io, byte[] data, bool advance) { io.WriteBytes(data, advance); } }

    internal static class ObjectHolder60 { internal static byte InvokeVirtual(StreamIO io) { return io.ReadByte(); } }

    internal static class Eclipse { internal static uint InvokeVirtual(StreamIO io) { return io.ReadUInt32(); } }

    internal static class StaticHolder127 { internal static int InvokeVirtual(StreamIO io) { return io.ReadInt32(); } }

    internal static class InstanceSlot020 { internal static void InvokeVirtual(StreamIO io) { io.Close(); } }

    /// <summary>Reads length bytes as text; when advance is false the position is put back.</summary>
    internal static class StaticHolder0553
    {
        internal static string InvokeVirtual(StreamIO io, StringType type, byte length, bool advance)
        {
            long start = io.Position;
            string text = io.ReadString(type, length);
            if (!advance)
                io.Position = start;
            return text;
        }
    }

    internal static class Hawthorn { internal static string InvokeVirtual(FatxEntry entry) { return entry.Path; } }

    internal static class SingletonHolder0352 { internal static void Invoke(FatxEntry entry, FolderEntry parent) { entry.ParentFolder = parent; } }

    internal static class SingletonHolder1202 { internal static FolderEntry InvokeVirtual(FatxEntry entry) { return entry.ParentFolder; } }

    internal static class SingletonHolder0923
    {
        internal static bool Invoke(FatxEntry entry) { return entry.IsFolder; }

        internal static bool InvokeVirtual(FatxEntry entry) { return entry.IsFolder; }
    }

    internal static class StaticHolder086 { internal static bool Invoke(FatxEntry entry) { return entry.UnknownFlag; } }

    internal static class ProxyHolder988 { internal static void Invoke(FatxEntry entry, string name) { entry.Name = name; } }

    internal static class InstanceHolder492 { internal static bool Invoke(FatxEntry entry) { return entry.WriteEntry(); } }

    internal static class StaticHolder0052 { internal static Partition Invoke(FatxEntry entry) { return entry.Partition; } }

    /// <summary>The error an entry that did not load throws when it is read.</summary>
    internal static class InstanceHolder62 { internal static Exception Invoke() { return FatxExceptsions.ValidExcept; } }

    internal static class UIntArrayLength { internal static int GetLength(uint[] array) { return array.Length; } }

    internal static class ProxyHolder028 { internal static DateTime Invoke() { return DateTime.Now; } }

    internal static class StaticHolder0432 { internal static ushort Invoke(DateTime value, bool time) { return value.GetDOSDateTime(time); } }

    internal static class Alder2 { internal static DateTime Invoke(ushort date, ushort time) { return DosDateTime.FromDOSDateTime(date, time); } }

    internal static class SingletonHolder0152 { internal static string Invoke(string a, string b, string c) { return string.Concat(a, b, c); } }

    internal static class InstanceHolder003 { internal static List<byte> Invoke() { return new List<byte>(); } }

    internal static class Mango { internal static void InvokeVirtual(List<byte> list, byte value) { list.Add(value); } }

    internal static class InstanceHolder672 { internal static void InvokeVirtual(List<byte> list, IEnumerable<byte> values) { list.AddRange(values); } }

    internal static class InstanceHolder172 { internal static byte[] InvokeVirtual(List<byte> list) { return list.ToArray(); } }

    internal static class Holder091 { internal static Encoding Invoke() { return Encoding.ASCII; } }

    internal static class StringEncoder { internal static byte[] InvokeVirtual(Encoding encoding, string value) { return encoding.GetBytes(value); } }

    internal static class Holder034 { internal static byte[] Invoke(uint value) { return BitConverter.GetBytes(value); } }

    internal static class InstanceHolder143 { internal static byte[] Invoke(int value) { return BitConverter.GetBytes(value); } }

    internal static class InstanceHolder031 { internal static byte[] Invoke(ushort value) { return BitConverter.GetBytes(value); } }

    /// <summary>Turns the little-endian bytes of a number into the big-endian order of the drive.</summary>
    internal static class InstanceHolder182 { internal static IEnumerable<byte> Invoke(byte[] bytes) { return bytes.Reverse(); } }
}
