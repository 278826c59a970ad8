namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// The type of App.Holders.StatsHolder.Stats; nothing in this source reads its members.
    /// </summary>
    public class CharStats
    {
    }
}
