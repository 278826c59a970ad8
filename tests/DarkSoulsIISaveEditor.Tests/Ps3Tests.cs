using System;
using System.IO;
using PS3FileSystem;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class Ps3Tests
    {
        [Fact]
        public void OpeningASaveFolderStopsAtTheKeyTableDecryption()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BLUS41045-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // PARAM.PFD: magic "PFDB", version 3, header key, encrypted signature, hash table header.
                byte[] pfd = new byte[0x78];
                pfd[4] = (byte)'P'; pfd[5] = (byte)'F'; pfd[6] = (byte)'D'; pfd[7] = (byte)'B'; pfd[15] = 3;
                File.WriteAllBytes(Path.Combine(folder, "PARAM.PFD"), pfd);
                File.WriteAllBytes(Path.Combine(folder, "USER.DAT"), new byte[0x20]);
                // AesDecrypt sets its cipher mode before reading the key table.
                Assert.Contains("48080", Assert.Throws<NotSupportedException>(() => Ps3File.ReadSave(folder)).Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
