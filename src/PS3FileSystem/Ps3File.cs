namespace PS3FileSystem
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    using App.Holders;
    using NorveTor.IOPackage;

    /// <summary>
    /// One protected file of a PS3 save folder, as the folder's PARAM.PFD lists it.
    /// </summary>
    public class Ps3File
    {
        public Ps3File(string filePath, byte[] key, long size)
        {
            FilePath = filePath;
            Key = key;
            Size = size;
        }

        public string FilePath { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FilePath); }
        }

        /// <summary>The entry key as PARAM.PFD keeps it, encrypted with the game's secure file id.</summary>
        public byte[] Key { get; private set; }

        /// <summary>The file's length before it was padded to whole blocks.</summary>
        public long Size { get; private set; }

        /// <summary>
        /// Reads the save of a PS3 save folder: the file of PARAM.PFD that is not PARAM.SFO,
        /// decrypted with the secure file id of the game whose id line names the folder's title id
        /// (the folder name up to its first '-').
        /// </summary>
        public static byte[] ReadSave(string folder)
        {
            Ps3File[] files = ReadFolder(folder);
            string title = Path.GetFileName(folder).Split('-')[0];
            SecureFileInfo game = CryptoHelpers.LoadFileListOnThread().First(info => info.Id.Contains(title));
            if (FileFilterHolder.FileFilter == null)
            {
                FileFilterHolder.FileFilter = new Func<Ps3File, bool>(IsSaveFile);
            }
            return files.First(FileFilterHolder.FileFilter).Decrypt(game.SecureFileID.HexStringToBytes());
        }

        /// <summary>
        /// Reads the entries of the folder's PARAM.PFD (big-endian). Its signature is decrypted with
        /// the key table's key and the header key as IV, as the folder is opened.
        /// </summary>
        public static Ps3File[] ReadFolder(string folder)
        {
            using (StreamIO io = new StreamIO(Path.Combine(folder, "PARAM.PFD"), true, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                io.SeekTo(0x10);
                byte[] headerKey = io.ReadBytes(0x10);
                CryptoHelpers.AesDecrypt(headerKey, io.ReadBytes(0x40), 0x40);
                long capacity = io.ReadInt64();
                io.ReadInt64();
                long used = io.ReadInt64();
                Ps3File[] files = new Ps3File[used];
                for (long i = 0; i < used; i++)
                {
                    long entry = 0x78 + capacity * 8 + i * 0x110;
                    io.SeekTo(entry + 8);
                    string name = io.ReadString(StringType.Ascii, 0x41).Split('\0')[0];
                    io.SeekTo(entry + 0x50);
                    byte[] key = io.ReadBytes(0x40);
                    io.SeekTo(entry + 0x108);
                    files[i] = new Ps3File(Path.Combine(folder, name), key, io.ReadInt64());
                }
                return files;
            }
        }

        /// <summary>
        /// The file key is the first block of the entry key decrypted with the secure file id; the
        /// data, whole blocks, is decrypted with it in CryptoHelpers' counter mode and cut to Size.
        /// </summary>
        public byte[] Decrypt(byte[] secureFileId)
        {
            byte[] fileKey;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = secureFileId;
                fileKey = aes.CreateDecryptor().TransformFinalBlock(Key, 0, 0x10);
            }
            byte[] data = File.ReadAllBytes(FilePath);
            byte[] result = CryptoHelpers.AesEncryptCounterMode(fileKey, data, data.Length);
            Array.Resize(ref result, (int)Size);
            return result;
        }

        private static bool IsSaveFile(Ps3File file)
        {
            return file.Name != "PARAM.SFO";
        }
    }
}
