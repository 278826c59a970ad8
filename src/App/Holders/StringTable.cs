namespace App.Holders
{
    /// <summary>
    /// Stand-in for the program's hidden string table, which is not in this source. Every string
    /// asked for stops with a message naming its number.
    /// </summary>
    internal static class StringTable
    {
        internal static string ReadString(int number)
        {
            throw ResourceReader.Hidden(number);
        }
    }
}
