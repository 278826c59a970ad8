namespace App.Holders
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using NorveTor.IOPackage;

    // Proxy helpers for NorveTor.IOPackage: each does the one call its call sites show.

    internal static class BlockInfoArrayFactory { internal static BlockInfo[] Create(int length) { return new BlockInfo[length]; } }

    /// <summary>Stays null; Close assigns it to drop the block table.</summary>
    internal static class BlockInfoArrayHolder { internal static BlockInfo[] Items; }

    internal static class BlockInfoArrayLength { internal static int GetLength(BlockInfo[] array) { return array.Length; } }

    internal static class BlockLength { internal static long Call(BlockInfo block) { return block.Length; } }

    internal static class InstanceHolder058 { internal static long Call(BlockInfo block) { return block.Offset; } }

    internal static class Tabernacle { internal static string Call(BlockInfo block) { return block.Name; } }

    internal static class Holder030 { internal static BlockInfo Apply(string name, long offset, long length, int id) { return new BlockInfo(name, offset, length, id); } }

    internal static class Holder112 { internal static StreamOverStream Apply(StreamOverStream stream, BlockInfo[] blocks) { return new StreamOverStream(stream, blocks); } }

    internal static class ByteArrayHelper { internal static byte[] CreateArray(int length) { return new byte[length]; } }

    internal static class ByteArrayLength { internal static int GetLength(byte[] array) { return array.Length; } }

    internal static class InstanceHolder0852 { internal static void Apply(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, int length) { Array.Copy(source, sourceIndex, destination, destinationIndex, length); } }

    internal static class InstanceHolder16 { internal static void Apply(byte[] array) { Array.Reverse(array); } }

    internal static class DuneNectarStore { internal static Exception Apply(string message) { return new Exception(message); } }

    internal static class GladeOrchardStore { internal static Exception Apply() { return new ArgumentNullException(); } }

    internal static class InstanceHolder109 { internal static Delegate Apply(Delegate a, Delegate b) { return Delegate.Combine(a, b); } }

    internal static class DelegateRemoveHolder { internal static Delegate Apply(Delegate source, Delegate value) { return Delegate.Remove(source, value); } }

    internal static class InstanceHolder018 { internal static BlockInfo[] Call(List<BlockInfo> list) { return list.ToArray(); } }

    internal static class SharedHolder57 { internal static void Call(List<BlockInfo> list, BlockInfo item) { list.Add(item); } }

    internal static class SingletonHolder089 { internal static void Call(List<BlockInfo> list, BlockInfo[] items) { list.AddRange(items); } }

    internal static class ObjectHolder08 { internal static string Call(string value) { return value.ToLower(); } }

    internal static class InstanceSlot091 { internal static bool Apply(string a, string b) { return a == b; } }

    internal static class Holder104 { internal static string Call(object value) { return value.ToString(); } }

    internal static class SharedHolder76 { internal static bool Call(Stream stream) { return stream.CanRead; } }

    internal static class Ginger { internal static bool Call(Stream stream) { return stream.CanWrite; } }

    internal static class StreamSeekability { internal static bool Call(Stream stream) { return stream.CanSeek; } }

    internal static class SingletonHolder092 { internal static long Call(Stream stream) { return stream.Length; } }

    internal static class InstanceHolder382 { internal static long Call(Stream stream) { return stream.Position; } }

    internal static class InstanceHolder070 { internal static void Call(Stream stream, long position) { stream.Position = position; } }

    internal static class Nutmeg { internal static int Call(Stream stream, byte[] buffer, int offset, int count) { return stream.Read(buffer, offset, count); } }

    internal static class StreamWriter2 { internal static void Call(Stream stream, byte[] buffer, int offset, int count) { stream.Write(buffer, offset, count); } }

    internal static class CedarMeadowStore { internal static int Call(Stream stream) { return stream.ReadByte(); } }

    internal static class Holder125 { internal static void Call(Stream stream, byte value) { stream.WriteByte(value); } }

    internal static class SingletonHolder0263 { internal static void Call(Stream stream) { stream.Flush(); } }

    internal static class Inlet { internal static bool Call(StreamIO io) { return io.Valid; } }

    /// <summary>Names the single block of a StreamIO, as the Stream overload names it by ToString.</summary>
    internal static class SharedHolder12 { internal static string Call(StreamIO io) { return io.ToString(); } }

    internal static class StreamIOLength { internal static long Call(StreamIO io) { return io.Length; } }

    internal static class StreamIOBaseStream { internal static Stream Call(StreamIO io) { return io.Stream; } }
}
