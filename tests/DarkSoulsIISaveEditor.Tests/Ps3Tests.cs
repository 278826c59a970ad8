using System;
using System.IO;
using Dark_Souls_II_Save_Editor;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class Ps3Tests
    {
        [Fact]
        public void OpeningASaveFolderThroughMainFileStopsAtTheKeyTableDecryption()
        {
            // The GUID keeps folders from different runs apart.
            string folder = Path.Combine(Path.GetTempPath(), "BLUS41045-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // PARAM.PFD: magic "PFDB", version 3, header key, encrypted signature, hash table header.
                byte[] pfd = new byte[0x78];
                // The magic fills bytes 4 to 7. Version 3 is the last byte of the 8 bytes from
                // offset 8. The file is 0x78 bytes.
                pfd[4] = (byte)'P'; pfd[5] = (byte)'F'; pfd[6] = (byte)'D'; pfd[7] = (byte)'B'; pfd[15] = 3;
                File.WriteAllBytes(Path.Combine(folder, "PARAM.PFD"), pfd);
                File.WriteAllBytes(Path.Combine(folder, "USER.DAT"), new byte[0x20]);
                // AesDecrypt sets its cipher mode before reading the key table.
                string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
                // Opening must fail with a NotSupportedException that mentions 48080.
                Assert.Contains("48080", Assert.Throws<NotSupportedException>(() => new MainFile(folder,
                    Path.Combine(data, "resource1.dat"), Path.Combine(data, "resource2.dat"), MainFile.ConsoleType.PS3, new Progressor())).Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
