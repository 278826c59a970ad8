/*
 * A WinForms user control that lists the entries of a loaded BND4 archive, filters them with a
 * search box, and lets the user export or import a selected entry through a context menu. ViewBNDS
 * adds one list item per matching entry and stores the BndEntry in that item's Tag. The search
 * box's TextChanged handler calls ViewBNDS again with the typed text. The context menu is rebuilt
 * each time it opens, and both of its items share one click handler, which reads the entry back
 * from the selected item's Tag. MainInstance holds the archive listed last and stays null until
 * ViewBNDS is first called.
 */
using Dark_Souls_II_Save_Editor.BND4;
using System.ComponentModel;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class AllObjects : UserControl
    {
        private System.ComponentModel.IContainer components;
        private RadListView radListView1;
        private RadContextMenuManager radContextMenuManager1;
        private RadContextMenu radContextMenu1;
        private RadTextBox radTextBoxControl1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            radListView1 = new global::Telerik.WinControls.UI.RadListView();
            this.radContextMenuManager1 = new global::Telerik.WinControls.UI.RadContextMenuManager();
            radContextMenu1 = new global::Telerik.WinControls.UI.RadContextMenu(this.components);
            radTextBoxControl1 = new global::Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)radListView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radTextBoxControl1).BeginInit();
            SuspendLayout();
            //
            // radListView1
            //
            radListView1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            radListView1.Font = new global::System.Drawing.Font("Segoe UI", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            radListView1.Location = new global::System.Drawing.Point(0, 0);
            radListView1.Name = "radListView1";
            this.radContextMenuManager1.SetRadContextMenu(radListView1, radContextMenu1);
            radListView1.ShowGridLines = true;
            radListView1.ShowNoItemsText = false;
            radListView1.Size = new global::System.Drawing.Size(632, 555);
            radListView1.TabIndex = 0;
            radListView1.ThemeName = Themes.VisualStudio2012DarkTheme.ThemeName;
            //
            // radContextMenu1
            //
            radContextMenu1.ThemeName = Themes.VisualStudio2012DarkTheme.ThemeName;
            radContextMenu1.DropDownOpening += new global::System.ComponentModel.CancelEventHandler(this.RadContextMenu1_Opening);
            //
            // radTextBoxControl1
            //
            radTextBoxControl1.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            radTextBoxControl1.Font = new global::System.Drawing.Font("Segoe UI", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            radTextBoxControl1.Location = new global::System.Drawing.Point(0, 555);
            radTextBoxControl1.Name = "radTextBoxControl1";
            radTextBoxControl1.NullText = "Buscar...";
            radTextBoxControl1.Size = new global::System.Drawing.Size(632, 24);
            radTextBoxControl1.TabIndex = 1;
            radTextBoxControl1.ThemeName = Themes.VisualStudio2012DarkTheme.ThemeName;
            radTextBoxControl1.TextChanged += new global::System.EventHandler(this.RadTextBoxControl1_TextChanged);
            //
            // AllObjects
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(84F, 84F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::System.Drawing.Color.Transparent;
            this.Controls.Add(radListView1);
            this.Controls.Add(radTextBoxControl1);
            this.DoubleBuffered = true;
            this.Name = "AllObjects";
            this.Size = new global::System.Drawing.Size(632, 579);
            ((System.ComponentModel.ISupportInitialize)radListView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radTextBoxControl1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public AllObjects()
        {
            InitializeComponent();
            // The dark theme is applied to the whole control tree once InitializeComponent has
            // created the child controls.
            ThemeResolutionService.ApplyThemeToControlTree(this, Themes.VisualStudio2012DarkTheme.ThemeName);
        }
        public MainBnd4 MainInstance { get; private set; }
        /// <summary>
        /// Counts calls to ViewBNDS. Each call takes the next number, and its loop stops once the
        /// counter no longer equals that number.
        /// </summary>
        private int listing;
        public void ViewBNDS(MainBnd4 bnd, string filter)
        {
            int call = ++listing;
            radListView1.Items.Clear();
            MainInstance = bnd;
            radListView1.BeginUpdate();
            foreach (BndEntry entry in MainInstance.Files)
            {
                // Keeps the message loop running while long archives are listed; a listing
                // started meanwhile (the search box changed) replaces this one.
                Application.DoEvents();
                if (call != listing)
                    break;
                // Matching ignores case and spaces in both the path and the filter, so a filter of
                // "Map 01" matches a path containing "map01". A null or empty filter keeps every
                // entry.
                if (string.IsNullOrEmpty(filter) || entry.Path.ToLower().Replace(" ", "").Contains(filter.ToLower().Replace(" ", "")))
                {
                    ListViewDataItemCollection items = radListView1.Items;
                    ListViewDataItem listItem = new ListViewDataItem(entry.Path);
                    listItem.Tag = entry;
                    items.Add(listItem);
                }
            }
            // This is reached after a break too. When a newer listing runs inside DoEvents, it
            // makes its own BeginUpdate/EndUpdate pair, so the older call's pair still balances.
            radListView1.EndUpdate();
        }
        private void RadTextBoxControl1_TextChanged(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Before a file is loaded there is nothing to list.
            if (MainInstance == null)
                return;
            // Empty or whitespace-only text lists every entry again.
            if (radTextBoxControl1.Text.Replace(" ", "").Length == 0)
            {
                ViewBNDS(MainInstance, null);
                return;
            }
            ViewBNDS(MainInstance, radTextBoxControl1.Text);
        }
        /// <summary>
        /// With no selected item the opening is cancelled and no menu shows. Otherwise the two
        /// items are created again with the same handler.
        /// </summary>
        private void RadContextMenu1_Opening(object sender, CancelEventArgs e)
        {
            radContextMenu1.Items.Clear();
            if (radListView1.SelectedItem == null)
            {
                e.Cancel = true;
                return;
            }
            RadMenuItem radMenuItem = new RadMenuItem();
            radMenuItem.Text = "Export File...";
            radMenuItem.Click += new EventHandler(RadMenuItem_Click);
            radContextMenu1.Items.Add(radMenuItem);
            radMenuItem = new RadMenuItem();
            radMenuItem.Text = "Import File...";
            radMenuItem.Click += new EventHandler(RadMenuItem_Click);
            radContextMenu1.Items.Add(radMenuItem);
        }
        private void RadMenuItem_Click(object sender, EventArgs e)
        {
            if (radListView1.SelectedItem == null)
            {
                return;
            }
            // A selected item whose Tag is not a BndEntry is ignored.
            BndEntry entry = radListView1.SelectedItems[0].Tag as BndEntry;
            if (entry == null)
            {
                return;
            }
            RadMenuItem menuItem = sender as RadMenuItem;
            // The branch is chosen by comparing this text with the one set in
            // RadContextMenu1_Opening. Any other text takes the import branch.
            if (menuItem.Text == "Export File...")
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = entry.Path;
                saveFileDialog.Title = "Export File...";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    bool saved = false;
                    // File.Create overwrites an existing file. The finally block closes the stream
                    // even if Save throws, and it does so before any result message is shown.
                    FileStream fileStream = File.Create(saveFileDialog.FileName);
                    try
                    {
                        saved = entry.Save(fileStream);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                    }
                    if (saved)
                    {
                        RadMessageBox.Show(entry.Path + " exported successfully.", "Done", MessageBoxButtons.OK, RadMessageIcon.Info);
                        return;
                    }
                    RadMessageBox.Show("Unknown error while exporting " + entry.Path, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
            }
            else
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.FileName = entry.Path;
                openFileDialog.Title = "Import File...";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    bool loaded = false;
                    // Only a file whose byte length equals entry.Size is accepted. For example, an
                    // entry of 4096 bytes rejects a 4000-byte file before any bytes are read.
                    if (new FileInfo(openFileDialog.FileName).Length != entry.Size)
                    {
                        RadMessageBox.Show("The file size does not match " + entry.Path, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                        return;
                    }
                    loaded = entry.Load(File.ReadAllBytes(openFileDialog.FileName));
                    if (loaded)
                    {
                        RadMessageBox.Show(entry.Path + " imported successfully.", "Done", MessageBoxButtons.OK, RadMessageIcon.Info);
                        return;
                    }
                    RadMessageBox.Show("Unknown error while importing " + entry.Path, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }
        /// <summary>
        /// Disposing components also releases the context menu, because it was created with that
        /// container.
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
    }
}
