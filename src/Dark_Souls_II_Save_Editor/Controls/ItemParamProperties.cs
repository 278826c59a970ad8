/*
 * A WinForms user control that shows one item: a split container holds name, game and kind labels
 * in one panel and a property grid in the other. The constructor builds the layout once.
 * SetProperties then fills the labels from the item and shows the separate data object in the
 * grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using App.Holders;
using Dark_Souls_II_Save_Editor.SaveStuff;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class ItemParamProperties : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private RadSplitContainer radSplitContainer1;
        private SplitPanel splitPanel1;
        private SplitPanel splitPanel2;
        private RadLabel typeLabel;
        private RadLabel kindLabel;
        private RadPropertyGrid radPropertyGrid1;
        private RadLabel nameLabel;

        public ItemParamProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The data object is shown only when item is non-null. A null item clears the grid and
        /// blanks the labels, whatever data holds.
        /// </summary>
        public void SetProperties(ItemEntry item, Object data)
        {
            if (item == null)
            {
                this.radPropertyGrid1.SelectedObject = null;
                this.kindLabel.Text = "<none>";
                this.typeLabel.Text = "";
                this.nameLabel.Text = "";
            }
            else
            {
                this.kindLabel.Text = item.IsWeapon ? "Weapon" : "Item";
                this.radPropertyGrid1.SelectedObject = data;

                this.typeLabel.Text = item.GetGame();
                this.nameLabel.Text = item.Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every size, position, name and flag is read by offset from ResourceReader or
        /// StringTable. BeginInit and SuspendLayout come before the settings, and EndInit and
        /// ResumeLayout after, so they apply as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.radSplitContainer1 = new RadSplitContainer();
            this.splitPanel1 = new SplitPanel();
            this.nameLabel = new RadLabel();
            this.typeLabel = new RadLabel();
            this.kindLabel = new RadLabel();
            this.splitPanel2 = new SplitPanel();
            this.radPropertyGrid1 = new RadPropertyGrid();
            ((ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((ISupportInitialize)(this.nameLabel)).BeginInit();
            ((ISupportInitialize)(this.typeLabel)).BeginInit();
            ((ISupportInitialize)(this.kindLabel)).BeginInit();
            ((ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((ISupportInitialize)(this.radPropertyGrid1)).BeginInit();
            this.SuspendLayout();

            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = (DockStyle)ResourceReader.ReadInt32(7280);
            this.radSplitContainer1.Location = new Point(ResourceReader.ReadInt32(7284), ResourceReader.ReadInt32(7288));
            this.radSplitContainer1.Name = StringTable.ReadString(6729);
            this.radSplitContainer1.Orientation = (Orientation)ResourceReader.ReadInt32(7292);
            this.radSplitContainer1.RootElement.MinSize = new Size(ResourceReader.ReadInt32(7296), ResourceReader.ReadInt32(7300));
            this.radSplitContainer1.Size = new Size(ResourceReader.ReadInt32(7304), ResourceReader.ReadInt32(7308));
            this.radSplitContainer1.TabIndex = ResourceReader.ReadInt32(7312);
            this.radSplitContainer1.TabStop = ResourceReader.ReadInt32(7316) != 0;
            this.radSplitContainer1.Text = StringTable.ReadString(6729);
            this.radSplitContainer1.ThemeName = StringTable.ReadString(625);

            this.splitPanel1.Controls.Add(this.nameLabel);
            this.splitPanel1.Controls.Add(this.typeLabel);
            this.splitPanel1.Controls.Add(this.kindLabel);
            this.splitPanel1.Location = new Point(ResourceReader.ReadInt32(7320), ResourceReader.ReadInt32(7324));
            this.splitPanel1.Name = StringTable.ReadString(6766);
            this.splitPanel1.RootElement.MinSize = new Size(ResourceReader.ReadInt32(7328), ResourceReader.ReadInt32(7332));
            this.splitPanel1.Size = new Size(ResourceReader.ReadInt32(7336), ResourceReader.ReadInt32(7340));
            this.splitPanel1.SizeInfo.AutoSizeScale = new SizeF(ResourceReader.ReadSingle(7344), ResourceReader.ReadSingle(7348));
            this.splitPanel1.SizeInfo.SplitterCorrection = new Size(ResourceReader.ReadInt32(7352), ResourceReader.ReadInt32(7356));
            this.splitPanel1.TabIndex = ResourceReader.ReadInt32(7360);
            this.splitPanel1.TabStop = ResourceReader.ReadInt32(7364) != 0;
            this.splitPanel1.Text = StringTable.ReadString(6766);
            this.splitPanel1.ThemeName = StringTable.ReadString(625);

            this.nameLabel.AutoScroll = ResourceReader.ReadInt32(7368) != 0;
            this.nameLabel.AutoSize = ResourceReader.ReadInt32(7372) != 0;
            this.nameLabel.Dock = (DockStyle)ResourceReader.ReadInt32(7376);
            this.nameLabel.Location = new Point(ResourceReader.ReadInt32(7380), ResourceReader.ReadInt32(7384));
            this.nameLabel.Name = StringTable.ReadString(8391);
            this.nameLabel.Size = new Size(ResourceReader.ReadInt32(7388), ResourceReader.ReadInt32(7392));
            this.nameLabel.TabIndex = ResourceReader.ReadInt32(7396);
            this.nameLabel.ThemeName = StringTable.ReadString(625);

            this.typeLabel.AutoSize = ResourceReader.ReadInt32(7400) != 0;
            this.typeLabel.Dock = (DockStyle)ResourceReader.ReadInt32(7404);
            this.typeLabel.Font = new Font(StringTable.ReadString(1410), ResourceReader.ReadSingle(7408), (FontStyle)ResourceReader.ReadInt32(7412), (GraphicsUnit)ResourceReader.ReadInt32(7416), (byte)ResourceReader.ReadInt32(7420));
            this.typeLabel.Location = new Point(ResourceReader.ReadInt32(7424), ResourceReader.ReadInt32(7428));
            this.typeLabel.Name = StringTable.ReadString(8418);
            this.typeLabel.Size = new Size(ResourceReader.ReadInt32(7432), ResourceReader.ReadInt32(7436));
            this.typeLabel.TabIndex = ResourceReader.ReadInt32(7440);
            this.typeLabel.ThemeName = StringTable.ReadString(625);

            this.kindLabel.AutoSize = ResourceReader.ReadInt32(7444) != 0;
            this.kindLabel.Dock = (DockStyle)ResourceReader.ReadInt32(7448);
            this.kindLabel.Font = new Font(StringTable.ReadString(1410), ResourceReader.ReadSingle(7452), (FontStyle)ResourceReader.ReadInt32(7456), (GraphicsUnit)ResourceReader.ReadInt32(7460), (byte)ResourceReader.ReadInt32(7464));
            this.kindLabel.Location = new Point(ResourceReader.ReadInt32(7468), ResourceReader.ReadInt32(7472));
            this.kindLabel.Name = StringTable.ReadString(916);
            this.kindLabel.Size = new Size(ResourceReader.ReadInt32(7476), ResourceReader.ReadInt32(7480));
            this.kindLabel.TabIndex = ResourceReader.ReadInt32(7484);
            this.kindLabel.ThemeName = StringTable.ReadString(625);

            this.splitPanel2.Controls.Add(this.radPropertyGrid1);
            this.splitPanel2.Location = new Point(ResourceReader.ReadInt32(7488), ResourceReader.ReadInt32(7492));
            this.splitPanel2.Name = StringTable.ReadString(6947);
            this.splitPanel2.RootElement.MinSize = new Size(ResourceReader.ReadInt32(7496), ResourceReader.ReadInt32(7500));
            this.splitPanel2.Size = new Size(ResourceReader.ReadInt32(7504), ResourceReader.ReadInt32(7508));
            this.splitPanel2.SizeInfo.AutoSizeScale = new SizeF(ResourceReader.ReadSingle(7512), ResourceReader.ReadSingle(7516));
            this.splitPanel2.SizeInfo.SplitterCorrection = new Size(ResourceReader.ReadInt32(7520), ResourceReader.ReadInt32(7524));
            this.splitPanel2.TabIndex = ResourceReader.ReadInt32(7528);
            this.splitPanel2.TabStop = ResourceReader.ReadInt32(7532) != 0;
            this.splitPanel2.Text = StringTable.ReadString(6947);
            this.splitPanel2.ThemeName = StringTable.ReadString(625);

            this.radPropertyGrid1.AutoSize = ResourceReader.ReadInt32(7536) != 0;
            this.radPropertyGrid1.Dock = (DockStyle)ResourceReader.ReadInt32(7540);
            this.radPropertyGrid1.HelpBarHeight = ResourceReader.ReadSingle(7544);
            this.radPropertyGrid1.ItemHeight = ResourceReader.ReadInt32(7548);
            this.radPropertyGrid1.ItemIndent = ResourceReader.ReadInt32(7552);
            this.radPropertyGrid1.Location = new Point(ResourceReader.ReadInt32(7556), ResourceReader.ReadInt32(7560));
            this.radPropertyGrid1.Name = StringTable.ReadString(8445);
            this.radPropertyGrid1.PropertySort = (PropertySort)ResourceReader.ReadInt32(7564);
            this.radPropertyGrid1.Size = new Size(ResourceReader.ReadInt32(7568), ResourceReader.ReadInt32(7572));
            this.radPropertyGrid1.TabIndex = ResourceReader.ReadInt32(7576);
            this.radPropertyGrid1.ThemeName = StringTable.ReadString(625);
            this.radPropertyGrid1.ToolbarVisible = ResourceReader.ReadInt32(7580) != 0;

            this.AutoScaleDimensions = new SizeF(ResourceReader.ReadSingle(7584), ResourceReader.ReadSingle(7588));
            this.AutoScaleMode = (AutoScaleMode)ResourceReader.ReadInt32(7592);
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.radSplitContainer1);
            this.DoubleBuffered = ResourceReader.ReadInt32(7596) != 0;
            this.Name = StringTable.ReadString(8464);
            this.Size = new Size(ResourceReader.ReadInt32(7600), ResourceReader.ReadInt32(7604));
            ((ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(ResourceReader.ReadInt32(7608) != 0);
            ((ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(ResourceReader.ReadInt32(7612) != 0);
            ((ISupportInitialize)(this.nameLabel)).EndInit();
            ((ISupportInitialize)(this.typeLabel)).EndInit();
            ((ISupportInitialize)(this.kindLabel)).EndInit();
            ((ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(ResourceReader.ReadInt32(7616) != 0);
            ((ISupportInitialize)(this.radPropertyGrid1)).EndInit();
            this.ResumeLayout(ResourceReader.ReadInt32(7620) != 0);
        }
    }
}
