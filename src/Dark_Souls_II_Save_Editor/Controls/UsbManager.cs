/*
 * Scans every connected FATX drive for save files, wraps each one in an FTPSaveFile control and
 * shows those controls in a list, with a waiting bar during the search. DoList drives a run:
 * SearchLoad shows the waiting bar, USBSearch runs FileSearcher on a worker thread while pumping
 * UI messages, and the results replace the list contents. Drives holding saves are kept in Drives
 * until the next scan disposes them. Load and transfer events from the save controls are passed on
 * through OnFinish and OnProgress, while replace and delete events update IsBusy.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using static Dark_Souls_II_Save_Editor.SaveStuff.FTPSave;
using Dark_Souls_II_Save_Editor.Forms;
using NorveTor;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using NorveTor.Fatx;
using System.Threading.Tasks;
namespace Dark_Souls_II_Save_Editor.Controls
{
    /// <summary>
    /// Panel that scans connected FATX drives for save files, lists each one as a control, and
    /// forwards their data changes through OnFinish.
    /// </summary>
    public class USBManager : UserControl
    {
        public USBManager()
            : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Raised by SaveFile_Loaded with the sender and flag from any listed save control.
        /// </summary>
        public event FTPSaveChanged OnFinish;
        /// <summary>
        /// Raised by SaveFile_Transferred for transfers of any found save file.
        /// </summary>
        public event NorveTor.FTP.FtpTransferProgress OnProgress;
        public delegate void SearchComplete(FatxDrive[] drives);
        public FatxDrive[] Drives { get; private set; }
        public bool IsBusy { get; private set; }
        /// <summary>
        /// Starts the function at once as a Task and returns that running task for the caller to
        /// wait on or read.
        /// </summary>
        public Task<T> BeginInvokeExWithReturnValue<T>(Func<T> actionFunction)
        {
            Task<T> task = new Task<T>(actionFunction);
            task.Start();
            return task;
        }
        /// <summary>
        /// The caller blocks here, but Application.DoEvents keeps the UI painting and the waiting
        /// bar moving until the worker thread reaches the Stopped state. The files variable is
        /// written by the worker and read only after it stops.
        /// </summary>
        FTPSaveFile[] USBSearch()
        {
            FTPSaveFile[] files = new FTPSaveFile[0];
            Thread worker = new Thread(new ThreadStart(() =>
                {
                    files = FileSearcher();
                }));
            worker.Start();
            while (worker.ThreadState != System.Threading.ThreadState.Stopped)
            Application.DoEvents();
            return files;
        }
        FTPSaveFile[] FileSearcher()
        {
            // A drive is kept only if at least one matching save was found on it; the rest are
            // disposed inside the loop.
            List<FatxDrive> drivesWithSaves = new List<FatxDrive>();
            List<FTPSaveFile> files = new List<FTPSaveFile>();
            try
            {
                // Releases the previous scan's drives first; if this scan throws, Drives stays
                // null because it is set only after the loop.
                CleanBeforeNextDriveLoad();
                FatxDrive[] allDrives = FatxDrive.GetAllXDrives();
                string error = "";
                foreach (FatxDrive drive in allDrives.Where((d) => d.Connected))
                {
                    // An empty name fetches the root folder; on failure error holds the reason
                    // used in the exception below.
                    FolderEntry rootFolder = drive.RootFolder.GetFolder("", ref error);
                    if (rootFolder == null)
                    {
                        drive.Dispose();
                        // This exception is caught by the bare catch, so the whole scan ends and
                        // only the saves collected from earlier drives are returned.
                        throw new FatxException(error);
                    }
                    FolderEntry[] tenants = rootFolder.GetFolders();
                    if (tenants == null || tenants.Length == 0)
                    {
                        drive.Dispose();
                        throw new FatxException(error);
                    }
                    // Only folders whose name begins with this fixed prefix are searched for a
                    // profile/data path.
                    tenants = tenants.Where((t) => t.Name.StartsWith("thatgamecompany.tencu.su")).ToArray();
                    foreach (FolderEntry tenant in tenants)
                    {
                        FolderEntry folder = tenant.GetFolder("profile", ref error, tenant.IsConnected);
                        if (folder != null)
                        {
                            folder = folder.GetFolder("data", ref error, folder.IsConnected);
                            if (folder != null)
                            {
                                var saveFile = folder.GetFile("DRKSII00");
                                // A file is accepted only if it is loaded and exactly 0x190010
                                // bytes long; any other size is skipped silently.
                                if (saveFile != null && saveFile.IsLoaded && saveFile.Size == 0x190010)
                                {
                                    // The Contains check stops a drive with several matching saves
                                    // from being added twice.
                                    if (!drivesWithSaves.Contains(drive))
                                        drivesWithSaves.Add(drive);
                                    FTPSaveFile saveControl = new FTPSaveFile(saveFile);
                                    saveControl.Dock = DockStyle.Left;
                                    saveControl.OnSaveLoaded += SaveFile_Loaded;
                                    saveControl.OnSaveDeleted += SaveFile_Deleted;
                                    saveControl.OnSaveReplaced += SaveFile_Replaced;
                                    saveFile._transfered += SaveFile_Transferred;
                                    files.Add(saveControl);
                                }
                            }
                        }
                    }
                    if (!drivesWithSaves.Contains(drive))                    
                        drive.Dispose();
                    
                }
                Drives = drivesWithSaves.ToArray();
            }
            catch (NotSupportedException e)
            {
                // A hidden value stops the scan; DoList shows its message.
                stopped = e;
            }
            catch
            {

            }
            return files.ToArray();
        }
        /// <summary>
        /// Set by FileSearcher and read by DoList; cleared before each search so an earlier run's
        /// message is not shown again.
        /// </summary>
        NotSupportedException stopped;
        /// <summary>
        /// IsBusy follows the flag the control reports for a replace.
        /// </summary>
        void SaveFile_Replaced(object sender, bool value)
        {
            IsBusy = value;
        }
        void SaveFile_Loaded(object sender, bool value)
        {
            if (OnFinish != null)
                OnFinish(sender, value);
        }
        /// <summary>
        /// A found save's transfers are reported through OnProgress.
        /// </summary>
        void SaveFile_Transferred(NorveTor.FTP.FtpTransferInfo info)
        {
            if (OnProgress != null)
                OnProgress(info);
        }
        void SaveFile_Deleted(object sender, bool value)
        {
            IsBusy = false;
        }
        void CleanBeforeNextDriveLoad()
        {
            if (Drives != null)
            {
                if (Drives.Length > 0)
                {
                    foreach (FatxDrive drive in Drives)
                    {
                        drive.Dispose();
                    }
                }
            }
            Drives = null;
        }

        /// <summary>
        /// showError decides whether the message box appears when no saves are found. A null result
        /// and an empty one are treated the same.
        /// </summary>
        public void DoList(bool showError)
        {
            // USBSearch pumps messages, so the button can be clicked again mid-scan; this check
            // makes that second call return at once.
            if (IsBusy)
                return;
            radButton1.Text = "Press to Close";
            IsBusy = true;
            SearchLoad();
            stopped = null;
            FTPSaveFile[] files = USBSearch();
            radGridView1.SuspendLayout();
            // Removes the waiting bar that SearchLoad added.
            radGridView1.Controls.Clear();
            // A scan stopped at a hidden value says so, and lists the saves found before it.
            if (stopped != null)
                RadMessageBox.Show(stopped.Message, "Attention!", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            if (files != null)
            {
                if (files.Length > 0)
                {
                    foreach (FTPSaveFile file in files)
                        radGridView1.Controls.Add(file);
                }
                else
                {
                    // The stopped check prevents a second message box when the stop message was
                    // already shown above.
                    if (showError && stopped == null)
                    {
                        RadMessageBox.Show("Unable to locate drice!", "Attention!", MessageBoxButtons.OK, RadMessageIcon.Exclamation);                        
                    }
                }
            }
            else
            {
                if(showError)
                {
                    RadMessageBox.Show("Unable to locate drice!", "Attention!", MessageBoxButtons.OK, RadMessageIcon.Exclamation);   
                }
            }
            radGridView1.ResumeLayout();
            radButton1.Text = "Search Again";
            IsBusy = false;
        }
         /// <summary>
         /// Application.DoEvents lets the cleared list and new bar paint before the search begins.
         /// StartWaiting is called only after that.
         /// </summary>
         void SearchLoad()
        {
            radGridView1.SuspendLayout();
            radGridView1.Controls.Clear();
            RadWaitingBar waitingBar = new Telerik.WinControls.UI.RadWaitingBar();
            waitingBar.Dock = DockStyle.Fill;
            waitingBar.IndicatorsCount = 5;
            waitingBar.Size = new System.Drawing.Size(20, 340);
            radGridView1.Controls.Add(waitingBar);
            radGridView1.ResumeLayout();
            Application.DoEvents();
            waitingBar.StartWaiting();
        }
         #region Boring Stuff
        /// <summary>
        /// Disposes the designer container only when disposing is true; the scanned drives are
        /// released by CleanBeforeNextDriveLoad, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a header label docked top, a button docked bottom that runs DoList(true), and a
        /// fill-docked list that hosts the waiting bar and save controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.radGridView1 = new Telerik.WinControls.UI.RadListControl();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.AutoSize = false;
            this.radLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 45F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(7, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(508, 103);
            this.radLabel1.TabIndex = 3;
            this.radLabel1.Text = "USB Connection";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radLabel1.ThemeName = "VisualStudio2012Dark";
            // 
            // radButton1
            // 
            this.radButton1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radButton1.Font = new System.Drawing.Font("Segoe UI", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radButton1.Location = new System.Drawing.Point(0, 538);
            this.radButton1.Name = "radButton1";
            this.radButton1.Size = new System.Drawing.Size(582, 100);
            this.radButton1.TabIndex = 3;
            this.radButton1.Text = "Search Again";
            this.radButton1.ThemeName = "VisualStudio2012Dark";
            this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // radGridView1
            // 
            this.radGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView1.Location = new System.Drawing.Point(0, 114);
            this.radGridView1.Name = "radGridView1";
            this.radGridView1.Size = new System.Drawing.Size(582, 424);
            this.radGridView1.TabIndex = 4;
            this.radGridView1.Text = "radListControl1";
            this.radGridView1.ThemeName = "VisualStudio2012Dark";
            // 
            // USBMANAGER
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 26F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.radGridView1);
            this.Controls.Add(this.radButton1);
            this.Controls.Add(this.radLabel1);
            this.DoubleBuffered = true;
            this.Name = "USBManager";
            this.Size = new System.Drawing.Size(582, 638);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        Telerik.WinControls.UI.RadLabel radLabel1;
        Telerik.WinControls.UI.RadButton radButton1;
        /// <summary>
        /// Despite its name this is a RadListControl; its Controls collection holds the save
        /// controls directly.
        /// </summary>
        Telerik.WinControls.UI.RadListControl radGridView1;
        IContainer components = null;

        #endregion

        /// <summary>
        /// A manual search always reports an empty result with a message box, unless a stop message
        /// was shown.
        /// </summary>
        private void radButton1_Click(object sender, EventArgs e)
        {
            DoList(true);
        }
    }
}
