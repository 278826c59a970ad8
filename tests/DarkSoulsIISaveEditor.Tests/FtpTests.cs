using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor.Controls;
using Dark_Souls_II_Save_Editor.SaveStuff;
using NorveTor.FTP;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    /// <summary>
    /// A pyftpdlib server on 127.0.0.1 for the FTP tests, stopped by its process id. Its
    /// authorizer refuses by the owner bits of the entry (or of the folder it would go in), so
    /// read-only saves stay read-only when the tests run as root.
    /// </summary>
    public sealed class FtpServerFixture : IDisposable
    {
        /// <summary>
        /// The arguments are the served root and the port. The anonymous user has every permission
        /// on the root, so refusals come only from the owner-bit check.
        /// </summary>
        private const string Script = @"import os, sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
class Authorizer(DummyAuthorizer):
    def has_perm(self, username, perm, path=None):
        if path and perm in 'rwadfm':
            target = path if os.path.exists(path) else os.path.dirname(path)
            if not os.stat(target).st_mode & (0o400 if perm == 'r' else 0o200):
                return False
        return DummyAuthorizer.has_perm(self, username, perm, path)
a = Authorizer()
a.add_anonymous(sys.argv[1], perm='elradfmwMT')
FTPHandler.authorizer = a
FTPServer(('127.0.0.1', int(sys.argv[2])), FTPHandler).serve_forever()
";
        private readonly Process server;

        public FtpServerFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "ftptests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            string script = Path.Combine(Root, "server.py");
            File.WriteAllText(script, Script);
            Port = FreePort();
            // Uses /usr/bin/python3 when present, else whatever python3 the PATH gives; pyftpdlib
            // must be installed for it.
            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            server = Process.Start(new ProcessStartInfo(python, "\"" + script + "\" \"" + Root + "\" " + Port) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is drained and dropped so the server never blocks on a full pipe
            // while logging.
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            Stopwatch wait = Stopwatch.StartNew();
            // Tries every 100 ms until the port accepts a connection. After 20 seconds, or once
            // the server has exited, the SocketException escapes and the fixture fails.
            while (true)
            {
                try { using (new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) when (wait.Elapsed.TotalSeconds < 20 && !server.HasExited) { System.Threading.Thread.Sleep(100); }
            }
        }

        public string Root { get; private set; }
        public int Port { get; private set; }

        /// <summary>
        /// Port 0 lets the system pick a free port. It is released before returning, so the caller
        /// must bind it itself.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit(5000);
            // Puts back the owner's write and search bits that tests removed with chmod, so the
            // tree can be deleted.
            Process.Start("chmod", "-R u+rwX \"" + Root + "\"").WaitForExit();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    public class FtpTests : IClassFixture<FtpServerFixture>
    {
        private readonly FtpServerFixture ftp;

        public FtpTests(FtpServerFixture ftp)
        {
            this.ftp = ftp;
        }

        /// <summary>
        /// The same length and seed always give the same bytes, so tests rebuild the expected
        /// content instead of storing it.
        /// </summary>
        private static byte[] Bytes(int length, int seed)
        {
            byte[] data = new byte[length];
            new Random(seed).NextBytes(data);
            return data;
        }

        /// <summary>
        /// Makes a saves folder on the server holding a folder save (two files, one in a subfolder)
        /// and a single-file save, and lists it.
        /// </summary>
        private FTPSaveInfo[] Saves(string folder, Action<string> before = null)
        {
            // Each test passes its own folder, so tests sharing the one server don't touch each
            // other's saves.
            string saves = Path.Combine(ftp.Root, folder);
            Directory.CreateDirectory(Path.Combine(saves, "BNUSA00000-SAVE", "sub"));
            File.WriteAllBytes(Path.Combine(saves, "BNUSA00000-SAVE", "USER.bin"), Bytes(3000, 1));
            File.WriteAllBytes(Path.Combine(saves, "BNUSA00000-SAVE", "sub", "ICON.bin"), Bytes(20, 2));
            File.WriteAllBytes(Path.Combine(saves, "SAVEDATA.bin"), Bytes(70000, 3));
            if (before != null)
                before(saves);
            FtpChannel client = new FtpChannel("127.0.0.1", ftp.Port, "", "");
            client.Connect();
            // Sorted by name, index 0 is the folder save and index 1 the file save.
            return FTPSaveInfo.List(client, "/" + folder).OrderBy(s => s.Name).ToArray();
        }

        [Fact]
        public void ListingGivesTheFolderAndTheFileSaveWithNameAndSize()
        {
            FTPSaveInfo[] saves = Saves("list");
            Assert.Equal(new[] { "BNUSA00000-SAVE", "SAVEDATA.bin" }, saves.Select(s => s.Name));
            Assert.Equal(new[] { true, false }, saves.Select(s => s.IsFolder));
            // The folder save's size adds up files in subfolders: 3000 + 20 = 3020.
            Assert.Equal(new[] { 3020L, 70000L }, saves.Select(s => s.Size));
            Assert.Equal("/list/SAVEDATA.bin", saves[1].Path);
            Assert.All(saves, s => Assert.False(s.IsLocked || s.CannotDelete));
        }

        [Fact]
        public void DownloadCopiesEachSaveToLocalPathWithProgress()
        {
            FTPSaveInfo[] saves = Saves("down");
            string local = Path.Combine(ftp.Root, "local-down");
            // A folder save's LocalPath is the parent it downloads into. A file save's is the file
            // itself, here without .bin.
            saves[0].LocalPath = local;
            saves[1].LocalPath = Path.Combine(local, "SAVEDATA");
            List<FtpTransferInfo> progress = new List<FtpTransferInfo>();
            int downloaded = 0;
            foreach (FTPSaveInfo save in saves)
            {
                save.OnDownloadProgress += progress.Add;
                save.OnDownloaded += (sender, value) => downloaded++;
                save.Download();
                Assert.True(progress.Last().Finished && progress.Last().Percent == 100.0 && progress.Last().TransferType == FtpTransferType.Download);
            }
            Assert.Equal(2, downloaded);
            Assert.Equal(Bytes(3000, 1), File.ReadAllBytes(Path.Combine(local, "BNUSA00000-SAVE", "USER.bin")));
            Assert.Equal(Bytes(20, 2), File.ReadAllBytes(Path.Combine(local, "BNUSA00000-SAVE", "sub", "ICON.bin")));
            Assert.Equal(Bytes(70000, 3), File.ReadAllBytes(Path.Combine(local, "SAVEDATA")));
            Assert.Contains(progress, p => !p.Finished && p.Percent > 0 && p.Percent < 100);
        }

        [Fact]
        public void UploadWritesTheLocalCopyOverTheServerCopy()
        {
            FTPSaveInfo[] saves = Saves("up");
            string local = Path.Combine(ftp.Root, "local-up");
            // Only ICON.bin exists locally, so the upload replaces it and leaves the server's
            // USER.bin as it was.
            Directory.CreateDirectory(Path.Combine(local, "BNUSA00000-SAVE", "sub"));
            File.WriteAllBytes(Path.Combine(local, "BNUSA00000-SAVE", "sub", "ICON.bin"), Bytes(40, 4));
            File.WriteAllBytes(Path.Combine(local, "SAVEDATA"), Bytes(500, 5));
            saves[0].LocalPath = local;
            saves[1].LocalPath = Path.Combine(local, "SAVEDATA");
            bool uploaded = false;
            saves[1].OnUploaded += (sender, value) => uploaded = sender == saves[1];
            saves[0].Upload();
            saves[1].Upload();
            Assert.True(uploaded);
            Assert.Equal(Bytes(40, 4), File.ReadAllBytes(Path.Combine(ftp.Root, "up", "BNUSA00000-SAVE", "sub", "ICON.bin")));
            Assert.Equal(Bytes(3000, 1), File.ReadAllBytes(Path.Combine(ftp.Root, "up", "BNUSA00000-SAVE", "USER.bin")));
            Assert.Equal(Bytes(500, 5), File.ReadAllBytes(Path.Combine(ftp.Root, "up", "SAVEDATA.bin")));
        }

        [Fact]
        public void ChangeStatusMakesALockedFolderSaveChangeable()
        {
            FTPSaveInfo save = Saves("status", saves =>
            {
                // Removes every write bit from the folder and its contents, so the server refuses
                // writes there even when run as root.
                Process.Start("chmod", "-R a-w \"" + Path.Combine(saves, "BNUSA00000-SAVE") + "\"").WaitForExit();
            })[0];
            string local = Path.Combine(ftp.Root, "local-status");
            Directory.CreateDirectory(Path.Combine(local, "BNUSA00000-SAVE", "sub"));
            File.WriteAllBytes(Path.Combine(local, "BNUSA00000-SAVE", "sub", "ICON.bin"), Bytes(30, 6));
            save.LocalPath = local;
            Assert.True(save.CannotDelete);
            Assert.False(save.IsLocked);
            Assert.Throws<FtpException>(() => save.Upload());

            bool? status = null;
            save.OnStatusChanged += (sender, value) => status = value;
            // Clearing CannotDelete raises OnStatusChanged with false and makes the server copy
            // writable; the relisting below checks it on the server.
            save.CannotDelete = false;
            Assert.False(status);
            Assert.False(save.CannotDelete);
            save.Upload();
            Assert.Equal(Bytes(30, 6), File.ReadAllBytes(Path.Combine(ftp.Root, "status", "BNUSA00000-SAVE", "sub", "ICON.bin")));
            Assert.False(FTPSaveInfo.List(save.Client, "/status")[0].CannotDelete);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Calls a button's Click handler, as a click would.
        /// </summary>
        private static void Click(object control, string handler)
        {
            // Handlers are found by name. Renaming one makes GetMethod return null, and the call
            // then throws NullReferenceException.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Answers every message box with Yes and returns the texts shown.
        /// </summary>
        private static List<string> CatchMessages()
        {
            List<string> shown = new List<string>();
            // The handler is static and stays set for later tests in the process.
            RadMessageBox.ShowHandler = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.Yes; };
            return shown;
        }

        [Fact]
        public void RowButtonsExportReplaceAndChangeStatusOfALockedFileSave()
        {
            string remote = Path.Combine(ftp.Root, "rows", "SAVEDATA.bin");
            FTPSaveInfo save = Saves("rows", saves => Process.Start("chmod", "a-w \"" + remote + "\"").WaitForExit())[1];
            List<string> shown = CatchMessages();
            FTPSaveFile row = new FTPSaveFile(save);
            Assert.EndsWith(":" + ftp.Port + "/rows/SAVEDATA.bin (70000 bytes).", All(row).OfType<RadLabel>().Single().Text);
            save.LocalPath = Path.Combine(ftp.Root, "local-rows", "SAVEDATA");
            Click(row, "buttonExportToFile_Click");
            Assert.Equal(Bytes(70000, 3), File.ReadAllBytes(save.LocalPath));

            File.WriteAllBytes(save.LocalPath, Bytes(600, 7));
            // While the server file is read-only, Replace shows one message and leaves it
            // unchanged; after the status change the second Replace goes through.
            Click(row, "buttonReplace_Click");
            Assert.Single(shown);
            Assert.Equal(Bytes(70000, 3), File.ReadAllBytes(remote));
            Click(row, "ButtonStatusChange_Click");
            Assert.False(save.CannotDelete);
            Click(row, "buttonReplace_Click");
            Assert.Equal(2, shown.Count);
            Assert.Equal(Bytes(600, 7), File.ReadAllBytes(remote));
        }

        [Fact]
        public void TheFtpTileListsARowPerSaveAndLoadGivesTheSaveATempPathThenStopsAtProgressview()
        {
            Saves("tile");
            List<string> shown = CatchMessages();
            // Creates Data/resource1.dat and resource2.dat beside the application, empty, for
            // FileMain; the finally removes the whole Data folder.
            string data = Path.Combine(Application.StartupPath, "Data");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "resource1.dat"), "");
            File.WriteAllText(Path.Combine(data, "resource2.dat"), "");
            try
            {
                FileMain main = new FileMain();
                ((RadTileElement)typeof(FileMain).GetField("ftpTile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                main.FTPPage.Host = "127.0.0.1";
                main.FTPPage.Port = ftp.Port;
                main.FTPPage.RemoteFolder = "/tile";
                main.FTPPage.Connect();
                FTPSaveFile[] rows = All(main.FTPPage).OfType<FTPSaveFile>().OrderBy(r => ((FTPSaveInfo)r.SaveInstance).Name).ToArray();
                Assert.Equal(2, rows.Length);
                object loaded = null;
                main.FTPPage.OnFinish += (sender, isFtp) => loaded = isFtp ? sender : null;
                Click(rows[1], "buttonLoadSelectedSave_Click");
                Assert.Same(rows[1].SaveInstance, loaded);
                Assert.Equal(Application.StartupPath + "\\Temp\\SAVEDATA", ((FTPSaveInfo)loaded).LocalPath);
                Assert.Equal(new[] { "Hidden value 45464 is not in this source." }, shown);
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }

        [Fact]
        public void AClosedPortGivesAMessageQuickly()
        {
            // FreePort's port has been released, so nothing listens there and the connection is
            // refused.
            FTPControl page = new FTPControl { Host = "127.0.0.1", Port = FtpServerFixture.FreePort() };
            Stopwatch time = Stopwatch.StartNew();
            page.Connect();
            Assert.True(time.Elapsed.TotalSeconds < 10, time.Elapsed.ToString());
            string message = page.Controls.OfType<RadLabel>().Single().Text;
            Assert.False(message == "" || message.Contains("found"), message);
            Assert.Empty(All(page).OfType<FTPSaveFile>());
        }
    }
}
