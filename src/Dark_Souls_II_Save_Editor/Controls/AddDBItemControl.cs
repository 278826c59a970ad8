/*
 * A WinForms user control that gathers a new item's name, description, quantity, type and icon,
 * checks them, and passes a built ItemEntry to subscribers of OnItemAdded. LoadInstance has to run
 * first with a MainFile whose ItemTypes is set. It keeps that file and fills the type list, and
 * the add handler later reads the file's Database and ItemTypes. The name and description boxes
 * hold placeholder text, which is cleared on click and put back on mouse leave when the box is
 * left empty. Adding the entry to the database is left to the event handler.
 */
using Dark_Souls_II_Save_Editor.SaveStuff;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    public class AddDBItemControl : UserControl
    {
        /// <summary>
        /// Raised only after every check passes; with no subscriber attached, no ItemEntry is built
        /// at all.
        /// </summary>
        public event ItemAddedHandler OnItemAdded;
        public delegate void ItemAddedHandler(ItemEntry item);

        private IContainer components = null;
        private RadTextBox txtItemName;
        private PictureBox picItemIcon;
        private RadSpinEditor numQuantity;
        private RadLabel lblQuantity;
        private RadDropDownList cboItemType;
        private RadLabel lblItemType;
        private RadButton butAddItem;
        private RadButton butBrowse;
        private RadPanel pnlItem;
        private Telerik.WinControls.Themes.VisualStudio2012DarkTheme visualStudio2012DarkTheme1;
        private RadThemeManager radThemeManager1;
        private RadTextBox txtItemDesc;

        /// <summary>
        /// Stays null until LoadInstance stores a file; butAddItem_Click reads Database and
        /// ItemTypes through it.
        /// </summary>
        internal MainFile MainInstance { get; private set; }
        public void LoadInstance(MainFile file)
        {
            // Returning here comes before the assignment, so any earlier instance and the existing
            // type list are kept.
            if (file.ItemTypes == null)
                return;
            MainInstance = file;
            this.cboItemType.Items.Clear();
            foreach (var type in MainInstance.ItemTypes)
            {
                // Since && binds tighter than ||, the middle pair is one range test: categories
                // from CATEGORY_ARROWS upward, CATEGORY_SOULS through CATEGORY_RESTOREFP, and
                // CATEGORY_SCROLLSORDERS are all left out.
                if (type.Category >= (uint)ItemType.CATEGORY_ARROWS ||
                    type.Category >= (uint)ItemType.CATEGORY_SOULS &&
                    type.Category <= (uint)ItemType.CATEGORY_RESTOREFP ||
                    type.Category == (uint)ItemType.CATEGORY_SCROLLSORDERS)
                    continue;
                // The ItemTypeInstance is stored as the entry's value, which butAddItem_Click
                // casts back.
                this.cboItemType.Items.Add(new RadListDataItem(type.Type.ToString(), type));
            }
        }
        
        public AddDBItemControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that every child control already exists when the
            // theme is applied.
            ThemeResolutionService.ApplyThemeToControlTree(this, Themes.VisualStudio2012DarkTheme.ThemeName);
        }

        private void txtName_MouseClick(object sender, EventArgs e)
        {
            if (string.Equals(txtItemName.Text, "name"))
            {
                txtItemName.Text = "";
            }
        }
        private void txtName_MouseLeave(object sender, EventArgs e)
        {
            // Replace strips every copy of the placeholder, so text such as "namename" also
            // resets; spaces alone do not count as empty.
            if (string.Equals(txtItemName.Text.Replace("name", ""), ""))
            {
                txtItemName.Text = "name";
            }
        }
        private void txtDesc_MouseClick(object sender, EventArgs e)
        {
            if (string.Equals(txtItemDesc.Text, "Description"))
            {
                txtItemDesc.Text = "";
            }
        }

        private void txtDesc_MouseLeave(object sender, EventArgs e)
        {
            if (string.Equals(txtItemDesc.Text.Replace("Description", ""), ""))
            {
                txtItemDesc.Text = "Description";
            }
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog iconDialog = new OpenFileDialog();
            iconDialog.Filter = "Item Icons(*.png)|*.png";
            iconDialog.Title = "Select Item Icon";
            if (iconDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var image = Image.FromFile(iconDialog.FileName);
                    // The shown 48x48 thumbnail is the image that butAddItem_Click later saves as
                    // PNG.
                    picItemIcon.Image = image.GetThumbnailImage(48, 48, null, IntPtr.Zero);
                }
                catch (Exception exc)
                {
                    // A load failure leaves the previous icon in place.
                    RadMessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }

        private void butAddItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Each check throws, and the catch below shows the message, so a click reports
                // only the first problem found.
                if (string.Equals(this.txtItemName.Text, "name") ||
                    string.IsNullOrEmpty(this.txtItemName.Text))
                    throw new Exception("You must enter a name.");
                if ((numQuantity.Value < 1 || numQuantity.Value > numQuantity.Maximum))
                    throw new Exception("The quantity must be between 1 and " + numQuantity.Maximum + ".");
                if (cboItemType.SelectedIndex == -1)
                    throw new Exception("You must select an item type.");
                if (picItemIcon.Image == null)
                    throw new Exception("You must select an item icon.");
                if (string.Equals(this.txtItemDesc.Text, "Description") ||
                    string.IsNullOrEmpty(this.txtItemDesc.Text))
                    throw new Exception("Can't leave the name field blank.");

                ItemTypeInstance type = cboItemType.SelectedItem.Value as ItemTypeInstance;
                // This counts items whose ID falls in the inclusive StartID..EndID range. For
                // example, with 100..104 there are five IDs, EndID - StartID is 4, and five items
                // already present (5 > 4) block the add.
                var itemsInRange = MainInstance.Database.Items.Where(t => t.ID >= type.StartID && t.ID <= type.EndID)
                    .Count();
                // The subsection is full when its items take every ID of the type's range.
                if (itemsInRange
                    > type.EndID - type.StartID)
                    throw new Exception("Can't add this item because that particular subsection is at its max size.");
                if (OnItemAdded != null)
                {
                    var item = new ItemEntry();
                    item.Name = this.txtItemName.Text;
                    // MaxCount and Quantity both take the spinner value.
                    item.MaxCount = Convert.ToInt32(numQuantity.Value);
                    item.Quantity = Convert.ToInt32(numQuantity.Value);
                    item.ItemDescription = this.txtItemDesc.Text;
                    // The new index is the current item count, one past the last existing
                    // position.
                    item.Index = (uint)MainInstance.Database.Items.Length;
                    // The stored category is the chosen type's category plus 4, and TypeInstance
                    // is looked up from that shifted value rather than reusing the selected one.
                    item.Category = (cboItemType.SelectedItem.Value as ItemTypeInstance).Category + 4;
                    item.TypeInstance = ItemTypeInstance.FromCategory(MainInstance.ItemTypes, item.Category);
                    // The icon is encoded as PNG into a fresh stream that the entry keeps.
                    item.ImageStream = new MemoryStream();
                    picItemIcon.Image.GetThumbnailImage(48, 48, null, IntPtr.Zero).Save(item.ImageStream, ImageFormat.Png);
                    OnItemAdded(item);
                }
            }
            catch (Exception exc)
            {
                RadMessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the icon docks left inside the panel and the description docks to the
        /// bottom under it. The starting texts "name" and "Description" are the placeholders the
        /// handlers compare against, and the Click events are wired to the MouseClick handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtItemName = new RadTextBox();
            this.numQuantity = new RadSpinEditor();
            this.lblQuantity = new RadLabel();
            this.cboItemType = new RadDropDownList();
            this.lblItemType = new RadLabel();
            this.butAddItem = new RadButton();
            this.butBrowse = new RadButton();
            this.pnlItem = new RadPanel();
            this.picItemIcon = new PictureBox();
            this.visualStudio2012DarkTheme1 = new Telerik.WinControls.Themes.VisualStudio2012DarkTheme();
            this.radThemeManager1 = new RadThemeManager();
            this.txtItemDesc = new RadTextBox();
            ((ISupportInitialize)(this.txtItemName)).BeginInit();
            ((ISupportInitialize)(this.numQuantity)).BeginInit();
            ((ISupportInitialize)(this.lblQuantity)).BeginInit();
            ((ISupportInitialize)(this.cboItemType)).BeginInit();
            ((ISupportInitialize)(this.lblItemType)).BeginInit();
            ((ISupportInitialize)(this.butAddItem)).BeginInit();
            ((ISupportInitialize)(this.butBrowse)).BeginInit();
            ((ISupportInitialize)(this.pnlItem)).BeginInit();
            this.pnlItem.SuspendLayout();
            ((ISupportInitialize)(this.picItemIcon)).BeginInit();
            ((ISupportInitialize)(this.txtItemDesc)).BeginInit();
            this.SuspendLayout();
            // 
            // txtItemName
            // 
            this.txtItemName.Location = new Point(102, 6);
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.Size = new Size(250, 20);
            this.txtItemName.TabIndex = 0;
            this.txtItemName.Text = "name";
            this.txtItemName.ThemeName = "VisualStudio2012Dark";
            this.txtItemName.Click += new EventHandler(this.txtName_MouseClick);
            this.txtItemName.MouseLeave += new EventHandler(this.txtName_MouseLeave);
            // 
            // numQuantity
            // 
            this.numQuantity.Location = new Point(180, 32);
            this.numQuantity.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numQuantity.Name = "numQuantity";
            this.numQuantity.Size = new Size(172, 20);
            this.numQuantity.TabIndex = 2;
            this.numQuantity.TabStop = false;
            this.numQuantity.TextAlignment = HorizontalAlignment.Center;
            this.numQuantity.ThemeName = "VisualStudio2012Dark";
            // 
            // lblQuantity
            // 
            this.lblQuantity.AutoSize = false;
            this.lblQuantity.Location = new Point(102, 32);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new Size(70, 18);
            this.lblQuantity.TabIndex = 1;
            this.lblQuantity.Text = "Quantity";
            this.lblQuantity.TextAlignment = ContentAlignment.MiddleLeft;
            this.lblQuantity.ThemeName = "VisualStudio2012Dark";
            // 
            // cboItemType
            // 
            this.cboItemType.Location = new Point(180, 58);
            this.cboItemType.Name = "cboItemType";
            this.cboItemType.Size = new Size(172, 20);
            this.cboItemType.TabIndex = 4;
            this.cboItemType.Text = "Select item type";
            this.cboItemType.ThemeName = "VisualStudio2012Dark";
            // 
            // lblItemType
            // 
            this.lblItemType.AutoSize = false;
            this.lblItemType.Location = new Point(102, 58);
            this.lblItemType.Name = "lblItemType";
            this.lblItemType.Size = new Size(70, 18);
            this.lblItemType.TabIndex = 3;
            this.lblItemType.Text = "Item Type";
            this.lblItemType.TextAlignment = ContentAlignment.MiddleLeft;
            this.lblItemType.ThemeName = "VisualStudio2012Dark";
            // 
            // butAddItem
            // 
            this.butAddItem.BackColor = Color.Transparent;
            this.butAddItem.Location = new Point(232, 96);
            this.butAddItem.Name = "butAddItem";
            this.butAddItem.Size = new Size(120, 24);
            this.butAddItem.TabIndex = 6;
            this.butAddItem.Text = "Add Item";
            this.butAddItem.ThemeName = "VisualStudio2012Dark";
            this.butAddItem.Click += new EventHandler(this.butAddItem_Click);
            // 
            // butBrowse
            // 
            this.butBrowse.Location = new Point(102, 96);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new Size(120, 24);
            this.butBrowse.TabIndex = 5;
            this.butBrowse.Text = "Browse";
            this.butBrowse.ThemeName = "VisualStudio2012Dark";
            this.butBrowse.Click += new EventHandler(this.butBrowse_Click);
            // 
            // pnlItem
            // 
            this.pnlItem.Controls.Add(this.txtItemName);
            this.pnlItem.Controls.Add(this.butBrowse);
            this.pnlItem.Controls.Add(this.picItemIcon);
            this.pnlItem.Controls.Add(this.butAddItem);
            this.pnlItem.Controls.Add(this.numQuantity);
            this.pnlItem.Controls.Add(this.lblItemType);
            this.pnlItem.Controls.Add(this.lblQuantity);
            this.pnlItem.Controls.Add(this.cboItemType);
            this.pnlItem.Dock = DockStyle.Fill;
            this.pnlItem.Location = new Point(0, 0);
            this.pnlItem.Name = "pnlItem";
            this.pnlItem.Size = new Size(360, 130);
            this.pnlItem.TabIndex = 0;
            this.pnlItem.ThemeName = "VisualStudio2012Dark";
            // 
            // picItemIcon
            // 
            this.picItemIcon.Dock = DockStyle.Left;
            this.picItemIcon.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources.DefaultIcon;
            this.picItemIcon.Location = new Point(0, 0);
            this.picItemIcon.Name = "picItemIcon";
            this.picItemIcon.Size = new Size(96, 130);
            this.picItemIcon.SizeMode = PictureBoxSizeMode.Zoom;
            this.picItemIcon.TabIndex = 7;
            this.picItemIcon.TabStop = false;
            // 
            // txtItemDesc
            // 
            this.txtItemDesc.Dock = DockStyle.Bottom;
            this.txtItemDesc.Location = new Point(0, 130);
            this.txtItemDesc.Name = "txtItemDesc";
            this.txtItemDesc.Size = new Size(360, 20);
            this.txtItemDesc.TabIndex = 1;
            this.txtItemDesc.Text = "Description";
            this.txtItemDesc.ThemeName = "VisualStudio2012Dark";
            this.txtItemDesc.Click += new EventHandler(this.txtDesc_MouseClick);
            this.txtItemDesc.MouseLeave += new EventHandler(this.txtDesc_MouseLeave);
            // 
            // AddDBItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.txtItemDesc);
            this.Controls.Add(this.pnlItem);
            this.DoubleBuffered = true;
            this.Name = "AddDBItemControl";
            this.Size = new Size(360, 150);
            ((ISupportInitialize)(this.txtItemName)).EndInit();
            ((ISupportInitialize)(this.numQuantity)).EndInit();
            ((ISupportInitialize)(this.lblQuantity)).EndInit();
            ((ISupportInitialize)(this.cboItemType)).EndInit();
            ((ISupportInitialize)(this.lblItemType)).EndInit();
            ((ISupportInitialize)(this.butAddItem)).EndInit();
            ((ISupportInitialize)(this.butBrowse)).EndInit();
            ((ISupportInitialize)(this.pnlItem)).EndInit();
            this.pnlItem.ResumeLayout(false);
            this.pnlItem.PerformLayout();
            ((ISupportInitialize)(this.picItemIcon)).EndInit();
            ((ISupportInitialize)(this.txtItemDesc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
