namespace Dark_Souls_II_Save_Editor.Controls
{
    using System.Windows.Forms;
    using Dark_Souls_II_Save_Editor.SaveStuff;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Lists the characters of a loaded file; choosing one raises OnSlotSelected with its slot.
    /// </summary>
    public class SlotSelector : UserControl
    {
        private readonly RadListView slotList = new RadListView { Dock = DockStyle.Fill };
        private MainFile saveFile;

        public SlotSelector()
        {
            slotList.CurrentItemChanged += SlotList_CurrentItemChanged;
            Controls.Add(slotList);
        }

        public delegate void SlotSelectedHandler(SaveSlot slot);

        public event SlotSelectedHandler OnSlotSelected;

        /// <summary>
        /// Setting the file lists its slots, one line each with the character's name and level.
        /// </summary>
        public MainFile SaveFile
        {
            get { return saveFile; }
            set
            {
                saveFile = value;
                slotList.Items.Clear();
                foreach (SaveSlot slot in saveFile.Slots)
                {
                    slotList.Items.Add(new ListViewDataItem(slot.PlayerName + " (level " + slot.BaseLevel + ")") { Value = slot });
                }
            }
        }

        private void SlotList_CurrentItemChanged(object sender, ListViewItemEventArgs e)
        {
            if (e.Item != null && OnSlotSelected != null)
            {
                OnSlotSelected(e.Item.Value as SaveSlot);
            }
        }
    }
}
