/*
 * A WinForms user control that stands for one save file, either an FTP save described by
 * FTPSaveInfo or a local FATX FileEntry. It shows the file's location, any transfer progress and
 * four action buttons. The constructor that runs fixes SaveInstance and IsFTP, and each button
 * handler casts SaveInstance back according to IsFTP. For FTP saves, the save's progress events
 * drive the bar, and its download, upload, status and lock events are passed on as OnSaveDeleted
 * or OnSaveReplaced to the hosting form. Every action ignores an FTP save that is locked, and
 * export, replace and status change show caught exceptions in a message box.
 */
using System;
using System.Windows.Forms;
using NorveTor.STFSPackage;
using FileEntry = NorveTor.Fatx.FileEntry;
using System.Drawing;
using Dark_Souls_II_Save_Editor.SaveStuff;
using System.ComponentModel;
using System.IO;
using NorveTor.FTP;
using NorveTor.Fatx;
using Telerik.WinControls;

namespace Dark_Souls_II_Save_Editor.Controls
{
    /// <summary>
    /// Callers should check IsValid after construction, because both data constructors catch every
    /// exception and only clear IsValid.
    /// </summary>
    public class FTPSaveFile : UserControl
    {
        /// <summary>
        /// Leaves SaveInstance null and IsValid false, so the export, replace and status buttons
        /// return without acting.
        /// </summary>
        public FTPSaveFile() {
            InitializeComponent();
        }

        public FTPSaveFile(FTPSaveInfo save) {
            InitializeComponent();

            try {
                SaveInstance = save;
                // Download and upload progress both go to one handler, which labels the bar by the
                // info's TransferType.
                save.OnDownloadProgress += new FtpTransferProgress(transferProgress);
                save.OnUploadProgress += new FtpTransferProgress(transferProgress);
                // Download and status changes surface as OnSaveDeleted, while upload and lock
                // changes surface as OnSaveReplaced, through the two private relays below.
                save.OnDownloaded += new FTPSave.FTPSaveChanged(StatusChange);
                save.OnUploaded += new FTPSave.FTPSaveChanged(LocationLockChange);
                save.OnStatusChanged += new FTPSave.FTPSaveChanged(StatusChange);
                save.OnLockChanged += new FTPSave.FTPSaveChanged(LocationLockChange);
                labelFileDescription.Text = String.Format(String.Concat("Save File Location: ", (!save.IsLocal) ? "ftp://{0}:{1}{2} ({3} bytes)" : "local:/{2}", "."), new object[4]
                {
                save.Host,
                save.Port,
                save.Path,
                save.Size.ToString()
                });
                // IsFTP is set even when save.IsLocal, so the handlers treat every FTPSaveInfo as
                // FTP.
                IsValid = true;
                IsFTP = true;
            }
            catch {
                // Any exception is swallowed here, including one from a null save; callers learn
                // of it only through IsValid.
                IsValid = false;
            }
        }

        public FTPSaveFile(FileEntry file) {
            InitializeComponent();

            try {
                SaveInstance = file;
                // Opens the entry as a decompressed STFS package only to read its header for the
                // label. It is closed again before the control is marked valid.
                Stfs package = Utils.StfsFatxDecompressed(file);
                HeaderData headerData = Utils.GetHeaderData(package);
                // Only the first argument, the header's title name, appears in the resulting text.
                labelFileDescription.Text = String.Format("Save File Location: local:/{0}.", new object[4]
                {
                headerData.TitleName,
                file.Path,
                headerData.ProfileID,
                file.Size.ToString()
                });
                Utils.CloseStfsPackage(package);
                IsValid = true;
                IsFTP = false;
            }
            catch {
                IsValid = false;
            }
        }

        /// <summary>
        /// OnSaveLoaded receives SaveInstance and IsFTP. The other two events either relay the
        /// save's own events or are raised directly by the replace and status handlers.
        /// </summary>
        public event FTPSave.FTPSaveChanged OnSaveLoaded;
        public event FTPSave.FTPSaveChanged OnSaveDeleted;
        public event FTPSave.FTPSaveChanged OnSaveReplaced;

        public bool IsFTP { get; private set; }
        /// <summary>
        /// Holds either an FTPSaveInfo or a FileEntry; IsFTP tells the handlers which cast to use.
        /// </summary>
        public object SaveInstance { get; private set; }
        public bool IsValid { get; private set; }

        /// <summary>
        /// Passes sender and value through unchanged, and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void LocationLockChange(object sender, bool newValue) {
            if (OnSaveReplaced != null)
                OnSaveReplaced(sender, newValue);
        }

        /// <summary>
        /// Passes sender and value through unchanged, and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void StatusChange(object sender, bool newValue) {
            if (OnSaveDeleted != null)
                OnSaveDeleted(sender, newValue);
        }

        private void transferProgress(FtpTransferInfo info) {
            // Values above 100 are clamped and the rest are truncated: 130.2 gives 100 and 99.7
            // gives 99.
            int progress = (info.Percent > 100.0) ? 100 : (int)info.Percent;

            // Transfer callbacks can arrive off the UI thread. In that case each update is
            // marshalled with its own synchronous Invoke, then the method returns so the direct
            // path below never touches the control from the wrong thread.
            if (progressBar.InvokeRequired) {
                // A finished transfer clears the text and resets the bar to 0 instead of leaving
                // it full.
                if (info.Finished) {
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Text = ""));
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Value1 = 0));
                }
                else {
                    // The text is the TransferType string, a space and the percentage, so progress
                    // 42 ends in " 42%".
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Text = String.Format(info.TransferType.ToString() + " {0}%", progress)));
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Value1 = progress));
                }

                progressBar.Invoke(new MethodInvoker(() => progressBar.Refresh()));
                return;
            }

            if (info.Finished) {
                progressBar.Text = "";
                progressBar.Value1 = 0;
            }
            else {
                progressBar.Text = String.Format(info.TransferType.ToString() + " {0}%", progress);
                progressBar.Value1 = progress;
            }

            progressBar.Refresh();
        }

        private void buttonLoadSelectedSave_Click(object sender, EventArgs e) {
            // Does nothing without a subscriber. The subscriber runs synchronously, so the caption
            // is restored only after it returns.
            if (OnSaveLoaded != null) {
                if (!IsFTP || !(SaveInstance as FTPSaveInfo).IsLocked) {
                    buttonLoadSelectedSave.Text = "Loading...";
                    OnSaveLoaded(SaveInstance, IsFTP);
                    buttonLoadSelectedSave.Text = "Load Selected Save";
                }
            }
        }

        private void buttonExportToFile_Click(object sender, EventArgs e) {
            try {
                // A locked FTP save is skipped without any message.
                if (SaveInstance == null || (IsFTP && (SaveInstance as FTPSaveInfo).IsLocked))
                    return;

                if (IsFTP) {
                    FTPSaveInfo saveInfo = SaveInstance as FTPSaveInfo;

                    // The save's client is connected before the download starts.
                    saveInfo.Client.Connect();

                    if (saveInfo != null)
                        saveInfo.Download();
                }
                else {
                    FileEntry file = SaveInstance as FileEntry;

                    if (file != null) {
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Title = "Save the selected file from Database";
                        saveFileDialog.FileName = file.Name;

                        if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                            // The result of HostLocation.ExportFile decides whether the success
                            // prompt or the error prompt is shown.
                            if (HostLocation.ExportFile(file, saveFileDialog.FileName)) {
                                RadMessageBox.Show(file.Name + "\n\nWould you like to open the containing folder?", "Operation", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);
                            }
                            else {
                                RadMessageBox.Show("Your data could not be extracted correctly, or has a conflict with Ownership Local/FTP", "Error", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                RadMessageBox.Show(ex.Message, "Error", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Info);
            }
        }

        /// <summary>
        /// For FTP, uploads the save. For a local save, it validates the chosen file, rewrites its
        /// header to match the console file and then hands the path to HostLocation.ReplaceFile.
        /// </summary>
        private void buttonReplace_Click(object sender, EventArgs e) {
            try {
                if (SaveInstance == null || (IsFTP && (SaveInstance as FTPSaveInfo).IsLocked))
                    return;

                if (IsFTP) {
                    FTPSaveInfo saveInfo = SaveInstance as FTPSaveInfo;

                    saveInfo.Client.Connect();

                    if (saveInfo != null)
                        saveInfo.Upload();
                }
                else {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Title = "Load a file to replace selected one in Database";
                    openFileDialog.FileName = "Save File";

                    if (openFileDialog.ShowDialog() == DialogResult.OK) {
                        Stfs localPackage = Utils.StfsFatxDecompressed(openFileDialog.FileName);

                        // Files that are not SavedGame content are rejected. The package is closed
                        // before throwing, and the catch below shows the message.
                        if (Utils.GetHeaderData(localPackage).ContentType != ContentType.SavedGame) {
                            Utils.CloseStfsPackage(localPackage);
                            throw new Exception("FileType does not belong to HostLocation.");
                        }

                        FileEntry consoleFile = SaveInstance as FileEntry;

                        if (consoleFile != null) {
                            Stfs consolePackage = Utils.StfsFatxDecompressed(consoleFile);

                            // Copies the console file's profile, device and console IDs onto the
                            // chosen file's header, so the replacement carries the identity of the
                            // file it replaces.
                            Utils.GetHeaderData(localPackage).ProfileID = Utils.GetHeaderData(consolePackage).ProfileID;
                            Utils.GetHeaderData(localPackage).DeviceID = Utils.GetHeaderData(consolePackage).DeviceID;
                            Utils.GetHeaderData(localPackage).ConsoleID = Utils.GetHeaderData(consolePackage).ConsoleID;
                            Utils.CloseStfsPackage(consolePackage);
                        }

                        // ReplaceFile takes the file path rather than the package, so metadata is
                        // stripped and the package closed first.
                        Utils.RemoveMetaDataFromPackage(localPackage);
                        Utils.CloseStfsPackage(localPackage);

                        if (consoleFile != null) {
                            if (HostLocation.ReplaceFile(consoleFile, openFileDialog.FileName)) {
                                // A successful replace raises OnSaveReplaced with false and the
                                // FileEntry as sender.
                                if (OnSaveReplaced != null)
                                    OnSaveReplaced(consoleFile, false);

                                RadMessageBox.Show(consoleFile.Name + "\n\nWould you like to open the containing folder?", "Operation", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);
                            }
                            else {
                                RadMessageBox.Show("Your data could not be extracted correctly, or has a conflict with Ownership Local/FTP", "Error", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                RadMessageBox.Show(ex.Message, "Error", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Info);
            }
        }

        /// <summary>
        /// Asks for confirmation first. For FTP it clears CannotDelete and raises OnSaveDeleted
        /// with true. For a local file it raises the event only when FileUnlockReadOnly returns
        /// true.
        /// </summary>
        private void ButtonStatusChange_Click(object sender, EventArgs e) {
            if (SaveInstance == null || (IsFTP && (SaveInstance as FTPSaveInfo).IsLocked))
                return;

            DialogResult result = RadMessageBox.Show("This will undo previous decisions by the Database and force this file to be displayed by the FTP Client!\n\nAre you sure you want to do this?.", "Operation", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation);

            // Any answer other than Yes cancels before anything is changed.
            if (result != DialogResult.Yes)
                return;

            try {
                if (IsFTP) {
                    FTPSaveInfo saveInfo = SaveInstance as FTPSaveInfo;

                    saveInfo.Client.Connect();

                    if (saveInfo != null) {
                        saveInfo.CannotDelete = false;
                    }

                    if (OnSaveDeleted != null) {
                        OnSaveDeleted(saveInfo, true);
                    }
                }
                else {
                    FileEntry file = SaveInstance as FileEntry;

                    if (file != null) {
                        if (Utils.FileUnlockReadOnly(file) && OnSaveDeleted != null)
                            OnSaveDeleted(file, true);
                    }
                }
            }
            catch (Exception exc) {
                RadMessageBox.Show(exc.Message, "Error", MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        private IContainer components = null;
        private Telerik.WinControls.UI.RadPanel main;
        private Telerik.WinControls.UI.RadButton buttonExportToFile;
        private Telerik.WinControls.UI.RadButton buttonLoadSelectedSave;
        private Telerik.WinControls.UI.RadButton buttonReplace;
        private Telerik.WinControls.UI.RadButton ButtonStatusChange;
        private Telerik.WinControls.UI.RadLabel labelFileDescription;
        private PictureBox PictureLocked;
        private Telerik.WinControls.UI.RadProgressBar progressBar;
        private Telerik.WinControls.UI.RadPanel PanelShadow;
        /// <summary>
        /// Lays out a 19-pixel lock picture docked left and the description label filling the
        /// middle, with the progress bar docked at its bottom. A 135-pixel panel docked right holds
        /// the four 27-pixel buttons at y 0, 27, 54 and 81: load, replace, export and status.
        /// </summary>
        private void InitializeComponent() {
            this.PanelShadow = new Telerik.WinControls.UI.RadPanel();
            this.labelFileDescription = new Telerik.WinControls.UI.RadLabel();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.main = new Telerik.WinControls.UI.RadPanel();
            this.ButtonStatusChange = new Telerik.WinControls.UI.RadButton();
            this.buttonExportToFile = new Telerik.WinControls.UI.RadButton();
            this.buttonReplace = new Telerik.WinControls.UI.RadButton();
            this.buttonLoadSelectedSave = new Telerik.WinControls.UI.RadButton();
            this.PictureLocked = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PanelShadow)).BeginInit();
            this.PanelShadow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelFileDescription)).BeginInit();
            this.labelFileDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.main)).BeginInit();
            this.main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonStatusChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExportToFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadSelectedSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLocked)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelShadow
            // 
            this.PanelShadow.Controls.Add(this.labelFileDescription);
            this.PanelShadow.Controls.Add(this.main);
            this.PanelShadow.Controls.Add(this.PictureLocked);
            this.PanelShadow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelShadow.Location = new System.Drawing.Point(0, 0);
            this.PanelShadow.Name = "PanelShadow";
            this.PanelShadow.Size = new System.Drawing.Size(619, 143);
            this.PanelShadow.TabIndex = 6;
            // 
            // labelFileDescription
            // 
            this.labelFileDescription.AutoSize = false;
            this.labelFileDescription.Controls.Add(this.progressBar);
            this.labelFileDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFileDescription.Location = new System.Drawing.Point(19, 0);
            this.labelFileDescription.Name = "labelFileDescription";
            this.labelFileDescription.Size = new System.Drawing.Size(465, 143);
            this.labelFileDescription.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.Transparent;
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 119);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(465, 24);
            this.progressBar.TabIndex = 2;
            // 
            // main
            // 
            this.main.BackColor = System.Drawing.Color.Transparent;
            this.main.Controls.Add(this.ButtonStatusChange);
            this.main.Controls.Add(this.buttonExportToFile);
            this.main.Controls.Add(this.buttonReplace);
            this.main.Controls.Add(this.buttonLoadSelectedSave);
            this.main.Dock = System.Windows.Forms.DockStyle.Right;
            this.main.Location = new System.Drawing.Point(484, 0);
            this.main.Name = "main";
            this.main.Size = new System.Drawing.Size(135, 143);
            this.main.TabIndex = 5;
            // 
            // ButtonStatusChange
            // 
            this.ButtonStatusChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonStatusChange.Location = new System.Drawing.Point(0, 81);
            this.ButtonStatusChange.Name = "ButtonStatusChange";
            this.ButtonStatusChange.Size = new System.Drawing.Size(135, 27);
            this.ButtonStatusChange.TabIndex = 0;
            this.ButtonStatusChange.Text = "Change Status";
            this.ButtonStatusChange.Click += new System.EventHandler(this.ButtonStatusChange_Click);
            // 
            // buttonExportToFile
            // 
            this.buttonExportToFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonExportToFile.Location = new System.Drawing.Point(0, 54);
            this.buttonExportToFile.Name = "buttonExportToFile";
            this.buttonExportToFile.Size = new System.Drawing.Size(135, 27);
            this.buttonExportToFile.TabIndex = 0;
            this.buttonExportToFile.Text = "Export To File...";
            this.buttonExportToFile.Click += new System.EventHandler(this.buttonExportToFile_Click);
            // 
            // buttonReplace
            // 
            this.buttonReplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonReplace.Location = new System.Drawing.Point(0, 27);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(135, 27);
            this.buttonReplace.TabIndex = 1;
            this.buttonReplace.Text = "Replace...";
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonLoadSelectedSave
            // 
            this.buttonLoadSelectedSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonLoadSelectedSave.Location = new System.Drawing.Point(0, 0);
            this.buttonLoadSelectedSave.Name = "buttonLoadSelectedSave";
            this.buttonLoadSelectedSave.Size = new System.Drawing.Size(135, 27);
            this.buttonLoadSelectedSave.TabIndex = 2;
            this.buttonLoadSelectedSave.Text = "Load Selected Save";
            this.buttonLoadSelectedSave.Click += new System.EventHandler(this.buttonLoadSelectedSave_Click);
            // 
            // PictureLocked
            // 
            this.PictureLocked.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureLocked.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources._lock27;
            this.PictureLocked.Location = new System.Drawing.Point(0, 0);
            this.PictureLocked.Name = "PictureLocked";
            this.PictureLocked.Size = new System.Drawing.Size(19, 143);
            this.PictureLocked.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PictureLocked.TabIndex = 4;
            this.PictureLocked.TabStop = false;
            // 
            // FTPSaveFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.PanelShadow);
            this.DoubleBuffered = true;
            this.Name = "FTPSaveFile";
            this.Size = new System.Drawing.Size(619, 143);
            ((System.ComponentModel.ISupportInitialize)(this.PanelShadow)).EndInit();
            this.PanelShadow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelFileDescription)).EndInit();
            this.labelFileDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.main)).EndInit();
            this.main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ButtonStatusChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonExportToFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReplace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadSelectedSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLocked)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
