namespace Dark_Souls_II_Save_Editor.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Data;
    
    public partial class PlayerStatus : UserControl
    {
        private IContainer components = null;
        private RadDropDownList ClassDropDown;
        private RadTextBox NameTextBox;
        private RadDropDownList SlotDropDown;
        private RadTrackBar LevelTrackBar;
        private RadSpinEditor LevelSpinEditor;
        private RadButton ActionButton11;

        internal RadSpinEditor FirstSpinEditor;
        internal RadSpinEditor SecondSpinEditor;
        internal RadSpinEditor StatSpinEditor7;
        internal RadSpinEditor FourthSpinEditor;
        internal RadSpinEditor FifthSpinEditor;
        internal RadSpinEditor SixthSpinEditor;
        internal RadSpinEditor SeventhSpinEditor;
        internal RadSpinEditor EighthSpinEditor;

        private void FirstSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Vigor = (ushort)(FirstSpinEditor.Value);
        }

        private void SecondSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Endurance = (ushort)(SecondSpinEditor.Value);
        }

        private void FourthSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Vitality = (ushort)(FourthSpinEditor.Value);
        }

        private void FifthSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Strength = (ushort)(FifthSpinEditor.Value);
        }

        private void ThirdSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Attunement = (ushort)(StatSpinEditor7.Value);
        }

        private void SixthSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Dexterity = (ushort)(SixthSpinEditor.Value);
        }

        private void SeventhSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Luck = (ushort)(SeventhSpinEditor.Value);
        }

        private void EighthSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Intelligence = (ushort)(EighthSpinEditor.Value);
        }

        private void NameTextChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.CharacterName = this.NameTextBox.Text;
        }

        private void ClassSelectionChanged(object sender, PositionChangedEventArgs e)
        {
            if (CurrentSaveSlot == null || this.ClassDropDown.SelectedItem == null)
                return;

            CurrentSaveSlot.CharacterClass = (Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Class)Enum.Parse(typeof(Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Class), this.ClassDropDown.SelectedItem.Value.ToString());

            if (refreshAfterTabEventsAreLoaded != null)
                refreshAfterTabEventsAreLoaded(this);
        }

        private void GenderSelectionChanged(object sender, PositionChangedEventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.Gender = (Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Gender)((sbyte)this.SlotDropDown.SelectedIndex);
        }

        private void TrackBarValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.FaceDetail = (sbyte)this.LevelTrackBar.Value;
        }

        private void MainSpinValueChanged(object sender, EventArgs e)
        {
            if (CurrentSaveSlot == null)
                return;

            CurrentSaveSlot.DiscoveryLevel = Convert.ToUInt16(this.LevelSpinEditor.Value);
        }

        private void HandleValueChanging(object sender, ValueChangingEventArgs e)
        {
        }

        private void ActionButtonClick(object sender, EventArgs e)
        {
            bool result = this.ActionButton11.Text.Trim() == "Unlock Expansion";

            if (!result)
            {
                this.ActionButton11.Text = "Unlock Expansion";
                this.ActionButton11.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources.signature;
            }
            else
            {
                this.ActionButton11.Text = "Lock Expansion";
                this.ActionButton11.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources.signature_key;
            }

            if (refreshAfterTabEventsAreLoaded != null)
                refreshAfterTabEventsAreLoaded(result == true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
