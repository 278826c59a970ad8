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
            this.MultiplayMaxLabel = new RadLabel();
            this.NameLabel = new RadLabel();
            this.VigorLabel = new RadLabel();
            this.EnduranceLabel = new RadLabel();
            this.VitalityLabel = new RadLabel();
            this.AttunementLabel = new RadLabel();
            this.StrengthLabel = new RadLabel();
            this.DexterityLabel = new RadLabel();
            this.AdaptabilityLabel = new RadLabel();
            this.ClassLabel = new RadLabel();
            this.IntelligenceLabel = new RadLabel();
            this.SexLabel = new RadLabel();
            this.SecondaryLevelLabel = new RadLabel();
            this.SoulLevelLabel = new RadLabel();
            this.FaithLabel = new RadLabel();
            this.PlayTimeLabel = new RadLabel();
            this.SoulsLabel = new RadLabel();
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
            this.VigorMaxButton = new RadButton();
            this.EnduranceMaxButton = new RadButton();
            this.VitalityMaxButton = new RadButton();
            this.AttunementMaxButton = new RadButton();
            this.StrengthMaxButton = new RadButton();
            this.DexterityMaxButton = new RadButton();
            this.AdaptabilityMaxButton = new RadButton();
            this.IntelligenceMaxButton = new RadButton();
            this.FaithMaxButton = new RadButton();
            this.MultiplayMaxMaxButton = new RadButton();
            this.PlayTimeMaxButton = new RadButton();
            this.SoulsMaxButton = new RadButton();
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
                new Control[] { this.ClassLabel, this.ClassDropDown },
                new Control[] { this.SexLabel, this.SexDropDown },
                new Control[] { this.VigorLabel, this.VigorSpinEditor, this.VigorMaxButton },
                new Control[] { this.EnduranceLabel, this.EnduranceSpinEditor, this.EnduranceMaxButton },
                new Control[] { this.VitalityLabel, this.VitalitySpinEditor, this.VitalityMaxButton },
                new Control[] { this.AttunementLabel, this.AttunementSpinEditor, this.AttunementMaxButton },
                new Control[] { this.StrengthLabel, this.StrengthSpinEditor, this.StrengthMaxButton },
                new Control[] { this.DexterityLabel, this.DexteritySpinEditor, this.DexterityMaxButton },
                new Control[] { this.AdaptabilityLabel, this.AdaptabilitySpinEditor, this.AdaptabilityMaxButton },
                new Control[] { this.IntelligenceLabel, this.IntelligenceSpinEditor, this.IntelligenceMaxButton },
                new Control[] { this.FaithLabel, this.FaithSpinEditor, this.FaithMaxButton },
                new Control[] { this.SoulLevelLabel, this.SoulLevelSpinEditor },
                new Control[] { this.PlayTimeLabel, this.PlayTimeSpinEditor, this.PlayTimeMaxButton },
                new Control[] { this.SoulsLabel, this.SoulsSpinEditor, this.SoulsMaxButton },
                new Control[] { this.SecondaryLevelLabel, this.SecondaryLevelTrackBar },
                new Control[] { this.MultiplayMaxLabel, this.MultiplayMaxSpinEditor, this.MultiplayMaxMaxButton },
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
            this.VigorMaxButton.Click += new EventHandler(this.MaxVigor_Click);
            this.EnduranceMaxButton.Click += new EventHandler(this.MaxEndurance_Click);
            this.VitalityMaxButton.Click += new EventHandler(this.MaxVitality_Click);
            this.AttunementMaxButton.Click += new EventHandler(this.MaxAttunement_Click);
            this.StrengthMaxButton.Click += new EventHandler(this.MaxStrength_Click);
            this.DexterityMaxButton.Click += new EventHandler(this.MaxDexterity_Click);
            this.AdaptabilityMaxButton.Click += new EventHandler(this.MaxAdaptability_Click);
            this.IntelligenceMaxButton.Click += new EventHandler(this.MaxIntelligence_Click);
            this.FaithMaxButton.Click += new EventHandler(this.MaxFaith_Click);
            this.MultiplayMaxMaxButton.Click += new EventHandler(this.MaxMultiplayMax_Click);
            this.PlayTimeMaxButton.Click += new EventHandler(this.MaxPlayTime_Click);
            this.SoulsMaxButton.Click += new EventHandler(this.MaxSouls_Click);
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
