// What the files under src/Dark_Souls_II_Save_Editor call of types that belong to other issues (the
// save model, the FTP page, the USB drive and STFS package types, the character page helpers), with
// only the members called. Each body throws NotSupportedException until its real type lands; then
// delete that type's group here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

// ---- issue 6: the FTP page ----

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    public class FTPSave
    {
        public delegate void FTPSaveChanged(object sender, bool value);
    }

    public class FTPSaveInfo
    {
        public event NorveTor.FTP.FtpTransferProgress OnDownloadProgress;
        public event NorveTor.FTP.FtpTransferProgress OnUploadProgress;
        public event FTPSave.FTPSaveChanged OnDownloaded;
        public event FTPSave.FTPSaveChanged OnUploaded;
        public event FTPSave.FTPSaveChanged OnStatusChanged;
        public event FTPSave.FTPSaveChanged OnLockChanged;
        public bool IsEo { get { throw new NotSupportedException(); } }
        public string Host { get { throw new NotSupportedException(); } }
        public int Port { get { throw new NotSupportedException(); } }
        public string Path { get { throw new NotSupportedException(); } }
        public long Size { get { throw new NotSupportedException(); } }
        public string Name { get { throw new NotSupportedException(); } }
        public bool IsFolder { get { throw new NotSupportedException(); } }
        public bool IsLocked { get { throw new NotSupportedException(); } }
        public bool CannotDelete { get; set; }
        public string LocalPath { get; set; }
        public NorveTor.FTP.FtpClient Client { get { throw new NotSupportedException(); } }
        public void Download() { throw new NotSupportedException(); }
        public void Upload() { throw new NotSupportedException(); }
    }
}

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class FTPControl : UserControl
    {
        public FTPControl() { throw new NotSupportedException(); }
        public event SaveStuff.FTPSave.FTPSaveChanged OnFinish;
        public void ResetData(bool value) { throw new NotSupportedException(); }
    }
}

namespace NorveTor.FTP
{
    public class FtpTransferInfo
    {
        public double Percent { get { throw new NotSupportedException(); } }
        public FtpTransferType TransferType { get { throw new NotSupportedException(); } }
        public long TransferredBytes { get { throw new NotSupportedException(); } }
        public long TotalBytes { get { throw new NotSupportedException(); } }
        public bool Finished { get { throw new NotSupportedException(); } }
    }

    public class FtpClient
    {
        public void Connect() { throw new NotSupportedException(); }
    }
}

// ---- issue 7: the USB drive (FATX) and STFS package types ----

namespace NorveTor.Fatx
{
    public class FatxDrive : IDisposable
    {
        public static FatxDrive[] GetAllXDrives() { throw new NotSupportedException(); }
        public bool Connected { get { throw new NotSupportedException(); } }
        public FolderEntry RootFolder { get { throw new NotSupportedException(); } }
        public void Dispose() { throw new NotSupportedException(); }
    }

    public class FolderEntry
    {
        public string Name { get { throw new NotSupportedException(); } }
        public bool IsConnected { get { throw new NotSupportedException(); } }
        public FolderEntry GetFolder(string name, ref string error) { throw new NotSupportedException(); }
        public FolderEntry GetFolder(string name, ref string error, bool connected) { throw new NotSupportedException(); }
        public FolderEntry[] GetFolders() { throw new NotSupportedException(); }
        public FileEntry GetFile(string name) { throw new NotSupportedException(); }
    }

    public class FileEntry
    {
        public string Name { get { throw new NotSupportedException(); } }
        public string Path { get { throw new NotSupportedException(); } }
        public long Size { get { throw new NotSupportedException(); } }
        public bool IsLoaded { get { throw new NotSupportedException(); } }
        public byte[] Extract() { throw new NotSupportedException(); }
        public bool Replace(Stream stream) { throw new NotSupportedException(); }
        public delegate void OnTransfer(NorveTor.FTP.FtpTransferInfo e);
        public event OnTransfer _transfered;
    }

    public class FatxException : Exception
    {
        public FatxException(string message) { throw new NotSupportedException(); }
    }
}

namespace NorveTor.STFSPackage
{
    public class Stfs
    {
    }

    public class HeaderData
    {
        public string TitleName { get { throw new NotSupportedException(); } }
        public ContentType ContentType { get { throw new NotSupportedException(); } }
        public long ProfileID { get; set; }
        public long DeviceID { get; set; }
        public long ConsoleID { get; set; }
    }

    public static class Utils
    {
        public static Stfs StfsFatxDecompressed(NorveTor.Fatx.FileEntry file) { throw new NotSupportedException(); }
        public static Stfs StfsFatxDecompressed(string path) { throw new NotSupportedException(); }
        public static HeaderData GetHeaderData(Stfs package) { throw new NotSupportedException(); }
        public static void CloseStfsPackage(Stfs package) { throw new NotSupportedException(); }
        public static void RemoveMetaDataFromPackage(Stfs package) { throw new NotSupportedException(); }
        public static bool FileUnlockReadOnly(NorveTor.Fatx.FileEntry file) { throw new NotSupportedException(); }
    }

    public static class HostLocation
    {
        public static bool ExportFile(NorveTor.Fatx.FileEntry file, string path) { throw new NotSupportedException(); }
        public static bool ReplaceFile(NorveTor.Fatx.FileEntry file, string path) { throw new NotSupportedException(); }
    }
}

// ---- issue 5: the character page helpers ----

namespace Dark_Souls_II_Save_Editor.Forms
{
    public class Set_Quantity : Telerik.WinControls.UI.RadForm
    {
        public Set_Quantity(SaveStuff.ItemEntry entry, SaveStuff.ItemTypeInstance type) { throw new NotSupportedException(); }
    }
}

namespace Dark_Souls_II_Save_Editor.Util
{
}

namespace Dark_Souls_II_Save_Editor.Tools
{
    using Dark_Souls_II_Save_Editor.SaveStuff;

    public static class GameSettings
    {
        public static int TileMenuEntryShowText { get { throw new NotSupportedException(); } }
        public static int TileMenuImageLayout { get { throw new NotSupportedException(); } }
        public static int TileShapeMode { get { throw new NotSupportedException(); } }
    }

    public class RandomShapes
    {
        public Telerik.WinControls.ElementShape Roundrectangle(int width, int height) { throw new NotSupportedException(); }
    }

    public class Reference
    {
        public string Item_Name(ItemEntry entry) { throw new NotSupportedException(); }
        public string Item_Name(ItemEntry entry, string text, string name) { throw new NotSupportedException(); }
    }

    public partial class References
    {
        public class ItemImages
        {
            public Image Lookup(ItemEntry entry, bool value) { throw new NotSupportedException(); }
        }
    }

    public class EquipmentManager
    {
        public EquipmentManager(Controls.EquipmentUI owner) { throw new NotSupportedException(); }
        public Host HostedApplication { get { throw new NotSupportedException(); } }
        public ItemEntry[] GetItemEntries() { throw new NotSupportedException(); }
        public void PresetEquipmentUI(ItemEntry entry, bool value) { throw new NotSupportedException(); }

        public class Host
        {
            public SaveData SaveDataManager { get { throw new NotSupportedException(); } }
        }

        public class SaveData
        {
            public ItemEntry[] CurrentCharacter { get { throw new NotSupportedException(); } }
        }
    }
}

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class InventoryFilterContext
    {
        public SaveStuff.ItemTypeInstance ItemType { get; set; }
        public InventoryViewer Owner { get; set; }
        public bool MatchesPrimaryRange(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
        public bool MatchesSecondaryRange(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
    }

    public partial class EquipmentUI
    {
        private static class RefreshedEquipmentMenu
        {
            public static int RightHand1 { get { throw new NotSupportedException(); } }
        }
    }
}

namespace Dark_Souls_II_Save_Editor
{
    public static class ItemIdentity
    {
        public static long GetId(SaveStuff.ItemEntry entry) { throw new NotSupportedException(); }
    }

    public static class ImageUtilities
    {
        public static Image ImageFromBytes(SaveStuff.ItemEntry entry, bool value) { throw new NotSupportedException(); }
    }

    public static class ObjectExtensions
    {
        public static T AsType<T>(this object value) where T : class { throw new NotSupportedException(); }
    }
}
