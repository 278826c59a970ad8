using App.Holders;

namespace NorveTor.Functions {
    public static class FileAndFolder {
        /// <summary>
        /// Any failure is rethrown wrapped, so callers see one exception type.
        /// </summary>
        public static void BackupFile(string path, FileAndFolder.BackupType BackupMethod = FileAndFolder.BackupType.Overwrite) {
            try {
                string backupPath = InstanceHolder49.Invoke(path, StringTable.ReadString(25814));
                // The backup method only matters when a backup already exists. Otherwise the file
                // always goes to the plain backup path, even with None.
                if (SingletonHolder482.Invoke(backupPath)) {
                    switch (BackupMethod) {
                    case FileAndFolder.BackupType.Overwrite:
                        // This runs on the old backup before SingletonHolder1102 writes to the
                        // same path.
                        Holder0988.Invoke(backupPath);
                        SingletonHolder1102.Invoke(path, backupPath);
                        break;
                    case FileAndFolder.BackupType.Rename:
                        int index = ResourceReader.ReadInt32(29336);
                        // The index steps up until a numbered name is free, so existing numbered
                        // copies are never reused.
                        while (SingletonHolder482.Invoke(StaticHolder068.Invoke(path, StringTable.ReadString(12602), InstanceHolder52.Invoke(ref index), StringTable.ReadString(25821)))) {
                            index += ResourceReader.ReadInt32(29340);
                        }
                        SingletonHolder1102.Invoke(path, StaticHolder068.Invoke(path, StringTable.ReadString(12602), InstanceHolder52.Invoke(ref index), StringTable.ReadString(25821)));
                        break;
                    }
                } else {
                    SingletonHolder1102.Invoke(path, backupPath);
                }
            } catch (System.Exception ex) {
                throw DuneNectarStore.Apply(Gatehouse.Call(ex));
            }
        }
        public static bool CreateDirectory(string directoryName) {
            try {
                // The name is taken relative to the SingletonHolder0413 path, not to the current
                // directory.
                string fullPath = InstanceHolder49.Invoke(SingletonHolder0413.Invoke(), directoryName);
                InstanceHolder0972.Invoke(fullPath);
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
