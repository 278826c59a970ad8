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
        private void StrengthValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Strength = (ushort)(StrengthSpinEditor.Value);
        }

        private void DexterityValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Dexterity = (ushort)(DexteritySpinEditor.Value);
        }

        private void IntelligenceValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Intelligence = (ushort)(IntelligenceSpinEditor.Value);
        }

        private void FaithValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Faith = (ushort)(FaithSpinEditor.Value);
        }

        private void AdaptabilityValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Adaptability = (ushort)(AdaptabilitySpinEditor.Value);
        }

        private void SoulLevelValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.BaseLevel = (ushort)(SoulLevelSpinEditor.Value);
        }

        private void PlayTimeValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.PlayTimeSeconds = (int)(PlayTimeSpinEditor.Value);
        }

        private void SoulsValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.SoulsTotal = (int)(SoulsSpinEditor.Value);
        }

        private void NameTextChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.PlayerName = this.NameTextBox.Text;
        }

        private void ClassSelectionChanged(object sender, PositionChangedEventArgs e)
        {
            if (UsedSlot == null || this.ClassDropDown.SelectedItem == null)
                return;

            UsedSlot.StartClass = (Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Class)Enum.Parse(typeof(Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Class), this.ClassDropDown.SelectedItem.Value.ToString());

            if (refreshAfterTabEventsAreLoaded != null)
                refreshAfterTabEventsAreLoaded(this);
        }

        private void GenderSelectionChanged(object sender, PositionChangedEventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Sex = (Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Gender)((sbyte)this.SexDropDown.SelectedIndex);
        }

        private void SecondaryLevelValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.SecondaryLevel = (sbyte)this.SecondaryLevelTrackBar.Value;
        }

        private void MultiplayMaxValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.MultiplayMax = Convert.ToUInt16(this.MultiplayMaxSpinEditor.Value);
        }

        private void MultiplayMaxValueChanging(object sender, ValueChangingEventArgs e)
        {
        }

        private void ExpansionButton_Click(object sender, EventArgs e)
        {
            bool unlocking = this.ExpansionButton.Text.Trim() == "Unlock Expansion";

            if (!unlocking)
            {
                this.ExpansionButton.Text = "Unlock Expansion";
                this.ExpansionButton.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources.signature;
            }
            else
            {
                this.ExpansionButton.Text = "Lock Expansion";
                this.ExpansionButton.Image = global::Dark_Souls_II_Save_Editor.Properties.Resources.signature_key;
            }

            if (refreshAfterTabEventsAreLoaded != null)
                refreshAfterTabEventsAreLoaded(unlocking == true);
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

        /// <summary>
        /// Raised with this control when the class changes, and with true or false when the
        /// expansion button is toggled.
        /// </summary>
        public event Action<object> refreshAfterTabEventsAreLoaded;

        /// <summary>
        /// One row per value: a caption, its editor and, for the twelve values that have one, a
        /// Max button whose click pins the editor to its maximum.
        /// </summary>
        private void InitializeComponent()
        {
            this.HeaderLabel = new RadLabel();
            this.StatPanel = new RadPanel();
            this.SlotLabel = new RadLabel();
            this.NameLabel = new RadLabel();
            this.InfoLabel1 = new RadLabel();
            this.InfoLabel2 = new RadLabel();
            this.InfoLabel3 = new RadLabel();
            this.InfoLabel4 = new RadLabel();
            this.InfoLabel5 = new RadLabel();
            this.InfoLabel6 = new RadLabel();
            this.InfoLabel7 = new RadLabel();
            this.InfoLabel8 = new RadLabel();
            this.InfoLabel9 = new RadLabel();
            this.InfoLabel10 = new RadLabel();
            this.InfoLabel11 = new RadLabel();
            this.InfoLabel12 = new RadLabel();
            this.InfoLabel13 = new RadLabel();
            this.InfoLabel14 = new RadLabel();
            this.InfoLabel15 = new RadLabel();
            this.NameTextBox = new RadTextBox();
            this.ClassDropDown = new RadDropDownList();
            this.SexDropDown = new RadDropDownList();
            this.SecondaryLevelTrackBar = new RadTrackBar();
            this.MultiplayMaxSpinEditor = new RadSpinEditor();
            this.VigorSpinEditor = new RadSpinEditor();
            this.EnduranceSpinEditor = new RadSpinEditor();
            this.VitalitySpinEditor = new RadSpinEditor();
            this.AttunementSpinEditor = new RadSpinEditor();
            this.StrengthSpinEditor = new RadSpinEditor();
            this.DexteritySpinEditor = new RadSpinEditor();
            this.AdaptabilitySpinEditor = new RadSpinEditor();
            this.IntelligenceSpinEditor = new RadSpinEditor();
            this.FaithSpinEditor = new RadSpinEditor();
            this.SoulLevelSpinEditor = new RadSpinEditor();
            this.PlayTimeSpinEditor = new RadSpinEditor();
            this.SoulsSpinEditor = new RadSpinEditor();
            this.ActionButton1 = new RadButton();
            this.ActionButton2 = new RadButton();
            this.ActionButton3 = new RadButton();
            this.ActionButton4 = new RadButton();
            this.ActionButton5 = new RadButton();
            this.ActionButton6 = new RadButton();
            this.ActionButton7 = new RadButton();
            this.ActionButton8 = new RadButton();
            this.ActionButton9 = new RadButton();
            this.ActionButton10 = new RadButton();
            this.ExtraButton1 = new RadButton();
            this.ExtraButton2 = new RadButton();
            this.ExpansionButton = new RadButton();
            this.CommandButton1 = new CommandBarButton();
            this.CommandButton2 = new CommandBarButton();
            this.CommandButton3 = new CommandBarButton();
            this.CommandButton4 = new CommandBarButton();
            this.CommandButton5 = new CommandBarButton();
            this.StatPanel.SuspendLayout();
            this.SuspendLayout();

            Control[][] rows =
            {
                new Control[] { this.NameLabel, this.NameTextBox },
                new Control[] { this.InfoLabel8, this.ClassDropDown },
                new Control[] { this.InfoLabel10, this.SexDropDown },
                new Control[] { this.InfoLabel1, this.VigorSpinEditor, this.ActionButton1 },
                new Control[] { this.InfoLabel2, this.EnduranceSpinEditor, this.ActionButton2 },
                new Control[] { this.InfoLabel3, this.VitalitySpinEditor, this.ActionButton3 },
                new Control[] { this.InfoLabel4, this.AttunementSpinEditor, this.ActionButton4 },
                new Control[] { this.InfoLabel5, this.StrengthSpinEditor, this.ActionButton5 },
                new Control[] { this.InfoLabel6, this.DexteritySpinEditor, this.ActionButton6 },
                new Control[] { this.InfoLabel7, this.AdaptabilitySpinEditor, this.ActionButton7 },
                new Control[] { this.InfoLabel9, this.IntelligenceSpinEditor, this.ActionButton8 },
                new Control[] { this.InfoLabel13, this.FaithSpinEditor, this.ActionButton9 },
                new Control[] { this.InfoLabel12, this.SoulLevelSpinEditor },
                new Control[] { this.InfoLabel14, this.PlayTimeSpinEditor, this.ExtraButton1 },
                new Control[] { this.InfoLabel15, this.SoulsSpinEditor, this.ExtraButton2 },
                new Control[] { this.InfoLabel11, this.SecondaryLevelTrackBar },
                new Control[] { this.SlotLabel, this.MultiplayMaxSpinEditor, this.ActionButton10 },
                new Control[] { this.ExpansionButton },
            };
            string[] captions = { "Name", "Class", "Sex", "Vigor", "Endurance", "Vitality", "Attunement", "Strength", "Dexterity", "Adaptability", "Intelligence", "Faith", "Soul Level", "Play Time (s)", "Souls", "Secondary Level", "Multiplayer Max" };
            for (int i = 0; i < rows.Length; i++)
            {
                for (int j = 0; j < rows[i].Length; j++)
                {
                    rows[i][j].Location = new Point(10 + 140 * j, 10 + 30 * i);
                    rows[i][j].Size = new Size(j == 2 ? 60 : 130, 24);
                    this.StatPanel.Controls.Add(rows[i][j]);
                }
                if (i < captions.Length)
                {
                    rows[i][0].Text = captions[i];
                }
                if (rows[i].Length == 3)
                {
                    rows[i][2].Text = "Max";
                }
            }

            foreach (RadSpinEditor stat in new[] { this.VigorSpinEditor, this.EnduranceSpinEditor, this.VitalitySpinEditor, this.AttunementSpinEditor, this.StrengthSpinEditor, this.DexteritySpinEditor, this.AdaptabilitySpinEditor, this.IntelligenceSpinEditor, this.FaithSpinEditor })
            {
                stat.Maximum = 99;
            }
            this.SoulLevelSpinEditor.Maximum = 838;
            this.PlayTimeSpinEditor.Maximum = int.MaxValue;
            this.SoulsSpinEditor.Maximum = 999999999;
            this.MultiplayMaxSpinEditor.Maximum = ushort.MaxValue;
            this.SecondaryLevelTrackBar.Maximum = sbyte.MaxValue;
            this.ExpansionButton.Size = new Size(270, 24);
            this.ExpansionButton.Text = "Unlock Expansion";

            this.HeaderLabel.Dock = DockStyle.Top;
            this.HeaderLabel.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.HeaderLabel.Size = new Size(600, 32);
            this.HeaderLabel.Text = "Character";
            this.StatPanel.AutoScroll = true;
            this.StatPanel.Dock = DockStyle.Fill;

            this.VigorSpinEditor.ValueChanged += new EventHandler(this.VigorValueChanged);
            this.EnduranceSpinEditor.ValueChanged += new EventHandler(this.EnduranceValueChanged);
            this.VitalitySpinEditor.ValueChanged += new EventHandler(this.VitalityValueChanged);
            this.AttunementSpinEditor.ValueChanged += new EventHandler(this.AttunementValueChanged);
            this.StrengthSpinEditor.ValueChanged += new EventHandler(this.StrengthValueChanged);
            this.DexteritySpinEditor.ValueChanged += new EventHandler(this.DexterityValueChanged);
            this.AdaptabilitySpinEditor.ValueChanged += new EventHandler(this.AdaptabilityValueChanged);
            this.IntelligenceSpinEditor.ValueChanged += new EventHandler(this.IntelligenceValueChanged);
            this.FaithSpinEditor.ValueChanged += new EventHandler(this.FaithValueChanged);
            this.SoulLevelSpinEditor.ValueChanged += new EventHandler(this.SoulLevelValueChanged);
            this.PlayTimeSpinEditor.ValueChanged += new EventHandler(this.PlayTimeValueChanged);
            this.SoulsSpinEditor.ValueChanged += new EventHandler(this.SoulsValueChanged);
            this.MultiplayMaxSpinEditor.ValueChanged += new EventHandler(this.MultiplayMaxValueChanged);
            this.MultiplayMaxSpinEditor.ValueChanging += new ValueChangingEventHandler(this.MultiplayMaxValueChanging);
            this.SecondaryLevelTrackBar.ValueChanged += new EventHandler(this.SecondaryLevelValueChanged);
            this.NameTextBox.TextChanged += new EventHandler(this.NameTextChanged);
            this.ClassDropDown.SelectedIndexChanged += new PositionChangedEventHandler(this.ClassSelectionChanged);
            this.SexDropDown.SelectedIndexChanged += new PositionChangedEventHandler(this.GenderSelectionChanged);
            this.ActionButton1.Click += new EventHandler(this.MaxVigor_Click);
            this.ActionButton2.Click += new EventHandler(this.MaxEndurance_Click);
            this.ActionButton3.Click += new EventHandler(this.MaxVitality_Click);
            this.ActionButton4.Click += new EventHandler(this.MaxAttunement_Click);
            this.ActionButton5.Click += new EventHandler(this.MaxStrength_Click);
            this.ActionButton6.Click += new EventHandler(this.MaxDexterity_Click);
            this.ActionButton7.Click += new EventHandler(this.MaxAdaptability_Click);
            this.ActionButton8.Click += new EventHandler(this.MaxIntelligence_Click);
            this.ActionButton9.Click += new EventHandler(this.MaxFaith_Click);
            this.ActionButton10.Click += new EventHandler(this.MaxMultiplayMax_Click);
            this.ExtraButton1.Click += new EventHandler(this.MaxPlayTime_Click);
            this.ExtraButton2.Click += new EventHandler(this.MaxSouls_Click);
            this.ExpansionButton.Click += new EventHandler(this.ExpansionButton_Click);

            this.Controls.Add(this.StatPanel);
            this.Controls.Add(this.HeaderLabel);
            this.Name = "PlayerStatus";
            this.Size = new Size(600, 620);
            this.StatPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
