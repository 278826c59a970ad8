using System;
using System.Drawing;

namespace NorveTor.SecurityPlugin
{
    /// <summary>
    /// The checksum, compression and encryption methods take the buffer by ref, so an
    /// implementation may hand back a new array of another length. Callers must use their own
    /// variable after the call, not an earlier copy of the reference.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }

        string Description { get; }

        string Author { get; }

        string Email { get; }

        Version Version { get; }

        PluginType Type { get; }

        PlatFormType Platform { get; }

        String Require { get; }

        Version IVersion { get; }

        string[] TitelIDs { get; }

        Image PluginImage { get; }

        /// <summary>
        /// Settable, so the host can be supplied after the plugin object is created.
        /// </summary>
        IPluginHost Host { get; set; }
        #region Methods

        /// <summary>
        /// Fixes the checksum of a DATA file
        /// </summary>
        /// <param name="data">A byte[] referenced to the file to fix</param>
        bool FixChecksum(ref byte[] data);

        /// <summary>
        /// Decompress a COMPRESSED file
        /// </summary>
        /// <param name="data">A byte[] referenced to the file to decompress</param>
        bool Decompress(ref byte[] data);

        /// <summary>
        /// Compress a DECOMPRESSED file
        /// </summary>
        /// <param name="data">A byte[] referenced to the file to compress</param>
        bool Compress(ref byte[] data);

        /// <summary>
        /// Encrypt a DECRYPTED file
        /// </summary>
        /// <param name="data">A byte[] referenced to the file to encrypt</param>
        bool Encrypt(ref byte[] data);

        /// <summary>
        /// Decrypt a ENCRYPTED file
        /// </summary>
        /// <param name="data">A byte[] referenced to the file to decrypt</param>
        bool Decrypt(ref byte[] data);

        /// <summary>
        /// Compute the Hash of a section of byte[]
        /// </summary>
        /// <param name="data">The byte[] to hash</param>
        /// <param name="start">The start offset</param>
        /// <param name="length">The length of the section to hash</param>
        byte[] ComputeHash(byte[] data, int start, int length);

        /// <summary>
        /// Compute the Hash of a section of byte[]
        /// </summary>
        /// <param name="data">The byte[] to hash</param>
        /// <param name="start">The start offset</param>
        byte[] ComputeHash(byte[] data, int start);

        /// <summary>
        /// Compute the Hash of a section of byte[]
        /// </summary>
        /// <param name="data">The byte[] to hash</param>
        byte[] ComputeHash(byte[] data);
        #endregion
    }

    /// <summary>
    /// Same members as ToolPlugin.IPluginHost but a separate type, so a host that serves both
    /// plugin kinds must implement each interface.
    /// </summary>
    public interface IPluginHost
    {
        void ChangeStatusBarText(string StatusBarText, IPlugin Plugin);
        string GetFile(string filename);
        System.IO.Stream GetFileStream(string filename);
        void ChangeStatusProgressBar(int value, int max, IPlugin Plugin);
        bool checkRequirements(IPlugin plugin);
    }
}
