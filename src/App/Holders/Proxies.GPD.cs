namespace App.Holders
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using NorveTor.FTP.Proxy;
    using NorveTor.GPDPackage;
    using NorveTor.IOPackage;

    // Proxy helpers of the GPD package, the SOCKS5 proxy and the file functions. Each does the one
    // call its call sites show.

    internal static class CedarQuillStore
    {
        /// <summary>Starting value for IPAddress.TryParse, which always overwrites it.</summary>
        internal static readonly IPAddress Address;
    }

    internal static class Cobalt
    {
        /// <summary>An empty byte[] slot: it reads as null.</summary>
        internal static readonly byte[] Payload;
    }

    internal static class Cobalt2
    {
        internal static void Call(byte[] source, byte[] destination, int index) { source.CopyTo(destination, index); }
    }

    internal static class EmberTimberStore
    {
        internal static bool Call(ref List<Title>.Enumerator titles) { return titles.MoveNext(); }
    }

    internal static class EntryFactory
    {
        internal static Entry Call(ushort nameSpace, uint id, uint offset, uint length, GPD gpd) { return new Entry(nameSpace, id, offset, length, gpd); }
    }

    internal static class Gatehouse
    {
        internal static string Call(Exception ex) { return ex.Message; }
    }

    internal static class GladeNectarStore
    {
        internal static uint Call(object value) { return Convert.ToUInt32(value); }
    }

    internal static class Holder01de
    {
        internal static byte[] Invoke(Socks5Proxy proxy, int port) { return proxy.GetPortBytes(port); }
    }

    internal static class Holder053
    {
        internal static Title Call(ref List<Title>.Enumerator titles) { return titles.Current; }
    }

    internal static class Holder055
    {
        internal static byte[] Call(IPAddress address) { return address.GetAddressBytes(); }
    }

    internal static class Holder071
    {
        internal static byte[] Invoke(Socks5Proxy proxy, int count) { return proxy.Receive(count); }
    }

    internal static class Holder072
    {
        internal static int Call(GPD gpd) { return gpd.HeaderSize; }
        internal static int Invoke(GPD gpd) { return gpd.HeaderSize; }
    }

    internal static class Holder078
    {
        internal static int Invoke(List<Achievement> list) { return list.Count; }
    }

    internal static class Holder080
    {
        /// <summary>Decimal text, or hex after an "&amp;H" prefix.</summary>
        internal static uint Call(string value) { return Microsoft.VisualBasic.CompilerServices.Conversions.ToUInteger(value); }
    }

    internal static class Holder0988
    {
        internal static void Invoke(string path) { File.Delete(path); }
    }

    internal static class Holder099
    {
        internal static void Call(Socket socket) { socket.Close(); }
    }

    internal static class InstanceHolder0210
    {
        internal static int Invoke(List<Title> list) { return list.Count; }
    }

    internal static class InstanceHolder0523
    {
        internal static int Call(Socket socket, byte[] data) { return socket.Send(data); }
    }

    internal static class InstanceHolder0972
    {
        internal static DirectoryInfo Invoke(string path) { return Directory.CreateDirectory(path); }
    }

    internal static class InstanceHolder1172
    {
        internal static bool Call(GPD gpd) { return gpd.UpdateXDBF(); }
    }

    internal static class InstanceHolder144
    {
        internal static SettingEntry Call(GPD gpd, IDs id, DataTypes type) { return gpd.GetSetting(id, type); }
    }

    internal static class InstanceHolder52
    {
        internal static string Invoke(ref int value) { return value.ToString(); }
    }

    internal static class InstanceHolder74
    {
        internal static string Invoke(Socks5Proxy proxy) { return proxy.UserName; }
    }

    internal static class InstanceHolder903
    {
        internal static uint Invoke(GPD gpd) { return gpd.TotalUnlockedAchievements(); }
    }

    internal static class InstanceSlot017
    {
        internal static Exception Invoke() { return new NotSupportedException(); }
    }

    internal static class InstanceSlot040
    {
        internal static uint Invoke(GPD gpd) { return gpd.TotalUnlockedGS(); }
    }

    internal static class IrisWillowStore
    {
        internal static List<Title>.Enumerator Invoke(List<Title> list) { return list.GetEnumerator(); }
    }

    internal static class Jade
    {
        internal static void Invoke(StreamIO io, long offset) { io.Seek(offset); }
    }

    internal static class Mosaic
    {
        internal static uint Call(int value) { return Convert.ToUInt32(value); }
    }

    internal static class ObjectHolder125
    {
        internal static bool Invoke(GPD gpd) { return gpd.UpdateGS(); }
    }

    internal static class ObjectHolder126
    {
        internal static int Call(GPD gpd, int size) { return gpd.AllocateData(size); }
    }

    internal static class ObjectHolder38
    {
        internal static string Invoke(GPD gpd, IDs id) { return gpd.GetStringByID(id); }
    }

    internal static class Raven
    {
        internal static void Invoke(StreamIO io, string value, StringType type) { io.WriteString(value, type); }
    }

    internal static class Sable
    {
        internal static IPAddress Invoke(string host) { return IPAddress.Parse(host); }
    }

    internal static class SharedHolder107
    {
        internal static void Invoke(StreamIO io, ushort value) { io.WriteUInt16(value); }
    }

    internal static class SharedHolder132
    {
        internal static Title[] Invoke(List<Title> list) { return list.ToArray(); }
    }

    internal static class SharedHolder99
    {
        internal static Title Invoke(List<Title> list, int index) { return list[index]; }
    }

    internal static class SingletonHolder029
    {
        internal static bool Invoke(Title title) { return title.Update(); }
    }

    internal static class SingletonHolder0303
    {
        internal static void Invoke(StreamIO io, byte[] data) { io.Write(data); }
    }

    internal static class SingletonHolder0413
    {
        internal static string Invoke() { return System.Windows.Forms.Application.StartupPath; }
    }

    internal static class SingletonHolder042
    {
        internal static uint Invoke(GPD gpd) { return gpd.TitleID; }
    }

    internal static class SingletonHolder0473
    {
        internal static bool Invoke(string host, ref IPAddress address) { return IPAddress.TryParse(host, out address); }
    }

    internal static class SingletonHolder0612
    {
        internal static bool Call(GPD gpd, ushort nameSpace, uint id, SyncType type) { return gpd.UpdateSync(nameSpace, id, type); }
    }

    internal static class SingletonHolder0752
    {
        internal static bool Invoke(SettingEntry setting, SyncType type) { return setting.ChangeSetting(type); }
    }

    internal static class SingletonHolder0782
    {
        internal static void Invoke(StreamIO io, uint value) { io.WriteUInt32(value); }
    }

    internal static class SingletonHolder0932
    {
        internal static uint Invoke(GPD gpd) { return gpd.TotalGS(); }
    }

    internal static class SingletonHolder1102
    {
        internal static void Invoke(string source, string destination) { File.Copy(source, destination); }
    }

    internal static class SingletonHolder1165
    {
        internal static Title Call(DashGPD gpd, uint titleId) { return gpd.GetGPDTitle(titleId); }
    }

    internal static class SingletonHolder117
    {
        internal static Title Call(Entry entry) { return new Title(entry); }
    }

    internal static class SingletonHolder146
    {
        internal static void Invoke(List<Title> list, Title title) { list.Add(title); }
    }

    internal static class SingletonHolder26
    {
        internal static Socket Invoke(Socks5Proxy proxy) { return proxy.Socket; }
    }

    internal static class StaticHolder0512
    {
        internal static Title.GpdInfo Invoke(Title title) { return title.TitleInfo; }
    }

    internal static class StaticHolder068
    {
        internal static string Invoke(string a, string b, string c, string d) { return string.Concat(a, b, c, d); }
    }

    internal static class StaticHolder080
    {
        internal static uint Call(FreeSpaceEntry entry) { return entry.Length; }
    }

    internal static class StaticHolder0802
    {
        internal static uint Call(long value) { return Convert.ToUInt32(value); }
    }

    internal static class StaticHolder1042
    {
        internal static byte Invoke(int value) { return Convert.ToByte(value); }
    }

    internal static class StaticHolder119
    {
        internal static void Invoke(StreamIO io) { io.Flush(); }
    }

}
