namespace Dark_Souls_II_Save_Editor.Forms {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dark_Souls_II_Save_Editor.SaveStuff;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Asks how many of an item to keep. OK writes the number into the entry's Quantity (zero
    /// empties the slot) and ends with OK; Cancel leaves the entry as it was.
    /// </summary>
    public class Set_Quantity : RadForm {
        private readonly ItemEntry entry;
        private RadLabel Label_Item;
        private RadSpinEditor Spin_Quantity;
        private RadButton Button_OK;
        private RadButton Button_Cancel;

        public Set_Quantity(ItemEntry entry, ItemTypeInstance type) {
            this.InitializeComponent();
            this.entry = entry;
            this.Label_Item.Text = entry.GetDisplayName(false) + " (" + type.Type + ")";
            // The database's largest count bounds the number; a quantity already past it stays.
            this.Spin_Quantity.Maximum = Math.Max(entry.MaxCount, entry.Quantity);
            // Maximum is set first, so the current quantity is already in range when it becomes
            // Value.
            this.Spin_Quantity.Value = entry.Quantity;
        }

        private void Button_OK_Click(object sender, EventArgs e) {
            // The spinner's Minimum of 0 keeps the stored quantity from going negative.
            this.entry.Quantity = Convert.ToInt32(this.Spin_Quantity.Value);
            // Setting DialogResult on a modal form closes it.
            base.DialogResult = DialogResult.OK;
        }

        private void Button_Cancel_Click(object sender, EventArgs e) {
            base.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent() {
            this.Label_Item = new RadLabel();
            this.Spin_Quantity = new RadSpinEditor();
            this.Button_OK = new RadButton();
            this.Button_Cancel = new RadButton();
            base.SuspendLayout();
            this.Label_Item.AutoSize = false;
            this.Label_Item.Location = new Point(12, 12);
            this.Label_Item.Name = "Label_Item";
            this.Label_Item.Size = new Size(256, 20);
            this.Label_Item.ThemeName = "VisualStudio2012Dark";
            this.Spin_Quantity.Location = new Point(12, 38);
            this.Spin_Quantity.Minimum = 0;
            this.Spin_Quantity.Name = "Spin_Quantity";
            this.Spin_Quantity.Size = new Size(256, 20);
            this.Spin_Quantity.TabIndex = 0;
            this.Spin_Quantity.TextAlignment = HorizontalAlignment.Center;
            this.Spin_Quantity.ThemeName = "VisualStudio2012Dark";
            this.Button_OK.Location = new Point(12, 68);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new Size(120, 24);
            this.Button_OK.TabIndex = 1;
            this.Button_OK.Text = "OK";
            this.Button_OK.ThemeName = "VisualStudio2012Dark";
            this.Button_OK.Click += new EventHandler(this.Button_OK_Click);
            this.Button_Cancel.Location = new Point(148, 68);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new Size(120, 24);
            this.Button_Cancel.TabIndex = 2;
            this.Button_Cancel.Text = "Cancel";
            this.Button_Cancel.ThemeName = "VisualStudio2012Dark";
            this.Button_Cancel.Click += new EventHandler(this.Button_Cancel_Click);
            base.AcceptButton = this.Button_OK;
            base.CancelButton = this.Button_Cancel;
            base.ClientSize = new Size(280, 104);
            base.Controls.Add(this.Label_Item);
            base.Controls.Add(this.Spin_Quantity);
            base.Controls.Add(this.Button_OK);
            base.Controls.Add(this.Button_Cancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "Set_Quantity";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Quantity";
            this.ThemeName = "VisualStudio2012Dark";
            base.ResumeLayout(false);
        }
    }
}
