/*
 * Displays one spell's name, ID and icon with editable uses-left, required-level and slot
 * spinners, plus a read-only grid of its effects. SetSpellParam loads a SpellParameter and its
 * ItemEntry into the controls, and the spinners' ValueChanged handlers write edits back into that
 * same SpellParameter. The shared Instance field is cleared during loading so that the handlers
 * ignore the control updates SetSpellParam makes itself. Visibility and several grid options come
 * from integer flags read through ResourceReader, where nonzero means true.
 */
namespace Dark_Souls_II_Save_Editor.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using App.Holders;
    using Dark_Souls_II_Save_Editor.Parameters;
    using Dark_Souls_II_Save_Editor.SaveStuff;

    /// <seealso cref="System.Windows.Forms.UserControl" />
    public class SpellProperties : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components;
        private RadLabel lblName;
        private PictureBox picIcon;
        private RadPanel pan1;
        private RadLabel lbIdentifier;
        /// <summary>
        /// Spinner labelled "Uses Left", with a maximum of 999 set in InitializeComponent.
        /// </summary>
        private RadSpinEditor Quantity;
        private RadLabel lblQuantity;
        /// <summary>
        /// Spinner labelled "Required Level", with a maximum of 255.
        /// </summary>
        private RadSpinEditor Level;
        private RadLabel lblLevel;
        /// <summary>
        /// Spinner labelled as the slot, with a maximum of 255.
        /// </summary>
        private RadSpinEditor Index;
        private RadLabel lblIndex;
        private RadGroupBox groupSpells;
        /// <summary>
        /// Shows the loaded spell's Effects collection; its master template is read-only.
        /// </summary>
        private RadGridView grid;
        private RadPanel pan2;
        private RadPanel panSeperate;
        /// <summary>
        /// The spell being edited, or null before the first load and while a load is in progress;
        /// every ValueChanged handler returns early while it is null.
        /// </summary>
        private SpellParameter instance;
        /// <summary>
        /// Initializes a new instance of the <see cref="SpellProperties"/> class.
        /// </summary>
        public SpellProperties()
        {
            InitializeComponent();
            this.Visible = ResourceReader.ReadInt32(8988) != 0;
        }
        #region Properties
        /// <value>
        /// The instance.
        /// </value>
        public SpellParameter Instance
        {
            get { return instance; }
            // The setter is private, so only SetSpellParam can change which spell receives edits.
            private set{ instance = value; }
        }
        #endregion Properties
        #region Functions
        /// <summary>
        /// Sets the spell parameter.
        /// </summary>
        /// <param name="spell">The spell.</param>
        /// <param name="entry">The entry.</param>
        public void SetSpellParam(SpellParameter spell, ItemEntry entry)
        {
            // Each spinner assignment below raises ValueChanged, and clearing Instance first makes
            // those handlers return early, so the previously shown spell never receives the new
            // spell's values.
            this.Instance = null;
            lblName.Text = entry.Name;
            lbIdentifier.Text = entry.ID.ToString();
            picIcon.Image = ImageUtilities.ImageFromBytes(entry, ResourceReader.ReadInt32(8504) != 0);

            Quantity.Value = Convert.ToDecimal(spell.Quantity);
            Level.Value = Convert.ToDecimal(spell.Level);
            Index.Value = Convert.ToDecimal(spell.Index);

            // Binding replaces the effects list of any previously shown spell.
            grid.DataSource = spell.Effects;
            // This is set last so that only edits made after loading reach spell.
            this.Instance = spell;
        }
        #endregion FUnctions
        #region Events
        /// <summary>
        /// Handles the ValueChanging event of the grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ValueChangingEventArgs"/> instance containing the event data.</param>
        private void grid_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            // Convert.ToInt16 turns a null value into 0 and throws for text that is not numeric or
            // for numbers outside the Int16 range.
            if (Convert.ToInt16(e.NewValue) > ResourceReader.ReadInt32(8508))
            {
                // Cancellation is applied only above the threshold, and only when the flag read
                // from resources is nonzero.
                e.Cancel = ResourceReader.ReadInt32(8512) != 0;
            }
        }
        /// <summary>
        /// Handles the Load event of the SpellProperties control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpellProperties_Load(object sender, EventArgs e)
        {
            Program.ItemSelect.Prepare();
            Program.HandleIControl(this);
        }
        /// <summary>
        /// Handles the ValueChanged event of the Level control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Level_ValueChanged(object sender, EventArgs e)
        {
            // Null while a spell is being loaded, so the value is only shown and not stored.
            if (this.Instance == null)
            {
                return;
            }

            // The spinner's maximum of 255 keeps the value inside Int16, so a value such as 42 is
            // stored as 42.
            this.Instance.Level = Convert.ToInt16(Level.Value);
        }
        /// <summary>
        /// Handles the ValueChanged event of the Quantity control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Quantity_ValueChanged(object sender, EventArgs e)
        {
            if (this.Instance == null)
            {
                return;
            }

            // The maximum of 999 also fits in Int16.
            this.Instance.Quantity = Convert.ToInt16(Quantity.Value);
        }
        /// <summary>
        /// Handles the ValueChanged event of the Index control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Index_ValueChanged(object sender, EventArgs e)
        {
            if (this.Instance == null)
            {
                return;
            }

            // Index is converted to Int32, whereas Level and Quantity are converted to Int16.
            this.Instance.Index = Convert.ToInt32(Index.Value);
        }
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call and not during
            // finalization; the base call runs in both cases.
            if (disposing)
                if (components != null) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion Events
        #region Designer
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupSpells = new Telerik.WinControls.UI.RadGroupBox();
            this.grid = new Telerik.WinControls.UI.RadGridView();
            this.lblName = new Telerik.WinControls.UI.RadLabel();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.pan1 = new Telerik.WinControls.UI.RadPanel();
            this.lbIdentifier = new Telerik.WinControls.UI.RadLabel();
            this.lblIndex = new Telerik.WinControls.UI.RadLabel();
            this.Index = new Telerik.WinControls.UI.RadSpinEditor();
            this.lblLevel = new Telerik.WinControls.UI.RadLabel();
            this.Level = new Telerik.WinControls.UI.RadSpinEditor();
            this.lblQuantity = new Telerik.WinControls.UI.RadLabel();
            this.Quantity = new Telerik.WinControls.UI.RadSpinEditor();
            this.pan2 = new Telerik.WinControls.UI.RadPanel();
            this.panSeperate = new Telerik.WinControls.UI.RadPanel();

            ((System.ComponentModel.ISupportInitialize)(this.groupSpells)).BeginInit();
            this.groupSpells.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan1)).BeginInit();
            this.pan1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbIdentifier)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this.lblIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Level)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan2)).BeginInit();
            this.pan2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panSeperate)).BeginInit();
            this.panSeperate.SuspendLayout();
            this.SuspendLayout();

            // 
            // groupSpells
            // 
            this.groupSpells.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupSpells.Controls.Add(this.grid);
            this.groupSpells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupSpells.HeaderText = "Spells";
            this.groupSpells.Location = new System.Drawing.Point(482, 3); 
            this.groupSpells.Name = "groupSpells";
            this.groupSpells.Size = new System.Drawing.Size(254, 94);
            this.groupSpells.TabIndex = 28;
            this.groupSpells.Text = "Spells";
            // 
            // grid
            // 
            this.grid.AutoScroll = ResourceReader.ReadInt32(8544) != 0;
            this.grid.AutoSizeRows = ResourceReader.ReadInt32(8548) != 0;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(ResourceReader.ReadInt32(8556), ResourceReader.ReadInt32(8560));
            this.grid.Name = "grid";
            this.grid.MasterTemplate.AllowAddNewRow = ResourceReader.ReadInt32(8564) != 0;
            this.grid.MasterTemplate.AllowCellContextMenu = ResourceReader.ReadInt32(8568) != 0;
            this.grid.MasterTemplate.AllowColumnChooser = ResourceReader.ReadInt32(8572) != 0;
            this.grid.MasterTemplate.AllowColumnHeaderContextMenu = ResourceReader.ReadInt32(8576) != 0;
            this.grid.MasterTemplate.AllowColumnReorder = ResourceReader.ReadInt32(8580) != 0;
            this.grid.MasterTemplate.AllowDeleteRow = ResourceReader.ReadInt32(8584) != 0;
            this.grid.MasterTemplate.AllowDragToGroup = ResourceReader.ReadInt32(8588) != 0;
            this.grid.MasterTemplate.AllowEditRow = ResourceReader.ReadInt32(8592) != 0;
            this.grid.MasterTemplate.AllowRowResize = ResourceReader.ReadInt32(8596) != 0;
            this.grid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.grid.MasterTemplate.ReadOnly = true;
            this.grid.Size = new System.Drawing.Size(252, 92);
            this.grid.TabIndex = 1;
            this.grid.Text = "grid";
            this.grid.ValueChanging += grid_ValueChanging;
            this.lblName.AutoSize = ResourceReader.ReadInt32(8620) != 0;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Location = new System.Drawing.Point(57, 0); 
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(116, 19);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "Rabbit";
            // 
            // picIcon
            // 
            this.picIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.picIcon.Location = new System.Drawing.Point(0, 0);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(57, 56);
            this.picIcon.TabIndex = 10;
            this.picIcon.TabStop = false;
            // 
            // pan1
            this.pan1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan1.Location = new System.Drawing.Point(0, 0);
            this.pan1.Name = "pan1";
            this.pan1.Size = new System.Drawing.Size(173, 56);
            this.pan1.TabIndex = 34;
            this.pan1.Controls.Add(lblName);
            this.pan1.Controls.Add(lbIdentifier);
            this.pan1.Controls.Add(picIcon);
            // 
            // lbIdentifier
            // 
            this.lbIdentifier.AutoSize = ResourceReader.ReadInt32(8700) != 0;
            this.lbIdentifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbIdentifier.Location = new Point(57,19);
            this.lbIdentifier.Name = "lbIdentifier";
            this.lbIdentifier.Size = new System.Drawing.Size(116, 37);
            this.lbIdentifier.TabIndex = 10;

            this.lbIdentifier.Text = "Rabbit";
            // 
            // lblIndex
            // 
            this.lblIndex.Location = new System.Drawing.Point(5, 5);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(87, 19);
            this.lblIndex.TabIndex = 13;
            this.lblIndex.Text = "Slot (0-255):";
            // 
            // Index
            // 
            this.Index.Location = new System.Drawing.Point(5, 30);
            this.Index.Name = "Index";
            this.Index.Size = new System.Drawing.Size(65, 20);
            this.Index.TabIndex = 14;
            this.Index.TabStop = ResourceReader.ReadInt32(8780) != 0;
            int[] indexMaximumBits = new int[4];
            indexMaximumBits[0] = 255;
            this.Index.ValueChanged += Index_ValueChanged;
            this.Index.Maximum = new decimal(indexMaximumBits);
            // 
            // lblLevel
            // 
            this.lblLevel.Location = new System.Drawing.Point(5, 1);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(99, 19);
            this.lblLevel.TabIndex = 15;
            this.lblLevel.Text = "Required Level:";
            // 
            // Level
            // 
            this.Level.Location = new System.Drawing.Point(5, 40);
            this.Level.Name = "Level";
            this.Level.Size = new System.Drawing.Size(65, 20);
            this.Level.TabIndex = 16;
            this.Level.TabStop = ResourceReader.ReadInt32(8836) != 0;
            int[] levelMaximumBits = new int[4];
            levelMaximumBits[0] = 255;
            this.Level.Maximum = new decimal(levelMaximumBits);
            this.Level.ValueChanged += Level_ValueChanged;
            // 
            // lblQuantity
            // 
            this.lblQuantity.Location = new System.Drawing.Point(5, 2);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(63, 19);
            this.lblQuantity.TabIndex = 17;
            this.lblQuantity.Text = "Uses Left:";
            // 
            // Quantity
            // 
            this.Quantity.Location = new System.Drawing.Point(5, 50);
            this.Quantity.Name = "Quantity";
            this.Quantity.Size = new System.Drawing.Size(65, 20);
            this.Quantity.TabIndex = 18;
            this.Quantity.TabStop = ResourceReader.ReadInt32(8892) != 0;
            int[] quantityMaximumBits = new int[4];
            quantityMaximumBits[0] = 999;
            this.Quantity.Maximum = new decimal(quantityMaximumBits);
            this.Quantity.ValueChanged += Quantity_ValueChanged;
            // 
            // pan2
            this.pan2.Controls.Add(this.groupSpells);
            this.pan2.Controls.Add(panSeperate);
            this.pan2.Dock = System.Windows.Forms.DockStyle.Left;
            this.pan2.Location = new System.Drawing.Point(74, 110);
            this.pan2.Name = "pan2";
            this.pan2.Size = new System.Drawing.Size(75, 60);
            this.pan2.TabIndex = 35;
            // 
            // panSeperate
            // 
            this.panSeperate.Controls.Add(lblQuantity);
            this.panSeperate.Controls.Add(lblLevel);
            this.panSeperate.Controls.Add(lblIndex);
            this.panSeperate.Controls.Add(Level);
            this.panSeperate.Controls.Add(Index);
            this.panSeperate.Controls.Add(Quantity);
            this.panSeperate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSeperate.Location = new System.Drawing.Point(0, 0);
            this.panSeperate.Name = "panSeperate";
            this.panSeperate.Size = new System.Drawing.Size(100, 100);
            this.panSeperate.TabIndex = 36;
            // 
            // SpellProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(pan2);
            this.Controls.Add(pan1);
            this.DoubleBuffered = ResourceReader.ReadInt32(8956) != 0;
            this.Name = "SpellProperties";
            this.Size = new System.Drawing.Size(500, 400);
            this.Load += SpellProperties_Load;
            ((System.ComponentModel.ISupportInitialize)(this.groupSpells)).EndInit();
            this.groupSpells.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan1)).EndInit();
            this.pan1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbIdentifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Level)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan2)).EndInit();
            this.pan2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panSeperate)).EndInit();
            this.panSeperate.ResumeLayout(false);
            this.panSeperate.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Designer
    }
}
