/*
 * Copies a file to a backup beside it and creates folders under the application's startup
 * directory. BackupFile writes the first backup to the path plus a fixed suffix. When that backup
 * already exists, Overwrite replaces it and Rename probes numbered names until one is free. None
 * does nothing, since the switch has no case for it.
 */
using System.IO;
using App.Holders;

namespace NorveTor.Functions {
    public static class FileAndFolder {
        public static void BackupFile(string path, FileAndFolder.BackupType BackupMethod = FileAndFolder.BackupType.Overwrite) {
            try {
                string backupPath = string.Concat(path, StringTable.ReadString(25814));
                if (File.Exists(backupPath)) {
                    switch (BackupMethod) {
                    case FileAndFolder.BackupType.Overwrite:
                        // This runs on the old backup before File.Copy writes to the
                        // same path.
                        File.Delete(backupPath);
                        File.Copy(path, backupPath);
                        break;
                    case FileAndFolder.BackupType.Rename:
                        // Each existing numbered backup moves the index on by one step, so the
                        // copy goes to the first unused numbered name.
                        int index = ResourceReader.ReadInt32(29336);
                        while (File.Exists(string.Concat(path, StringTable.ReadString(12602), index.ToString(), StringTable.ReadString(25821)))) {
                            index += ResourceReader.ReadInt32(29340);
                        }
                        File.Copy(path, string.Concat(path, StringTable.ReadString(12602), index.ToString(), StringTable.ReadString(25821)));
                        break;
                    }
                } else {
                    File.Copy(path, backupPath);
                }
            } catch (System.Exception ex) {
                // Callers get a base Exception with only the original message, without the
                // original type or an inner exception.
                throw new System.Exception(ex.Message);
            }
        }
        /// <summary>
        /// Any exception is swallowed and turned into the failure value; StartupPath carries no
        /// trailing separator, so the name must supply its own.
        /// </summary>
        public static bool CreateDirectory(string directoryName) {
            try {
                // The name is taken relative to the application's startup path, not to the current
                // directory.
                Directory.CreateDirectory(string.Concat(System.Windows.Forms.Application.StartupPath, directoryName));
                return ResourceReader.ReadInt32(29344) != 0;
            } catch (System.Exception) {
                return ResourceReader.ReadInt32(29348) != 0;
            }
        }
        public enum BackupType : int {
            Overwrite = 0,
            Rename = 1,
            None = 2,
        }
    }
}
