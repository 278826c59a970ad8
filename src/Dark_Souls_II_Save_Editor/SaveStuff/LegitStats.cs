namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// What PlayerStatus builds for each slot it shows, handing itself over; nothing in this source
    /// reads its members.
    /// </summary>
    public class LegitStats
    {
        public LegitStats(SaveSlot slot, Controls.PlayerStatus owner)
        {
        }
    }
}
