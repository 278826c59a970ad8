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
        private void FirstSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Strength = (ushort)(FirstSpinEditor.Value);
        }

        private void SecondSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Dexterity = (ushort)(SecondSpinEditor.Value);
        }

        private void FourthSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Intelligence = (ushort)(FourthSpinEditor.Value);
        }

        private void FifthSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Faith = (ushort)(FifthSpinEditor.Value);
        }

        private void ThirdSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.Adaptability = (ushort)(StatSpinEditor7.Value);
        }

        private void SixthSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.BaseLevel = (ushort)(SixthSpinEditor.Value);
        }

        private void SeventhSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.PlayTimeSeconds = (int)(SeventhSpinEditor.Value);
        }

        private void EighthSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.SoulsTotal = (int)(EighthSpinEditor.Value);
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

            UsedSlot.Sex = (Dark_Souls_II_Save_Editor.SaveStuff.SaveSlot.Gender)((sbyte)this.SlotDropDown.SelectedIndex);
        }

        private void TrackBarValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.SecondaryLevel = (sbyte)this.LevelTrackBar.Value;
        }

        private void MainSpinValueChanged(object sender, EventArgs e)
        {
            if (UsedSlot == null)
                return;

            UsedSlot.MultiplayMax = Convert.ToUInt16(this.LevelSpinEditor.Value);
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
            this.SlotDropDown = new RadDropDownList();
            this.LevelTrackBar = new RadTrackBar();
            this.LevelSpinEditor = new RadSpinEditor();
            this.StatSpinEditor1 = new RadSpinEditor();
            this.StatSpinEditor2 = new RadSpinEditor();
            this.StatSpinEditor3 = new RadSpinEditor();
            this.StatSpinEditor4 = new RadSpinEditor();
            this.FirstSpinEditor = new RadSpinEditor();
            this.SecondSpinEditor = new RadSpinEditor();
            this.StatSpinEditor7 = new RadSpinEditor();
            this.FourthSpinEditor = new RadSpinEditor();
            this.FifthSpinEditor = new RadSpinEditor();
            this.SixthSpinEditor = new RadSpinEditor();
            this.SeventhSpinEditor = new RadSpinEditor();
            this.EighthSpinEditor = new RadSpinEditor();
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
            this.ActionButton11 = new RadButton();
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
                new Control[] { this.InfoLabel10, this.SlotDropDown },
                new Control[] { this.InfoLabel1, this.StatSpinEditor1, this.ActionButton1 },
                new Control[] { this.InfoLabel2, this.StatSpinEditor2, this.ActionButton2 },
                new Control[] { this.InfoLabel3, this.StatSpinEditor3, this.ActionButton3 },
                new Control[] { this.InfoLabel4, this.StatSpinEditor4, this.ActionButton4 },
                new Control[] { this.InfoLabel5, this.FirstSpinEditor, this.ActionButton5 },
                new Control[] { this.InfoLabel6, this.SecondSpinEditor, this.ActionButton6 },
                new Control[] { this.InfoLabel7, this.StatSpinEditor7, this.ActionButton7 },
                new Control[] { this.InfoLabel9, this.FourthSpinEditor, this.ActionButton8 },
                new Control[] { this.InfoLabel13, this.FifthSpinEditor, this.ActionButton9 },
                new Control[] { this.InfoLabel12, this.SixthSpinEditor },
                new Control[] { this.InfoLabel14, this.SeventhSpinEditor, this.ExtraButton1 },
                new Control[] { this.InfoLabel15, this.EighthSpinEditor, this.ExtraButton2 },
                new Control[] { this.InfoLabel11, this.LevelTrackBar },
                new Control[] { this.SlotLabel, this.LevelSpinEditor, this.ActionButton10 },
                new Control[] { this.ActionButton11 },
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

            foreach (RadSpinEditor stat in new[] { this.StatSpinEditor1, this.StatSpinEditor2, this.StatSpinEditor3, this.StatSpinEditor4, this.FirstSpinEditor, this.SecondSpinEditor, this.StatSpinEditor7, this.FourthSpinEditor, this.FifthSpinEditor })
            {
                stat.Maximum = 99;
            }
            this.SixthSpinEditor.Maximum = 838;
            this.SeventhSpinEditor.Maximum = int.MaxValue;
            this.EighthSpinEditor.Maximum = 999999999;
            this.LevelSpinEditor.Maximum = ushort.MaxValue;
            this.LevelTrackBar.Maximum = sbyte.MaxValue;
            this.ActionButton11.Size = new Size(270, 24);
            this.ActionButton11.Text = "Unlock Expansion";

            this.HeaderLabel.Dock = DockStyle.Top;
            this.HeaderLabel.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.HeaderLabel.Size = new Size(600, 32);
            this.HeaderLabel.Text = "Character";
            this.StatPanel.AutoScroll = true;
            this.StatPanel.Dock = DockStyle.Fill;

            this.StatSpinEditor1.ValueChanged += new EventHandler(this.StoreStat1Changed);
            this.StatSpinEditor2.ValueChanged += new EventHandler(this.StoreStat2Changed);
            this.StatSpinEditor3.ValueChanged += new EventHandler(this.StoreStat3Changed);
            this.StatSpinEditor4.ValueChanged += new EventHandler(this.StoreStat4Changed);
            this.FirstSpinEditor.ValueChanged += new EventHandler(this.FirstSpinValueChanged);
            this.SecondSpinEditor.ValueChanged += new EventHandler(this.SecondSpinValueChanged);
            this.StatSpinEditor7.ValueChanged += new EventHandler(this.ThirdSpinValueChanged);
            this.FourthSpinEditor.ValueChanged += new EventHandler(this.FourthSpinValueChanged);
            this.FifthSpinEditor.ValueChanged += new EventHandler(this.FifthSpinValueChanged);
            this.SixthSpinEditor.ValueChanged += new EventHandler(this.SixthSpinValueChanged);
            this.SeventhSpinEditor.ValueChanged += new EventHandler(this.SeventhSpinValueChanged);
            this.EighthSpinEditor.ValueChanged += new EventHandler(this.EighthSpinValueChanged);
            this.LevelSpinEditor.ValueChanged += new EventHandler(this.MainSpinValueChanged);
            this.LevelSpinEditor.ValueChanging += new ValueChangingEventHandler(this.HandleValueChanging);
            this.LevelTrackBar.ValueChanged += new EventHandler(this.TrackBarValueChanged);
            this.NameTextBox.TextChanged += new EventHandler(this.NameTextChanged);
            this.ClassDropDown.SelectedIndexChanged += new PositionChangedEventHandler(this.ClassSelectionChanged);
            this.SlotDropDown.SelectedIndexChanged += new PositionChangedEventHandler(this.GenderSelectionChanged);
            this.ActionButton1.Click += new EventHandler(this.OnStatSpinEditor1ValueChanged);
            this.ActionButton2.Click += new EventHandler(this.OnStatSpinEditor2ValueChanged);
            this.ActionButton3.Click += new EventHandler(this.OnStatSpinEditor3ValueChanged);
            this.ActionButton4.Click += new EventHandler(this.OnStatSpinEditor4ValueChanged);
            this.ActionButton5.Click += new EventHandler(this.OnStatSpinEditor5ValueChanged);
            this.ActionButton6.Click += new EventHandler(this.OnStatSpinEditor6ValueChanged);
            this.ActionButton7.Click += new EventHandler(this.OnStatSpinEditor7ValueChanged);
            this.ActionButton8.Click += new EventHandler(this.OnStatSpinEditor8ValueChanged);
            this.ActionButton9.Click += new EventHandler(this.OnStatSpinEditor9ValueChanged);
            this.ActionButton10.Click += new EventHandler(this.OnLevelSpinEditorValueChanged);
            this.ExtraButton1.Click += new EventHandler(this.OnStatSpinEditor11ValueChanged);
            this.ExtraButton2.Click += new EventHandler(this.OnStatSpinEditor12ValueChanged);
            this.ActionButton11.Click += new EventHandler(this.ActionButtonClick);

            this.Controls.Add(this.StatPanel);
            this.Controls.Add(this.HeaderLabel);
            this.Name = "PlayerStatus";
            this.Size = new Size(600, 620);
            this.StatPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
