/*
 * A WinForms user control that shows one save slot's character data (souls, level, play time,
 * stats, name, class, sex, secondary level, multiplay value) in Telerik editors and writes some
 * edits back to that slot. The constructor themes the control tree and fills the class and sex
 * drop-downs, and SetSlot then copies a slot's values into the editors, capping numbers at each
 * editor's Maximum. SetSlot stores the slot in UsedSlot only after every editor is filled. The
 * Max-button and value-changed handlers all return at once while UsedSlot is null, so they do
 * nothing before the first load or while a new slot is being loaded. The value-changed handlers
 * copy Vigor, Endurance, Vitality and Attunement back into the slot as integers.
 */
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
        private RadLabel MultiplayMaxLabel;
        private RadLabel NameLabel;
        private RadLabel VigorLabel;
        private RadLabel EnduranceLabel;
        private RadLabel VitalityLabel;
        private RadLabel AttunementLabel;
        private RadLabel StrengthLabel;
        private RadLabel DexterityLabel;
        private RadLabel AdaptabilityLabel;
        private RadButton VigorMaxButton;
        private RadButton EnduranceMaxButton;
        private RadButton VitalityMaxButton;
        private RadButton AttunementMaxButton;
        private RadButton StrengthMaxButton;
        private RadButton DexterityMaxButton;
        private RadButton AdaptabilityMaxButton;
        private RadButton IntelligenceMaxButton;
        private RadButton FaithMaxButton;
        private CommandBarButton CommandButton1;
        private CommandBarButton CommandButton2;
        private CommandBarButton CommandButton3;
        private CommandBarButton CommandButton4;
        private CommandBarButton CommandButton5;
        private RadDropDownList ClassDropDown;
        private RadLabel ClassLabel;
        private RadLabel IntelligenceLabel;
        private RadTextBox NameTextBox;
        private RadLabel SexLabel;
        private RadDropDownList SexDropDown;
        private RadLabel SecondaryLevelLabel;
        private RadTrackBar SecondaryLevelTrackBar;
        private RadSpinEditor MultiplayMaxSpinEditor;
        private RadButton MultiplayMaxMaxButton;
        private RadLabel SoulLevelLabel;
        private RadPanel StatPanel;
        private RadLabel FaithLabel;
        private RadLabel PlayTimeLabel;
        private RadLabel SoulsLabel;
        private RadButton ExpansionButton;
        /// <summary>
        /// These editors and the two buttons below are internal, so other types in the assembly can
        /// reach them; SetSlot hands this whole control to LegitStats.
        /// </summary>
        internal RadSpinEditor VigorSpinEditor;
        internal RadSpinEditor EnduranceSpinEditor;
        internal RadSpinEditor VitalitySpinEditor;
        internal RadSpinEditor AttunementSpinEditor;
        internal RadSpinEditor StrengthSpinEditor;
        internal RadSpinEditor DexteritySpinEditor;
        internal RadSpinEditor AdaptabilitySpinEditor;
        internal RadSpinEditor IntelligenceSpinEditor;
        internal RadSpinEditor FaithSpinEditor;
        internal RadSpinEditor SoulLevelSpinEditor;
        internal RadSpinEditor PlayTimeSpinEditor;
        internal RadSpinEditor SoulsSpinEditor;
        internal RadButton PlayTimeMaxButton;
        internal RadButton SoulsMaxButton;

        public PlayerStatus()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent because the theme is applied to the child controls
            // that call creates.
            VisualStudio2012DarkTheme theme = new VisualStudio2012DarkTheme();
            ThemeResolutionService.ApplyThemeToControlTree(this, theme.ThemeName);

            // Items are the enum's names in the order GetValues returns them; SetSlot selects a
            // class by comparing item text to the same enum name, so both places must keep
            // producing names the same way.
            foreach (object startClass in
                Enum.GetValues(typeof(SaveSlot.Class)))
            {
                this.ClassDropDown.Items.Add(Enum.GetName(typeof(SaveSlot.Class), startClass));
            }

            // SetSlot picks the sex by index, so the first entry here is the one shown for a Sex
            // value of 0 and the second for 1.
            this.SexDropDown.Items.Add(StringTable.ReadString(36122));
            this.SexDropDown.Items.Add(StringTable.ReadString(36131));
        }

        /// <summary>
        /// Null until a SetSlot call finishes. Every handler below tests it as a guard before
        /// acting.
        /// </summary>
        public SaveSlot UsedSlot { get; private set; }
        /// <summary>
        /// Rebuilt on each SetSlot call from the new slot and this control.
        /// </summary>
        public LegitStats Legit { get; private set; }

        /// <summary>
        /// Caps only the upper end: a value of 150 for an editor whose Maximum is 99 shows 99,
        /// while a value at or below Maximum is passed to the editor unchanged, including values
        /// below its Minimum.
        /// </summary>
        public void SetValue(RadSpinEditor editor, decimal value)
        {
            editor.Value = (value <= editor.Maximum) ? value : editor.Maximum;
        }

        public void SetSlot(SaveSlot slot)
        {
            try
            {
                // Cleared first so that handlers fired while the editors are refilled see no slot
                // and return. Otherwise the incoming values would be written into the previously
                // loaded slot.
                this.UsedSlot = null;
                this.Legit = new LegitStats(slot, this);

                this.SetValue(this.SoulsSpinEditor, Convert.ToDecimal(slot.SoulsTotal));

                this.SetValue(this.SoulLevelSpinEditor, Convert.ToDecimal(slot.BaseLevel));

                this.SetValue(this.PlayTimeSpinEditor, Convert.ToDecimal(slot.PlayTimeSeconds));

                this.SetValue(this.VigorSpinEditor, Convert.ToDecimal(slot.Vigor));

                this.SetValue(this.EnduranceSpinEditor, Convert.ToDecimal(slot.Endurance));

                this.SetValue(this.VitalitySpinEditor, Convert.ToDecimal(slot.Vitality));

                this.SetValue(this.AttunementSpinEditor, Convert.ToDecimal(slot.Attunement));

                this.SetValue(this.StrengthSpinEditor, Convert.ToDecimal(slot.Strength));

                this.SetValue(this.DexteritySpinEditor, Convert.ToDecimal(slot.Dexterity));

                this.SetValue(this.AdaptabilitySpinEditor, Convert.ToDecimal(slot.Adaptability));

                this.SetValue(this.IntelligenceSpinEditor, Convert.ToDecimal(slot.Intelligence));

                this.SetValue(this.FaithSpinEditor, Convert.ToDecimal(slot.Faith));

                this.NameTextBox.Text = slot.PlayerName;

                // select class
                foreach (RadListDataItem item in this.ClassDropDown.Items)
                {
                    // If StartClass matches no enum name, no item matches and the current
                    // selection stays as it was.
                    if (item.Text == Enum.GetName(typeof(SaveSlot.Class), slot.StartClass))
                    {
                        // The matching item is selected only when the ResourceReader value is
                        // nonzero; either way the loop stops at the first match.
                        item.Selected = ResourceReader.ReadInt32(43064) != 0;
                        break;
                    }
                }

                // The sbyte cast turns the stored value straight into a list index, so a value of
                // 1 selects the second entry added in the constructor.
                this.SexDropDown.SelectedIndex = (sbyte)slot.Sex;

                // Caps the track bar at its Maximum the way SetValue caps spin editors, so a
                // stored 120 against a Maximum of 100 shows 100.
                this.SecondaryLevelTrackBar.Value = (slot.SecondaryLevel > this.SecondaryLevelTrackBar.Maximum)
                    ? this.SecondaryLevelTrackBar.Maximum
                    : slot.SecondaryLevel;

                // The same upper cap applies here, so a stored multiplay value above the editor's
                // Maximum is shown as that Maximum.
                this.SetValue(this.MultiplayMaxSpinEditor, Convert.ToDecimal(slot.MultiplayMax));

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
        private void MaxVigor_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.VigorSpinEditor.Value = this.VigorSpinEditor.Maximum;
        }

        /// <summary>
        /// Pins EnduranceSpinEditor to its Maximum once a slot is loaded, and does nothing
        /// otherwise.
        /// </summary>
        private void MaxEndurance_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.EnduranceSpinEditor.Value = this.EnduranceSpinEditor.Maximum;
        }

        /// <summary>
        /// Pins VitalitySpinEditor to its Maximum once a slot is loaded.
        /// </summary>
        private void MaxVitality_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.VitalitySpinEditor.Value = this.VitalitySpinEditor.Maximum;
        }

        /// <summary>
        /// Pins AttunementSpinEditor to its Maximum once a slot is loaded.
        /// </summary>
        private void MaxAttunement_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.AttunementSpinEditor.Value = this.AttunementSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives StrengthSpinEditor, which is loaded from Strength.
        /// </summary>
        private void MaxStrength_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.StrengthSpinEditor.Value = this.StrengthSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives DexteritySpinEditor, which is loaded from Dexterity.
        /// </summary>
        private void MaxDexterity_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.DexteritySpinEditor.Value = this.DexteritySpinEditor.Maximum;
        }

        /// <summary>
        /// Pins AdaptabilitySpinEditor, which is loaded from Adaptability, to its Maximum once a
        /// slot is loaded.
        /// </summary>
        private void MaxAdaptability_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.AdaptabilitySpinEditor.Value = this.AdaptabilitySpinEditor.Maximum;
        }

        /// <summary>
        /// Drives IntelligenceSpinEditor, which is loaded from Intelligence.
        /// </summary>
        private void MaxIntelligence_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.IntelligenceSpinEditor.Value = this.IntelligenceSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives FaithSpinEditor, which is loaded from Faith.
        /// </summary>
        private void MaxFaith_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.FaithSpinEditor.Value = this.FaithSpinEditor.Maximum;
        }

        /// <summary>
        /// Pins MultiplayMaxSpinEditor, which is loaded from MultiplayMax, to its Maximum once a
        /// slot is loaded.
        /// </summary>
        private void MaxMultiplayMax_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.MultiplayMaxSpinEditor.Value = this.MultiplayMaxSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives SoulsSpinEditor, which is loaded from SoulsTotal.
        /// </summary>
        private void MaxSouls_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.SoulsSpinEditor.Value = this.SoulsSpinEditor.Maximum;
        }

        /// <summary>
        /// Drives PlayTimeSpinEditor, which is loaded from PlayTimeSeconds.
        /// </summary>
        private void MaxPlayTime_Click(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.PlayTimeSpinEditor.Value = this.PlayTimeSpinEditor.Maximum;
        }

        /// <summary>
        /// Writes the editor's value into the loaded slot. Convert.ToInt32 rounds a decimal to the
        /// nearest integer with ties going to the even one, so 12.5 becomes 12 and 13.5 becomes 14.
        /// </summary>
        private void VigorValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Vigor = Convert.ToInt32(this.VigorSpinEditor.Value);
        }

        /// <summary>
        /// Writes the endurance editor's value into the loaded slot, converted to an integer with
        /// the same rounding as Vigor.
        /// </summary>
        private void EnduranceValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Endurance = Convert.ToInt32(this.EnduranceSpinEditor.Value);
        }

        /// <summary>
        /// Copies the vitality editor into the slot once one is loaded.
        /// </summary>
        private void VitalityValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Vitality = Convert.ToInt32(this.VitalitySpinEditor.Value);
        }

        /// <summary>
        /// Copies the attunement editor into the slot once one is loaded.
        /// </summary>
        private void AttunementValueChanged(object sender, EventArgs e)
        {
            if (this.UsedSlot == null) { return; }
            this.UsedSlot.Attunement = Convert.ToInt32(this.AttunementSpinEditor.Value);
        }
    }
}
