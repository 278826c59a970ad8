namespace App.Holders
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Windows.Forms;

    using PS3FileSystem;

    // Proxy helpers for CryptoHelpers (the PS3 side): each does the one call its call sites show.

    internal static class StringArrayFactory { internal static string[] Create(int length) { return new string[length]; } }

    internal static class StringArrayLength { internal static int GetLength(string[] array) { return array.Length; } }

    internal static class CharArrayFactory { internal static char[] Create(int length) { return new char[length]; } }

    internal static class SecureFileInfoArrayHelper { internal static SecureFileInfo[] CreateArray(int length) { return new SecureFileInfo[length]; } }

    internal static class ObjectHolder111 { internal static List<SecureFileInfo> Run() { return new List<SecureFileInfo>(); } }

    internal static class StaticHolder0673 { internal static SecureFileInfo Run(string name, string id, string secureFileId, string discHashKey, bool isProtected) { return new SecureFileInfo(name, id, secureFileId, discHashKey, isProtected); } }

    internal static class SingletonHolder1133 { internal static void Invoke(List<SecureFileInfo> list, SecureFileInfo item) { list.Add(item); } }

    internal static class SharedHolder102 { internal static SecureFileInfo[] Invoke(List<SecureFileInfo> list) { return list.ToArray(); } }

    internal static class SingletonHolder0623 { internal static int Invoke(string value) { return value.Length; } }

    /// <summary>Pads on the left, so an odd hex string reads as the same number.</summary>
    internal static class SingletonHolder019 { internal static string Invoke(string value, int width, char padding) { return value.PadLeft(width, padding); } }

    internal static class SingletonHolder88 { internal static IEnumerable<int> Run(int start, int count) { return System.Linq.Enumerable.Range(start, count); } }

    internal static class InstanceSlot085 { internal static string Invoke(string value, int start, int length) { return value.Substring(start, length); } }

    internal static class SingletonHolder1385 { internal static byte Run(string value, int fromBase) { return Convert.ToByte(value, fromBase); } }

    internal static class InstanceSlot074 { internal static string Invoke(string value, string oldValue, string newValue) { return value.Replace(oldValue, newValue); } }

    internal static class SingletonHolder0673 { internal static bool Invoke(string value, string header) { return value.Contains(header); } }

    internal static class SingletonHolder0953 { internal static bool Invoke(string value, string prefix) { return value.StartsWith(prefix); } }

    internal static class StaticHolder089 { internal static bool Run(string value) { return string.IsNullOrEmpty(value); } }

    internal static class Holder029 { internal static StringReader Run(string text) { return new StringReader(text); } }

    internal static class InstanceHolder67 { internal static int Invoke(StringReader reader) { return reader.Peek(); } }

    internal static class ObjectHolder36 { internal static string Invoke(StringReader reader) { return reader.ReadLine(); } }

    internal static class StaticHolder103 { internal static void Invoke(StringReader reader) { reader.Close(); } }

    internal static class ComponentDisposer { internal static void Invoke(IDisposable value) { value.Dispose(); } }

    internal static class Zephyr2 { internal static WebClient Run() { return new WebClient(); } }

    internal static class InstanceHolder1224 { internal static string Run(WebClient client, string address) { return client.DownloadString(address); } }

    /// <summary>Lets the UI run while the caller polls.</summary>
    internal static class SingletonHolder100 { internal static void Run() { Application.DoEvents(); } }

    internal static class SingletonHolder1002 { internal static Thread Run(ThreadStart start) { return new Thread(start); } }

    internal static class SingletonHolder070 { internal static void Invoke(Thread thread) { thread.Start(); } }

    internal static class StaticHolder102 { internal static ThreadState Invoke(Thread thread) { return thread.ThreadState; } }

    internal static class ObjectHolder34 { internal static AesCryptoServiceProvider Run() { return new AesCryptoServiceProvider(); } }

    internal static class StaticHolder1312 { internal static Aes Run() { return Aes.Create(); } }

    internal static class InstanceHolder192 { internal static void Invoke(SymmetricAlgorithm algorithm, CipherMode mode) { algorithm.Mode = mode; } }

    internal static class SharedHolder103 { internal static void Invoke(SymmetricAlgorithm algorithm, PaddingMode padding) { algorithm.Padding = padding; } }

    internal static class SingletonHolder116 { internal static void Invoke(SymmetricAlgorithm algorithm, byte[] key) { algorithm.Key = key; } }

    internal static class InstanceSlot075 { internal static void Invoke(SymmetricAlgorithm algorithm, int size) { algorithm.BlockSize = size; } }

    internal static class SingletonHolder0662 { internal static ICryptoTransform Invoke(SymmetricAlgorithm algorithm, byte[] key, byte[] iv) { return algorithm.CreateDecryptor(key, iv); } }

    internal static class SingletonHolder0472 { internal static ICryptoTransform Invoke(SymmetricAlgorithm algorithm, byte[] key, byte[] iv) { return algorithm.CreateEncryptor(key, iv); } }

    internal static class EncryptorFactory { internal static ICryptoTransform Invoke(SymmetricAlgorithm algorithm) { return algorithm.CreateEncryptor(); } }

    internal static class SingletonHolder43 { internal static ICryptoTransform Invoke(SymmetricAlgorithm algorithm) { return algorithm.CreateDecryptor(); } }

    internal static class StaticHolder135 { internal static byte[] Invoke(ICryptoTransform transform, byte[] data, int offset, int count) { return transform.TransformFinalBlock(data, offset, count); } }

    internal static class UInt64BytesConverter { internal static byte[] Run(ulong value) { return BitConverter.GetBytes(value); } }

    internal static class KeyedHashFactory { internal static HMAC Run(byte[] key) { return new HMACSHA1(key); } }

    internal static class InstanceHolder502 { internal static byte[] Run(HashAlgorithm hash, byte[] data, int offset, int count) { return hash.ComputeHash(data, offset, count); } }

    internal static class StaticHolder0492 { internal static byte[] Run(HashAlgorithm hash, Stream stream) { return hash.ComputeHash(stream); } }

    internal static class ObjectHolder47 { internal static FileStream Run(string path, FileMode mode) { return new FileStream(path, mode); } }

    internal static class StreamCloser { internal static void Invoke(Stream stream) { stream.Close(); } }
}
