/*
 * Side panel of tiles that loads a save from a local file, a folder, an FTP transfer or a USB
 * device, then shows a character picker, saves changes or closes the file. The load paths follow
 * one sequence: refuse while Working or while another progress is showing, check both resource
 * files under Data, call Close, swap a progress view into errorContainer, build a MainFile, then
 * reveal the save, slot and close tiles and click the slot tile. The FTP and USB pages are created
 * on first use and kept in properties, and both report completion through ftpControl_OnFinish.
 * Listeners learn of loads and closes through OnMainFileChange and of character picks through
 * OnSlotChange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Functions;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class FileMain : UserControl
    {
        /// <summary>
        /// Set true just before a MainFile is built and cleared after it, so the handlers that
        /// check it return at once while a load is in progress.
        /// </summary>
        private bool Working;
        private IContainer components;
        private RadPanorama panorama;
        private RadTileElement openFileTile;
        private RadTileElement ftpTile;
        private RadTileElement folderTile;
        /// <summary>
        /// Despite its name, this panel is the content area: it holds whichever view is current,
        /// such as a progress view, the slot selector, or the FTP or USB page. Several methods read
        /// Controls[0] as that view.
        /// </summary>
        private RadPanel errorContainer;
        /// <summary>
        /// The save, close and slot tiles start collapsed and are shown only after a load finds at
        /// least one character; Close collapses them again.
        /// </summary>
        private RadTileElement saveTile;
        private RadTileElement closeTile;
        private RadTileElement usbTile;
        private RadTileElement slotTile;

        /// <summary>
        /// Tells listeners whether a file was loaded or closed; a character pick is also reported
        /// as Loaded.
        /// </summary>
        public enum FileAction { Loaded, Closed, Saved }

        public delegate void FileActionArg(object sender, FileAction action);

        public delegate void ResourceCheckArg();

        public FileMain()
        {
            InitializeComponent();

            ThemeResolutionService.ApplyThemeToControlTree(this, Themes.VisualStudio2012DarkTheme.ThemeName);
        }

        /// <summary>
        /// Raised from SlotChanged with the chosen SaveSlot as sender.
        /// </summary>
        public event FileActionArg OnSlotChange;

        /// <summary>
        /// Sender is the MainFile. During a local, folder or USB load it is raised once with the
        /// previous file (null on the first load) before the new one is built, and again with the
        /// new file once characters are found.
        /// </summary>
        public event FileActionArg OnMainFileChange;

        /// <summary>
        /// Raised when either resource file under Data is missing, after the error box is
        /// dismissed.
        /// </summary>
        public event ResourceCheckArg OnResourceCheck;

        public FTPControl FTPPage { get; private set; }

        public USBManager UsbPage { get; private set; }

        /// <summary>
        /// The file currently loaded; assigned by the load paths and kept after Close, so listeners
        /// of the Closed action still receive it.
        /// </summary>
        public Dark_Souls_II_Save_Editor.SaveStuff.MainFile DarkSoulsFile { get; private set; }

        /// <summary>
        /// Loads a PC save picked in a file dialog, with SAVEDATA as the suggested name.
        /// </summary>
        private void openFileButton_Click(object sender, EventArgs e)
        {
            // Checks run in order: a load already in progress, a progress shown by the main form,
            // then a save or load of the current file still reporting; any of them ends the click
            // with nothing changed.
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            // Both resource files are passed to MainFile, so the load is refused unless both exist
            // in the Data folder beside the executable.
            string resourceFile1 = Application.StartupPath + "\\Data\\resource1.dat";
            string resourceFile2 = Application.StartupPath + "\\Data\\resource2.dat";
            if (!File.Exists(resourceFile1) || !File.Exists(resourceFile2))
            {
                RadMessageBox.Show("Required resource files are missing.", "Missing Resources", MessageBoxButtons.OK, RadMessageIcon.Error);
                if (OnResourceCheck != null)
                {
                    OnResourceCheck();
                }
            }
            else
            {
                // Create an instance of the open file dialog box.
                OpenFileDialog openFileDialog = new OpenFileDialog();

                // Set filter options and file name.
                openFileDialog.Filter = "Save Files|*.*";
                openFileDialog.FileName = "SAVEDATA";

                // Call the ShowDialog method to show the dialog box.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Close collapses the file tiles and raises Closed for the old file before
                    // anything new is built, so a failed load leaves no file tiles showing.
                    Close();

                    // Kept so the catch can put the previous view back if building the new file
                    // throws.
                    Control previousView = null;

                    if (errorContainer.Controls.Count > 0)
                    {
                        previousView = errorContainer.Controls[0];
                    }

                    try
                    {
                        // Track whether file is being saved and/or loaded
                        Working = true;
                        if (OnMainFileChange != null)
                        {
                            OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                        }

                        errorContainer.Controls.Clear();

                        Progressview progressView = new Progressview { Dock = DockStyle.Fill };
                        Progressor progressor = new Progressor();
                        progressor.OnProgress += progressView.DoProgress;
                        errorContainer.Controls.Add(progressView);
                        // The MainFile constructor does the load and reports through progressor, which
                        // drives the progress view added just above.
                        DarkSoulsFile = new SaveStuff.MainFile(openFileDialog.FileName, resourceFile1, resourceFile2, SaveStuff.MainFile.ConsoleType.PC, progressor);
                        // Receives the handlers subscribed to OnMainFileChange at this moment;
                        // handlers added to the event later are not in this delegate.
                        DarkSoulsFile.FileActionHandler = OnMainFileChange;
                        errorContainer.Controls.Clear();

                        // With no characters the tiles stay collapsed from Close, so the loaded
                        // file cannot be saved or browsed.
                        if (DarkSoulsFile.Slots.Length == 0)
                        {
                            RadMessageBox.Show(Program.CurrentProgram.Lang.No_Characters_Found, "Save File", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        else
                        {
                            saveTile.Visibility = ElementVisibility.Visible;
                            slotTile.Visibility = ElementVisibility.Visible;
                            closeTile.Visibility = ElementVisibility.Visible;
                            // Clicking the slot tile runs slotButton_Click, which puts a
                            // SlotSelector for the new file into the emptied panel.
                            slotTile.PerformClick();

                            if (OnMainFileChange != null)
                            {
                                OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                            }
                        }

                        Working = false;
                    }
                    catch (Exception fileException)
                    {
                        // The panel may still hold the progress view, so it is cleared before the
                        // earlier view is restored.
                        Working = false;
                        errorContainer.Controls.Clear();

                        if (previousView != null)
                        {
                            errorContainer.Controls.Add(previousView);
                        }
                        RadMessageBox.Show(fileException.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the selector's choice to OnSlotChange, with the slot as sender.
        /// </summary>
        private void SlotChanged(Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot slot)
        {
            if (OnSlotChange != null)
            {
                OnSlotChange(slot, FileAction.Loaded);
            }
        }

        /// <summary>
        /// Same steps as openFileButton_Click, but the chosen folder path is loaded as a PS3 save.
        /// </summary>
        private void folderButton_Click(object sender, EventArgs e)
        {
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            string resourceFile1 = Application.StartupPath + "\\Data\\resource1.dat";
            string resourceFile2 = Application.StartupPath + "\\Data\\resource2.dat";
            if (!File.Exists(resourceFile1) || !File.Exists(resourceFile2))
            {
                RadMessageBox.Show("Required resource files are missing.", "Missing Resources", MessageBoxButtons.OK, RadMessageIcon.Error);
                if (OnResourceCheck != null)
                {
                    OnResourceCheck();
                }
            }
            else
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.Description = Program.CurrentProgram.Lang.Title_FindDataFolder;

                // Call the ShowDialog method to show the dialog box.
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    Close();

                    Control previousView = null;

                    if (errorContainer.Controls.Count > 0)
                    {
                        previousView = errorContainer.Controls[0];
                    }

                    try
                    {
                        Working = true;
                        if (OnMainFileChange != null)
                        {
                            OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                        }

                        errorContainer.Controls.Clear();

                        Progressview progressView = new Progressview { Dock = DockStyle.Fill };
                        Progressor progressor = new Progressor();
                        progressor.OnProgress += progressView.DoProgress;
                        errorContainer.Controls.Add(progressView);
                        // The folder itself, not a file within it, is handed to MainFile.
                        DarkSoulsFile = new SaveStuff.MainFile(folderDialog.SelectedPath, resourceFile1, resourceFile2, SaveStuff.MainFile.ConsoleType.PS3, progressor);
                        DarkSoulsFile.FileActionHandler = OnMainFileChange;
                        errorContainer.Controls.Clear();

                        if (DarkSoulsFile.Slots.Length == 0)
                        {
                            RadMessageBox.Show(Program.CurrentProgram.Lang.No_Characters_Found, "Save File", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        else
                        {
                            saveTile.Visibility = ElementVisibility.Visible;
                            slotTile.Visibility = ElementVisibility.Visible;
                            closeTile.Visibility = ElementVisibility.Visible;
                            slotTile.PerformClick();

                            if (OnMainFileChange != null)
                            {
                                OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                            }
                        }

                        Working = false;
                    }
                    catch (Exception fileException)
                    {
                        Working = false;
                        errorContainer.Controls.Clear();

                        if (previousView != null)
                        {
                            errorContainer.Controls.Add(previousView);
                        }
                        RadMessageBox.Show(fileException.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the loaded file only when it reports changes; with no file or no changes the
        /// click does nothing.
        /// </summary>
        private void saveFileButton_Click(object sender, EventArgs e)
        {
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            if (DarkSoulsFile == null)
            {
                return;
            }

            if (DarkSoulsFile.HasChanges)
            {
                // The current view is taken out and put back after the write, whether the write
                // succeeded or threw.
                Control previousView = errorContainer.Controls[0];
                errorContainer.Controls.Clear();

                Progressview progressView = new Progressview { Dock = DockStyle.Fill };
                // The file's own progress reporter, rather than a new one, now drives this new
                // view.
                DarkSoulsFile.Progress.OnProgress -= progressView.DoProgress;
                DarkSoulsFile.Progress.OnProgress += progressView.DoProgress;
                errorContainer.Controls.Add(progressView);

                try
                {
                    DarkSoulsFile.Save();
                    RadMessageBox.Show("The save file was written.", "Saved", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                catch (Exception fileException)
                {
                    RadMessageBox.Show(fileException.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                // Runs after both success and failure, since the catch does not rethrow.
                errorContainer.Controls.Clear();
                errorContainer.Controls.Add(previousView);
            }
        }

        /// <summary>
        /// Only hides the file tiles and notifies listeners; DarkSoulsFile itself stays assigned.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows a SlotSelector for the loaded file in the content panel and highlights the slot
        /// tile.
        /// </summary>
        private void slotButton_Click(object sender, EventArgs e)
        {
            if (DarkSoulsFile == null || DarkSoulsFile.Slots.Length == 0)
            {
                slotTile.Enabled = false;
                return;
            }

            TileHighlighter.Highlight(slotTile, panorama, Color.White);
            SlotSelector selector = new SlotSelector();
            // A new selector is built on every click, each wired to SlotChanged.
            selector.OnSlotSelected += SlotChanged;
            selector.Dock = DockStyle.Fill;
            selector.SaveFile = DarkSoulsFile;
            errorContainer.Controls.Clear();
            errorContainer.Controls.Add(selector);
        }

        /// <summary>
        /// Public so other code can close the file; the load paths also call it before loading.
        /// </summary>
        public void Close()
        {
            saveTile.Visibility = ElementVisibility.Collapsed;
            slotTile.Visibility = ElementVisibility.Collapsed;
            closeTile.Visibility = ElementVisibility.Collapsed;

            if (errorContainer.Controls.Count > 0)
            {
                // Only the slot selector is removed; a progress view or an FTP or USB page in the
                // panel stays.
                if (errorContainer.Controls[0].GetType() == typeof(SlotSelector))
                {
                    errorContainer.Controls.Clear();
                }
            }

            if (OnMainFileChange != null)
            {
                // Raised even when no file has been loaded yet, with a null sender in that case.
                OnMainFileChange(DarkSoulsFile, FileAction.Closed);
            }
        }

        #region Ftp

        /// <summary>
        /// Shows the FTP page after the same busy and resource checks as a load; the file itself is
        /// loaded later through ftpControl_OnFinish.
        /// </summary>
        private void ftpButton_Click(object sender, EventArgs e)
        {
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            string resourceFile1 = Application.StartupPath + "\\Data\\resource1.dat";
            string resourceFile2 = Application.StartupPath + "\\Data\\resource2.dat";
            if (!File.Exists(resourceFile1) || !File.Exists(resourceFile2))
            {
                RadMessageBox.Show("Required resource files are missing.", "Missing Resources", MessageBoxButtons.OK, RadMessageIcon.Error);
                if (OnResourceCheck != null)
                {
                    OnResourceCheck();
                }
            }
            else
            {
                TileHighlighter.Highlight(ftpTile, panorama, Color.White);
                // Layout is suspended while the panel's child is swapped and resumed without an
                // immediate layout, then PerformLayout lays out the whole control once.
                errorContainer.SuspendLayout();
                errorContainer.Controls.Clear();

                // Created once and reused, so OnFinish gets a single subscription.
                if (FTPPage == null)
                {
                    FTPPage = new FTPControl
                    {
                        Dock = DockStyle.Fill
                    };

                    FTPPage.OnFinish += ftpControl_OnFinish;
                }

                errorContainer.Controls.Add(FTPPage);
                errorContainer.ResumeLayout(false);
                this.PerformLayout();

                FTPPage.ResetData(true);
            }
        }

        /// <summary>
        /// This handler is shared by FTP and USB. When isFtp is true the sender is read as an
        /// FTPSaveInfo; otherwise it is read as a NorveTor.Fatx.FileEntry.
        /// </summary>
        private void ftpControl_OnFinish(object sender, bool isFtp)
        {
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            string resourceFile1 = Application.StartupPath + "\\Data\\resource1.dat";
            string resourceFile2 = Application.StartupPath + "\\Data\\resource2.dat";
            if (!File.Exists(resourceFile1) || !File.Exists(resourceFile2))
            {
                RadMessageBox.Show("Required resource files are missing.", "Missing Resources", MessageBoxButtons.OK, RadMessageIcon.Error);
                if (OnResourceCheck != null)
                {
                    OnResourceCheck();
                }
            }
            else
            {
                // Close runs before the source is read, so the old file's tiles are hidden even if
                // the new load fails.
                Close();

                try
                {
                    Working = true;

                    if (isFtp)
                    {
                        // Worked example with a folder entry named MySave: LocalPath becomes
                        // StartupPath plus \Temp\ and the load path StartupPath plus \Temp\MySave;
                        // a single file ends with both set to StartupPath plus \Temp\SAVEDATA.
                        string localPath = Application.StartupPath + "\\Temp\\";
                        var ftpSave = sender as SaveStuff.FTPSaveInfo;

                        // Any other sender type ends the method here with no load.
                        if (ftpSave == null)
                        {
                            return;
                        }

                        if (ftpSave.IsFolder)
                        {
                            ftpSave.LocalPath = localPath;
                            localPath = localPath + ftpSave.Name;
                        }
                        else
                        {
                            localPath = localPath + "SAVEDATA";
                            ftpSave.LocalPath = localPath;
                        }

                        errorContainer.Controls.Clear();
                        Progressview progressView = new Progressview { Dock = DockStyle.Fill };
                        Progressor progressor = new Progressor();
                        progressor.OnProgress += progressView.DoProgress;
                        errorContainer.Controls.Add(progressView);

                        // This constructor takes the FTP entry along with the local path worked
                        // out above.
                        DarkSoulsFile = new SaveStuff.MainFile(ftpSave, localPath, resourceFile1, resourceFile2, progressor);
                    }
                    else
                    {
                        // Unlike the FTP branch, listeners hear Loaded with the previous file
                        // before the USB entry is read.
                        if (OnMainFileChange != null)
                        {
                            OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                        }

                        errorContainer.Controls.Clear();
                        Progressview progressView = new Progressview { Dock = DockStyle.Fill };
                        Progressor progressor = new Progressor();
                        progressor.OnProgress += progressView.DoProgress;
                        errorContainer.Controls.Add(progressView);

                        // The sender is cast with as, so a sender of another type reaches MainFile
                        // as null.
                        DarkSoulsFile = new SaveStuff.MainFile(sender as NorveTor.Fatx.FileEntry, resourceFile1, resourceFile2, progressor);
                    }

                    errorContainer.Controls.Clear();
                    // Set after the panel is cleared, for either source, with the same snapshot of
                    // handlers as in the other load paths.
                    DarkSoulsFile.FileActionHandler = OnMainFileChange;

                    if (DarkSoulsFile.Slots.Length == 0)
                    {
                        RadMessageBox.Show("No characters were found in the transferred save.", "Save File", MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                    else
                    {
                        saveTile.Visibility = ElementVisibility.Visible;
                        slotTile.Visibility = ElementVisibility.Visible;
                        closeTile.Visibility = ElementVisibility.Visible;
                        slotTile.PerformClick();

                        if (OnMainFileChange != null)
                        {
                            OnMainFileChange(DarkSoulsFile, FileAction.Loaded);
                        }
                    }

                    Working = false;
                }
                catch (Exception exception)
                {
                    // Unlike the local loads, no earlier view is restored, so the panel is left
                    // empty after a failure.
                    Working = false;
                    errorContainer.Controls.Clear();
                    RadMessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }

        #endregion Ftp

        #region Usb

        /// <summary>
        /// Shows the USB page; the resource check is skipped here and made by ftpControl_OnFinish
        /// before loading.
        /// </summary>
        private void USBButton_Click(object sender, EventArgs e)
        {
            if (Working) return;

            if (MainForm.Mainpage != null)
            {
                if (MainForm.Mainpage.ShowingProgress)
                {
                    RadMessageBox.Show(Program.CurrentProgram.Lang.Operation_Not_Complete, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    if (DarkSoulsFile.Progress.IsWorking)
                    {
                        RadMessageBox.Show(Program.CurrentProgram.Lang.File_Must_Be_Closed, Program.CurrentProgram.Lang.Title_Op_Not_Complete, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return;
                    }
                }
            }

            TileHighlighter.Highlight(usbTile, panorama, Color.White);
            errorContainer.SuspendLayout();
            errorContainer.Controls.Clear();

            if (UsbPage == null)
            {
                // Created once; its progress goes to UsbPage_OnProgress and its finish reaches the
                // handler shared with FTP.
                UsbPage = new USBManager();
                UsbPage.OnProgress += UsbPage_OnProgress;
                UsbPage.OnFinish += ftpControl_OnFinish;
            }

            UsbPage.Dock = DockStyle.Fill;
            errorContainer.Controls.Add(UsbPage);
            // The pending layout is run here, so the page fills the panel at once.
            errorContainer.ResumeLayout();
            this.PerformLayout();
        }

        /// <summary>
        /// Relays USB transfer progress through the loaded file's reporter and drops it when no
        /// file is loaded. A fractional percent such as 42.7 is truncated, shown as 42% and passed
        /// as 42, with the byte counts passed unchanged.
        /// </summary>
        private void UsbPage_OnProgress(NorveTor.FTP.FtpTransferInfo info)
        {
            if (DarkSoulsFile != null)
            {
                if (DarkSoulsFile.Progress != null)
                {
                    DarkSoulsFile.Progress.ReportProgress(info.TransferType.ToString() + ": " + ((int)info.Percent).ToString() + "%", (int)info.Percent, info.TransferredBytes, info.TotalBytes);
                }
            }
        }

        #endregion Usb

        /// <summary>
        /// Designer disposal of the components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panorama docks left at 130 pixels and the content panel fills the rest; the panel is
        /// added first, so the panorama is docked before it. The seven rows hold one tile each, in
        /// order open, FTP, USB, folder, save, close, slot, and only the last three start
        /// collapsed.
        /// </summary>
        private void InitializeComponent()
        {
            this.errorContainer = new RadPanel();
            this.panorama = new RadPanorama();
            this.openFileTile = new RadTileElement();
            this.ftpTile = new RadTileElement();
            this.usbTile = new RadTileElement();
            this.folderTile = new RadTileElement();
            this.saveTile = new RadTileElement();
            this.closeTile = new RadTileElement();
            this.slotTile = new RadTileElement();
            ((ISupportInitialize)(this.errorContainer)).BeginInit();
            ((ISupportInitialize)(this.panorama)).BeginInit();
            this.SuspendLayout();
            // 
            // errorContainer
            // 
            this.errorContainer.Dock = DockStyle.Fill;
            this.errorContainer.Location = new Point(130, 0);
            this.errorContainer.Name = "errorContainer";
            this.errorContainer.Size = new Size(470, 450);
            this.errorContainer.TabIndex = 1;
            this.errorContainer.Text = "";
            // 
            // panorama
            // 
            this.panorama.AllowDragDrop = false;
            this.panorama.AutoArrangeNewTiles = true;
            this.panorama.CellSize = new Size(120, 60);
            this.panorama.Dock = DockStyle.Left;
            this.panorama.EnableZooming = false;
            this.panorama.Items.AddRange(new RadItem[] {
                this.openFileTile,
                this.ftpTile,
                this.usbTile,
                this.folderTile,
                this.slotTile,
                this.saveTile,
                this.closeTile});
            this.panorama.Location = new Point(0, 0);
            this.panorama.MouseWheelBehavior = PanoramaMouseWheelBehavior.Scroll;
            this.panorama.Name = "panorama";
            this.panorama.PanoramaElement.TextAlignment = ContentAlignment.MiddleCenter;
            this.panorama.PanoramaElement.DrawFill = false;
            this.panorama.PanoramaElement.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.panorama.RowsCount = 7;
            this.panorama.ScrollBarThickness = 0;
            this.panorama.Size = new Size(130, 450);
            this.panorama.TabIndex = 0;
            this.panorama.Text = "";
            // 
            // openFileTile
            // 
            this.openFileTile.AccessibleDescription = "Open File";
            this.openFileTile.AccessibleName = "Open File";
            this.openFileTile.Name = "openFileTile";
            this.openFileTile.ShowBorder = false;
            this.openFileTile.StretchHorizontally = true;
            this.openFileTile.StretchVertically = true;
            this.openFileTile.Text = "Open File";
            this.openFileTile.TextAlignment = ContentAlignment.BottomCenter;
            this.openFileTile.Visibility = ElementVisibility.Visible;
            this.openFileTile.Click += new EventHandler(this.openFileButton_Click);
            // 
            // ftpTile
            // 
            this.ftpTile.AccessibleDescription = "FTP";
            this.ftpTile.AccessibleName = "FTP";
            this.ftpTile.Name = "ftpTile";
            this.ftpTile.Row = 1;
            this.ftpTile.Text = "FTP";
            this.ftpTile.TextAlignment = ContentAlignment.BottomCenter;
            this.ftpTile.Visibility = ElementVisibility.Visible;
            this.ftpTile.Click += new EventHandler(this.ftpButton_Click);
            // 
            // usbTile
            // 
            this.usbTile.AccessibleDescription = "USB";
            this.usbTile.AccessibleName = "USB";
            this.usbTile.Name = "usbTile";
            this.usbTile.Row = 2;
            this.usbTile.Text = "USB";
            this.usbTile.TextAlignment = ContentAlignment.BottomCenter;
            this.usbTile.Visibility = ElementVisibility.Visible;
            this.usbTile.Click += new EventHandler(this.USBButton_Click);
            // 
            // folderTile
            // 
            this.folderTile.AccessibleDescription = "Open Folder";
            this.folderTile.AccessibleName = "Open Folder";
            this.folderTile.Name = "folderTile";
            this.folderTile.Row = 3;
            this.folderTile.Text = "Open Folder";
            this.folderTile.TextAlignment = ContentAlignment.BottomCenter;
            this.folderTile.Visibility = ElementVisibility.Visible;
            this.folderTile.Click += new EventHandler(this.folderButton_Click);
            // 
            // saveTile
            // 
            this.saveTile.AccessibleDescription = "File";
            this.saveTile.AccessibleName = "File";
            this.saveTile.Name = "saveTile";
            this.saveTile.Row = 4;
            this.saveTile.Text = "Save File";
            this.saveTile.TextAlignment = ContentAlignment.BottomCenter;
            this.saveTile.Visibility = ElementVisibility.Collapsed;
            this.saveTile.Click += new EventHandler(this.saveFileButton_Click);
            // 
            // closeTile
            // 
            this.closeTile.AccessibleDescription = "File";
            this.closeTile.AccessibleName = "File";
            this.closeTile.Name = "closeTile";
            this.closeTile.Row = 5;
            this.closeTile.Text = "Close File";
            this.closeTile.TextAlignment = ContentAlignment.BottomCenter;
            this.closeTile.Visibility = ElementVisibility.Collapsed;
            this.closeTile.Click += new EventHandler(this.closeButton_Click);
            // 
            // slotTile
            // 
            this.slotTile.AccessibleDescription = "Select Character";
            this.slotTile.AccessibleName = "Select Character";
            this.slotTile.Name = "slotTile";
            this.slotTile.Row = 6;
            this.slotTile.Text = "Select Character";
            this.slotTile.TextAlignment = ContentAlignment.BottomCenter;
            this.slotTile.Visibility = ElementVisibility.Collapsed;
            this.slotTile.Click += new EventHandler(this.slotButton_Click);
            // 
            // FileMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.errorContainer);
            this.Controls.Add(this.panorama);
            this.DoubleBuffered = true;
            this.Name = "FileMain";
            this.Size = new Size(600, 450);
            ((ISupportInitialize)(this.errorContainer)).EndInit();
            ((ISupportInitialize)(this.panorama)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
