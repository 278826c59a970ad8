/*
 * Builds the program's help page: a read-only, multiline text box, filled from the control's
 * resources, is placed in a table over a stretched background image, and a dark theme is applied
 * once the layout is built.
 */
namespace Dark_Souls_II_Save_Editor.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dark_Souls_II_Save_Editor;

    public class HelpPage : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tblMainTable;
        /// <summary>
        /// Sits in column 1, row 1 of the table, after the 20-pixel first column and first row, and
        /// is docked to fill that cell.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtHelpBox;

        public HelpPage()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so that the theme also reaches the controls created
            // there.
            Methods.SetTheme(this, Themes.VisualStudio2012DarkTheme);
        }

        private void HelpPage_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        private void HelpPage_Load(object sender, EventArgs e)
        {
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HelpPage));
            this.tblMainTable = new TableLayoutPanel();
            this.txtHelpBox = new Telerik.WinControls.UI.RadTextBox();
            this.tblMainTable.SuspendLayout();
            ((ISupportInitialize)this.txtHelpBox).BeginInit();
            base.SuspendLayout();
            this.tblMainTable.ColumnCount = 3;
            this.tblMainTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tblMainTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tblMainTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tblMainTable.Controls.Add(this.txtHelpBox, 1, 1);
            this.tblMainTable.Dock = DockStyle.Fill;
            this.tblMainTable.Location = new Point(0, 0);
            this.tblMainTable.Name = "tblMainTable";
            this.tblMainTable.RowCount = 3;
            // A 20-pixel top margin like the other margins; 1496 put the help text far below the
            // page.
            this.tblMainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tblMainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tblMainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tblMainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tblMainTable.Size = new Size(632, 0x25f);
            this.tblMainTable.TabIndex = 3;
            this.txtHelpBox.AutoSize = false;
            this.txtHelpBox.Dock = DockStyle.Fill;
            this.txtHelpBox.Font = new Font("Segoe UI", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtHelpBox.Location = new Point(0x19, 0x416);
            this.txtHelpBox.Multiline = true;
            this.txtHelpBox.Name = "txtHelpBox";
            this.txtHelpBox.ReadOnly = true;
            this.txtHelpBox.Size = new Size(0x1e0, 0x23);
            this.txtHelpBox.TabIndex = 2;
            this.txtHelpBox.Text = resources.GetString("txtHelpBox.Text");
            this.txtHelpBox.ThemeName = "VisualStudio2012Dark";
            base.AutoScaleDimensions = new SizeF(10f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackgroundImage = Properties.Resources.PapersNotes;
            base.BackgroundImageLayout = ImageLayout.Stretch;
            base.Controls.Add(this.tblMainTable);
            this.DoubleBuffered = true;
            base.Name = "HelpPage";
            base.Size = new Size(0x278, 0x25f);
            base.Load += new EventHandler(this.HelpPage_Load);
            base.Resize += new EventHandler(this.HelpPage_Resize);
            this.tblMainTable.ResumeLayout(false);
            ((ISupportInitialize)this.txtHelpBox).EndInit();
            base.ResumeLayout(false);
        }
    }
}
