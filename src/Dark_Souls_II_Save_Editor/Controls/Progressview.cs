/*
 * Shows a themed progress bar with a message, laid out in a panel inside a table layout. Callers
 * on any thread report progress through DoProgress, which passes the update to the UI thread when
 * needed.
 */
namespace Dark_Souls_II_Save_Editor.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using App.Holders;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public class Progressview : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private RadPanel radPanel1;
        private RadProgressBar radProgressBar1;

        public Progressview()
        {
            this.InitializeComponent();

            // The theme is applied after InitializeComponent so that it reaches every control that
            // call has created.
            ThemeResolutionService.ApplyThemeToControlTree(this, Themes.VisualStudio2012DarkTheme.ThemeName);
        }

        public void DoProgress(string message, int percent, long current, long max)
        {
            // Caps the value at 99, so 100 or 150 becomes 99 while 40 stays 40; values below zero
            // pass through unchanged.
            percent = percent <= 99 ? percent : 99;

            // From another thread, text and value are set through two separate blocking Invoke
            // calls on the bar's thread.
            if (this.radProgressBar1.InvokeRequired)
            {
                this.radProgressBar1.Invoke((MethodInvoker)delegate
                {
                    this.radProgressBar1.Text = message;
                });

                this.radProgressBar1.Invoke((MethodInvoker)delegate
                {
                    this.radProgressBar1.Value1 = percent;
                });
            }
            else
            {
                this.radProgressBar1.Text = message;
                this.radProgressBar1.Value1 = percent;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout, the names and the font settings are read from ResourceReader and StringTable
        /// by offset rather than written as literals.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.radPanel1 = new RadPanel();
            this.radProgressBar1 = new RadProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.radPanel1).BeginInit();
            this.radPanel1.SuspendLayout();
            ((ISupportInitialize)this.radProgressBar1).BeginInit();
            this.SuspendLayout();

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = ResourceReader.ReadInt32(45464);
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(45468), ResourceReader.ReadSingle(45472)));
            this.tableLayoutPanel1.Controls.Add(this.radPanel1, ResourceReader.ReadInt32(45476), ResourceReader.ReadInt32(45480));
            this.tableLayoutPanel1.Dock = (DockStyle)ResourceReader.ReadInt32(45484);
            this.tableLayoutPanel1.Location = new Point(ResourceReader.ReadInt32(45488), ResourceReader.ReadInt32(45492));
            this.tableLayoutPanel1.Name = StringTable.ReadString(1496);
            this.tableLayoutPanel1.RowCount = ResourceReader.ReadInt32(45496);
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(45500), ResourceReader.ReadSingle(45504)));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(45508), ResourceReader.ReadSingle(45512)));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(45516), ResourceReader.ReadSingle(45520)));
            this.tableLayoutPanel1.Size = new Size(ResourceReader.ReadInt32(45524), ResourceReader.ReadInt32(45528));
            this.tableLayoutPanel1.TabIndex = ResourceReader.ReadInt32(45532);

            // radPanel1
            this.radPanel1.Controls.Add(this.radProgressBar1);
            this.radPanel1.Dock = (DockStyle)ResourceReader.ReadInt32(45536);
            this.radPanel1.Location = new Point(ResourceReader.ReadInt32(45540), ResourceReader.ReadInt32(45544));
            this.radPanel1.Name = StringTable.ReadString(897);
            this.radPanel1.Size = new Size(ResourceReader.ReadInt32(45548), ResourceReader.ReadInt32(45552));
            this.radPanel1.TabIndex = ResourceReader.ReadInt32(45556);
            this.radPanel1.ThemeName = StringTable.ReadString(1377);

            // radProgressBar1
            this.radProgressBar1.Dock = (DockStyle)ResourceReader.ReadInt32(45560);
            this.radProgressBar1.Font = new Font(StringTable.ReadString(1410), ResourceReader.ReadSingle(45564), (FontStyle)ResourceReader.ReadInt32(45568), (GraphicsUnit)ResourceReader.ReadInt32(45572), (byte)ResourceReader.ReadInt32(45576));
            this.radProgressBar1.Location = new Point(ResourceReader.ReadInt32(45580), ResourceReader.ReadInt32(45584));
            this.radProgressBar1.Name = StringTable.ReadString(5310);
            this.radProgressBar1.Size = new Size(ResourceReader.ReadInt32(45588), ResourceReader.ReadInt32(45592));
            this.radProgressBar1.TabIndex = ResourceReader.ReadInt32(45596);
            this.radProgressBar1.ThemeName = StringTable.ReadString(625);

            // Progressview
            this.AutoScaleDimensions = new SizeF(ResourceReader.ReadSingle(45600), ResourceReader.ReadSingle(45604));
            this.AutoScaleMode = (AutoScaleMode)ResourceReader.ReadInt32(45608);
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = ResourceReader.ReadInt32(45612) != 0;
            this.Name = StringTable.ReadString(36144);
            this.Size = new Size(ResourceReader.ReadInt32(45616), ResourceReader.ReadInt32(45620));
            this.tableLayoutPanel1.ResumeLayout(ResourceReader.ReadInt32(45624) != 0);
            ((ISupportInitialize)this.radPanel1).EndInit();
            this.radPanel1.ResumeLayout(ResourceReader.ReadInt32(45628) != 0);
            ((ISupportInitialize)this.radProgressBar1).EndInit();
            this.ResumeLayout(ResourceReader.ReadInt32(45632) != 0);
        }
    }
}
