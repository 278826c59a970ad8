using App.Holders;
using Dark_Souls_II_Save_Editor.SaveStuff;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    /// <summary>
    /// Displays the status of the player (name, souls, level, etc)
    /// </summary>
    public partial class PlayerStatus : UserControl
    {
        private IContainer components;
        private RadLabel HeaderLabel;
        private RadLabel SlotLabel;
        private RadLabel NameLabel;
        private RadLabel InfoLabel1;
        private RadLabel InfoLabel2;
        private RadLabel InfoLabel3;
        private RadLabel InfoLabel4;
        private RadLabel InfoLabel5;
        private RadLabel InfoLabel6;
        private RadLabel InfoLabel7;
        private RadButton ActionButton1;
        private RadButton ActionButton2;
        private RadButton ActionButton3;
        private RadButton ActionButton4;
        private RadButton ActionButton5;
        private RadButton ActionButton6;
        private RadButton ActionButton7;
        private RadButton ActionButton8;
        private RadButton ActionButton9;
        private CommandBarButton CommandButton1;
        private CommandBarButton CommandButton2;
        private CommandBarButton CommandButton3;
        private CommandBarButton CommandButton4;
        private CommandBarButton CommandButton5;
        private RadDropDownList ClassDropDown;
        private RadLabel InfoLabel8;
        private RadLabel InfoLabel9;
        private RadTextBox NameTextBox;
        private RadLabel InfoLabel10;
        private RadDropDownList SlotDropDown;
        private RadLabel InfoLabel11;
        private RadTrackBar LevelTrackBar;
        private RadSpinEditor LevelSpinEditor;
        private RadButton ActionButton10;
        private RadLabel InfoLabel12;
        private RadPanel StatPanel;
        private RadLabel InfoLabel13;
        private RadLabel InfoLabel14;
        private RadLabel InfoLabel15;
        private RadButton ActionButton11;
        internal RadSpinEditor StatSpinEditor1;
        internal RadSpinEditor StatSpinEditor2;
        internal RadSpinEditor StatSpinEditor3;
        internal RadSpinEditor StatSpinEditor4;
        internal RadSpinEditor FirstSpinEditor;
        internal RadSpinEditor SecondSpinEditor;
        internal RadSpinEditor StatSpinEditor7;
        internal RadSpinEditor FourthSpinEditor;
        internal RadSpinEditor FifthSpinEditor;
        internal RadSpinEditor SixthSpinEditor;
        internal RadSpinEditor SeventhSpinEditor;
        internal RadSpinEditor EighthSpinEditor;
        internal RadButton ExtraButton1;
        internal RadButton ExtraButton2;

        public PlayerStatus()
        {
            this.InitializeComponent();

            // Applied after InitializeComponent so that every child control created there receives
            // the theme.
            VisualStudio2012DarkTheme theme = new VisualStudio2012DarkTheme();
            ThemeResolutionService.ApplyThemeToControlTree(this, theme.ThemeName);

            // Items are enum names in declaration order; SetSlot selects the class by matching on
            // these names, so the list text must stay the plain enum name.
            foreach (object c in
                Enum.GetValues(typeof(SaveSlot.Class)))
            {
                this.ClassDropDown.Items.Add(Enum.GetName(typeof(SaveSlot.Class), c));
            }

            this.SlotDropDown.Items.Add(StringTable.ReadString(36122));
            this.SlotDropDown.Items.Add(StringTable.ReadString(36131));
        }

        public SaveSlot UsedSlot { get; private set; }
        public LegitStats Legit { get; private set; }

        public void SetValue(RadSpinEditor editor, decimal value)
        {
            // Clamps only from above: a value of 150 with a Maximum of 99 shows 99, while values
            // within range pass unchanged.
            editor.Value = (value <= editor.Maximum) ? value : editor.Maximum;
        }

        /// <summary>
        /// Loads every field of the slot into the editors, clamping each to its control's maximum.
        /// The slot is stored only after all fields are set.
        /// </summary>
        public void SetSlot(SaveSlot slot)
        {
            try
            {
                this.UsedSlot = null;
                // Built before any editor is set, and handed this control.
                this.Legit = new LegitStats(slot, this);

                this.SetValue(this.EighthSpinEditor, Convert.ToDecimal(slot.SoulsTotal));

                this.SetValue(this.SixthSpinEditor, Convert.ToDecimal(slot.BaseLevel));

                this.SetValue(this.SeventhSpinEditor, Convert.ToDecimal(slot.PlayTimeSeconds));

                this.SetValue(this.StatSpinEditor1, Convert.ToDecimal(slot.Vigor));

                this.SetValue(this.StatSpinEditor2, Convert.ToDecimal(slot.Endurance));

                this.SetValue(this.StatSpinEditor3, Convert.ToDecimal(slot.Vitality));

                this.SetValue(this.StatSpinEditor4, Convert.ToDecimal(slot.Attunement));

                this.SetValue(this.FirstSpinEditor, Convert.ToDecimal(slot.Strength));

                this.SetValue(this.SecondSpinEditor, Convert.ToDecimal(slot.Dexterity));

                this.SetValue(this.StatSpinEditor7, Convert.ToDecimal(slot.Adaptability));

                this.SetValue(this.FourthSpinEditor, Convert.ToDecimal(slot.Intelligence));

                this.SetValue(this.FifthSpinEditor, Convert.ToDecimal(slot.Faith));

                this.NameTextBox.Text = slot.PlayerName;

                // select class
                foreach (RadListDataItem c in this.ClassDropDown.Items)
                {
                    // Compares against the enum name so it lines up with the text added in the
                    // constructor; the loop stops at the first match.
                    if (c.Text == Enum.GetName(typeof(SaveSlot.Class), slot.StartClass))
                    {
                        // The matching item is selected only when the resource value read here is
                        // nonzero.
                        c.Selected = ResourceReader.ReadInt32(43064) != 0;
                        break;
                    }
                }

                // The dropdown holds exactly the two entries added in the constructor, so valid
                // indexes are 0 and 1.
                this.SlotDropDown.SelectedIndex = (sbyte)slot.Sex;

                // The track bar takes a float, so this clamps by hand, the same way SetValue
                // clamps the decimal editors.
                this.LevelTrackBar.Value = ((float)slot.SecondaryLevel > this.LevelTrackBar.Maximum)
                    ? this.LevelTrackBar.Maximum
                    : (float)slot.SecondaryLevel;

                this.SetValue(this.LevelSpinEditor, Convert.ToDecimal(slot.MultiplayMax));

                // Stored last. While UsedSlot is null, the handlers below return early, so filling
                // the editors for any slot neither pins them to their maximum nor writes
                // back.
                this.UsedSlot = slot;
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Once a slot is loaded, this editor's Max button pins it to its Maximum.
        /// </summary>
        private void OnStatSpinEditor1ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StatSpinEditor1.Value = this.StatSpinEditor1.Maximum;
        }

        private void OnStatSpinEditor2ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StatSpinEditor2.Value = this.StatSpinEditor2.Maximum;
        }

        private void OnStatSpinEditor3ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StatSpinEditor3.Value = this.StatSpinEditor3.Maximum;
        }

        private void OnStatSpinEditor4ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StatSpinEditor4.Value = this.StatSpinEditor4.Maximum;
        }

        /// <summary>
        /// Despite the handler number, this one drives FirstSpinEditor, which is loaded from
        /// Strength.
        /// </summary>
        private void OnStatSpinEditor5ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.FirstSpinEditor.Value = this.FirstSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives SecondSpinEditor, which is loaded from Dexterity.
        /// </summary>
        private void OnStatSpinEditor6ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.SecondSpinEditor.Value = this.SecondSpinEditor.Maximum;
        }

        private void OnStatSpinEditor7ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StatSpinEditor7.Value = this.StatSpinEditor7.Maximum;
        }

        /// <summary>
        /// Drives FourthSpinEditor, which is loaded from Intelligence.
        /// </summary>
        private void OnStatSpinEditor8ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.FourthSpinEditor.Value = this.FourthSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives FifthSpinEditor, which is loaded from Faith.
        /// </summary>
        private void OnStatSpinEditor9ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.FifthSpinEditor.Value = this.FifthSpinEditor.Maximum;
        }

        private void OnLevelSpinEditorValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.LevelSpinEditor.Value = this.LevelSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives EighthSpinEditor, which is loaded from SoulsTotal.
        /// </summary>
        private void OnStatSpinEditor12ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.EighthSpinEditor.Value = this.EighthSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives SeventhSpinEditor, which is loaded from PlayTimeSeconds.
        /// </summary>
        private void OnStatSpinEditor11ValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.SeventhSpinEditor.Value = this.SeventhSpinEditor.Maximum;
        }

        /// <summary>
        /// Writes the editor value back into the loaded slot. Convert.ToInt32 on a decimal rounds
        /// half to even, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        private void StoreStat1Changed(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Vigor = Convert.ToInt32(this.StatSpinEditor1.Value);
        }

        private void StoreStat2Changed(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Endurance = Convert.ToInt32(this.StatSpinEditor2.Value);
        }

        private void StoreStat3Changed(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Vitality = Convert.ToInt32(this.StatSpinEditor3.Value);
        }

        private void StoreStat4Changed(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Attunement = Convert.ToInt32(this.StatSpinEditor4.Value);
        }
    }
}
