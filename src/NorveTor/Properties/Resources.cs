namespace NorveTor.Properties
{
    /// <summary>
    /// The library's message texts.
    /// </summary>
    internal static class Resources
    {
        internal static string ABufferAsLargeAsTheFile
        {
            get { return "A buffer as large as the file, or smaller, is asked for."; }
        }
    }
}
