/*
 * Shares one array of save info records assembly-wide through a static field.
 */
namespace App.Holders
{
    internal sealed class SaveInfoHolder
    {
        internal static Dark_Souls_II_Save_Editor.SaveStuff.FTPSaveInfo[] SaveInfos;
    }
}
