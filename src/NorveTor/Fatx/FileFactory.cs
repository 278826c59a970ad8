using System.IO;

namespace NorveTor.Fatx
{
    /// <summary>
    /// Tells whether a path given for an export names a file or a folder.
    /// </summary>
    internal static class FileFactory
    {
        /// <summary>
        /// False for a path that ends with a separator or is an existing folder; true otherwise.
        /// </summary>
        internal static bool HasFileName(string path)
        {
            return Path.GetFileName(path).Length > 0 && !Directory.Exists(path);
        }
    }

    /// <summary>
    /// The errors a failed replace of a file's data throws.
    /// </summary>
    internal static class ErrorFile
    {
        internal static IOException OutOfSpace()
        {
            return new IOException("The partition has not enough free clusters for the data.");
        }

        internal static IOException Replace()
        {
            return new IOException("The file's cluster chain could not be replaced.");
        }
    }
}
