/*
 * Contract for backing up and restoring single files or whole directories through registered
 * source-to-backup path mappings, with an event for reporting backed-up items.
 */
using System;

namespace Telerik.OpenAccess.Converters.Common
{
    public interface IBackupService
    {
        event EventHandler<BackupServiceEventArgs> ItemBackedUp;

        void AddMapping(string sourcePath, string backupPath);

        void BackupFile(string fileName);
        void RestoreFile(string fileName);

        void BackupDirectory(string directoryName);
        void RestoreDirectory(string directoryName);
    }
}
