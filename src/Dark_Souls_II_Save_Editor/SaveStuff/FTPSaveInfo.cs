using System;
using System.Collections.Generic;
using System.IO;
using NorveTor.FTP;

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// One save in the saves folder of an FTP server: a single file, or a folder (IsFolder) whose
    /// files move together. A file save's LocalPath is the local file; a folder save's LocalPath is
    /// the local folder that holds its copy, LocalPath\Name. The state comes from the owner bits
    /// of the permissions the server lists: without read the save is locked, without write the
    /// server will not let it be replaced or deleted (CannotDelete).
    /// </summary>
    public class FTPSaveInfo
    {
        private int mode;

        public FTPSaveInfo(FtpChannel client, FluentFTP.FtpListItem item)
        {
            Client = client;
            Path = item.FullName;
            Name = item.Name;
            IsFolder = item.Type == FluentFTP.FtpObjectType.Directory;
            mode = item.Chmod;
            Size = IsFolder ? new FtpDirectory(client, Path).GetSize() : item.Size;
        }

        public event FtpTransferProgress OnDownloadProgress;
        public event FtpTransferProgress OnUploadProgress;
        public event FTPSave.FTPSaveChanged OnDownloaded;
        public event FTPSave.FTPSaveChanged OnUploaded;
        public event FTPSave.FTPSaveChanged OnStatusChanged;
        public event FTPSave.FTPSaveChanged OnLockChanged;

        public FtpChannel Client { get; private set; }
        public string Host { get { return Client.Server; } }
        public int Port { get { return Client.Port; } }
        public string Path { get; private set; }
        public string Name { get; private set; }
        public long Size { get; private set; }
        public bool IsFolder { get; private set; }
        public string LocalPath { get; set; }

        /// <summary>
        /// A save with no server is a local one.
        /// </summary>
        public bool IsLocal { get { return String.IsNullOrEmpty(Host); } }

        public bool IsLocked { get { return (Owner(mode) & FtpPermission.Read) == 0; } }

        /// <summary>
        /// Setting it changes the permissions on the server by SITE CHMOD, for a folder save on
        /// everything inside too: false gives the owner read and write (and entry to folders),
        /// true takes the owner's write away.
        /// </summary>
        public bool CannotDelete
        {
            get { return (Owner(mode) & FtpPermission.Write) == 0; }
            set
            {
                bool locked = IsLocked;
                mode = SetStatus(Path, mode, IsFolder, value);
                if (IsFolder)
                    foreach (FluentFTP.FtpListItem item in Walk(Path))
                        SetStatus(item.FullName, item.Chmod, item.Type == FluentFTP.FtpObjectType.Directory, value);
                if (OnStatusChanged != null)
                    OnStatusChanged(this, value);
                if (locked != IsLocked && OnLockChanged != null)
                    OnLockChanged(this, IsLocked);
            }
        }

        /// <summary>
        /// The saves in a remote folder: its files and folders.
        /// </summary>
        public static FTPSaveInfo[] List(FtpChannel client, string folder)
        {
            List<FTPSaveInfo> saves = new List<FTPSaveInfo>();
            foreach (FluentFTP.FtpListItem item in new FtpDirectory(client, folder).GetItems().ToArray())
                if (item.Type == FluentFTP.FtpObjectType.File || item.Type == FluentFTP.FtpObjectType.Directory)
                    saves.Add(new FTPSaveInfo(client, item));
            return saves.ToArray();
        }

        /// <summary>
        /// Copies the save from Path to LocalPath, reporting the bytes of the whole save.
        /// </summary>
        public void Download()
        {
            long done = 0;
            if (IsFolder)
            {
                string root = System.IO.Path.Combine(LocalPath, Name);
                Directory.CreateDirectory(root);
                foreach (FluentFTP.FtpListItem item in Walk(Path))
                {
                    string local = System.IO.Path.Combine(root, item.FullName.Substring(Path.Length + 1));
                    if (item.Type == FluentFTP.FtpObjectType.Directory)
                        Directory.CreateDirectory(local);
                    else
                        done += DownloadFile(item.FullName, local, done);
                }
            }
            else
            {
                done = DownloadFile(Path, LocalPath, 0);
            }
            if (OnDownloadProgress != null)
                OnDownloadProgress(new FtpTransferInfo(FtpTransferType.Download, done, Size, true));
            if (OnDownloaded != null)
                OnDownloaded(this, true);
        }

        /// <summary>
        /// Writes the local copy at LocalPath over the save at Path; a folder's subfolders that
        /// the server lacks are made.
        /// </summary>
        public void Upload()
        {
            string root = IsFolder ? System.IO.Path.Combine(LocalPath, Name) : LocalPath;
            string[] files = IsFolder ? Directory.GetFiles(root, "*", SearchOption.AllDirectories) : new[] { root };
            long total = 0, done = 0;
            foreach (string file in files)
                total += new FileInfo(file).Length;
            if (IsFolder)
                foreach (string folder in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
                    Client.CreateDirectory(Path + "/" + folder.Substring(root.Length + 1).Replace('\\', '/'));
            foreach (string file in files)
            {
                long start = done;
                string remote = IsFolder ? Path + "/" + file.Substring(root.Length + 1).Replace('\\', '/') : Path;
                Client.UploadFile(file, remote, bytes => Report(OnUploadProgress, FtpTransferType.Upload, start + bytes, total));
                done += new FileInfo(file).Length;
            }
            Size = total;
            if (OnUploadProgress != null)
                OnUploadProgress(new FtpTransferInfo(FtpTransferType.Upload, done, total, true));
            if (OnUploaded != null)
                OnUploaded(this, true);
        }

        private long DownloadFile(string remote, string local, long start)
        {
            Client.DownloadFile(remote, local, bytes => Report(OnDownloadProgress, FtpTransferType.Download, start + bytes, Size));
            return new FileInfo(local).Length;
        }

        private static void Report(FtpTransferProgress progress, FtpTransferType type, long done, long total)
        {
            if (progress != null)
                progress(new FtpTransferInfo(type, done, total, false));
        }

        /// <summary>
        /// Everything inside a remote folder, each folder before what it holds.
        /// </summary>
        private IEnumerable<FluentFTP.FtpListItem> Walk(string folder)
        {
            foreach (FluentFTP.FtpListItem item in new FtpDirectory(Client, folder).GetItems().ToArray())
            {
                yield return item;
                if (item.Type == FluentFTP.FtpObjectType.Directory)
                    foreach (FluentFTP.FtpListItem inner in Walk(item.FullName))
                        yield return inner;
            }
        }

        private int SetStatus(string path, int current, bool folder, bool cannotDelete)
        {
            FtpPermission owner = Owner(current);
            owner = cannotDelete ? owner & ~FtpPermission.Write : owner | (folder ? FtpPermission.ReadWriteExecute : FtpPermission.ReadWrite);
            int changed = current + ((int)owner - (int)Owner(current)) * 100;
            Client.Chmod(path, changed);
            return changed;
        }

        private static FtpPermission Owner(int chmod)
        {
            return (FtpPermission)(chmod / 100 % 10);
        }
    }
}
