using System;
using System.Collections.Generic;
using System.IO;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Base backup service.
    /// </summary>
    public class BackupService : IBackupService
    {
        /// <summary>
        /// Occurs when an item is backed up.
        /// </summary>
        public event EventHandler<BackupServiceEventArgs> ItemBackedUp;

        /// <summary>
        /// Reverse index, keyed by backup path, used to restore. It must always mirror
        /// backupMappings; AddMapping updates both together.
        /// </summary>
        private Dictionary<string, string> sourceMappings;
        /// <summary>
        /// Forward index, keyed by full source path without a trailing separator.
        /// </summary>
        private Dictionary<string, string> backupMappings;
        /// <summary>
        /// The stored list reference is used as is, so later changes by the caller show up in
        /// BackupDirectory.
        /// </summary>
        private List<string> projectFilesFullPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupService"/> class.
        /// </summary>
        /// <param name="projectFilesFullPath">List of the full paths of the files that should be backed up.</param>
        public BackupService(List<string> projectFilesFullPath)
        {
            this.sourceMappings = new Dictionary<string, string>();
            this.backupMappings = new Dictionary<string, string>();
            this.projectFilesFullPath = projectFilesFullPath;
        }

        /// <summary>
        /// Adds new mapping between source and destination paths.
        /// </summary>
        /// <param name="sourcePath">Source path.</param>
        /// <param name="backupPath">Destination path.</param>
        public void AddMapping(string sourcePath, string backupPath)
        {
            // Both paths are made full and stripped of a trailing separator so that lookups in
            // GetBackupPath, which walks up with Path.GetDirectoryName, match the keys.
            sourcePath = Path.GetFullPath(sourcePath).TrimEnd(Path.DirectorySeparatorChar);
            backupPath = Path.GetFullPath(backupPath).TrimEnd(Path.DirectorySeparatorChar);

            // The first mapping for a source wins; a later call for the same source is silently
            // ignored.
            if (this.backupMappings.ContainsKey(sourcePath))
            {
                return;
            }

            // Two sources must not share one backup path, or a restore could not tell them apart.
            // A number is appended until the path is free, e.g. "C:\B" taken gives "C:\B1", then
            // "C:\B2".
            if (this.sourceMappings.ContainsKey(backupPath))
            {
                string originalPath = backupPath;
                int counter = 1;
                do
                {
                    backupPath = originalPath + counter;
                    counter++;
                }
                while (this.sourceMappings.ContainsKey(backupPath));
            }

            this.backupMappings.Add(sourcePath, backupPath);
            this.sourceMappings.Add(backupPath, sourcePath);
        }

        /// <summary>
        /// Backups the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void BackupFile(string fileName)
        {
            string originalPath = Path.GetFullPath(fileName);
            string backupFilePath = GetBackupPath(originalPath);
            // This overwrites an earlier backup. With no mapping, GetBackupPath returns the file's
            // own path and Copy gets the same source and destination.
            File.Copy(originalPath, backupFilePath, true);
            this.OnItemBackedUp(new BackupServiceEventArgs(BackupOperationType.Backup, BackupType.File, originalPath, backupFilePath));
        }

        /// <summary>
        /// Restores the specified file
        /// </summary>
        /// <param name="fileName">Name of the file to restore.</param>
        public void RestoreFile(string fileName)
        {
            string originalPath = Path.GetFullPath(fileName);
            string backupFilePath = GetBackupPath(originalPath);
            // The backup is copied back over the original. As in RestoreDirectory, the read-only
            // flag is cleared here first.
            if (File.Exists(originalPath))
            {
                FileAttributes attributes = File.GetAttributes(originalPath);
                File.SetAttributes(originalPath, attributes & ~FileAttributes.ReadOnly);
            }

            File.Copy(backupFilePath, originalPath, true);
        }

        /// <summary>
        /// Backups the directory.
        /// </summary>
        /// <param name="directoryName">Name of the directory.</param>
        public void BackupDirectory(string directoryName)
        {
            // ensuring that there will be at least a folder, even if empty, in the backup directory
            string backupDirPath = this.GetBackupPath(Path.GetFullPath(directoryName));
            // This creates the mapped root even when the list is empty.
            Directory.CreateDirectory(backupDirPath);
            // backuping concrete project files
            foreach (string fileName in this.projectFilesFullPath)
            {
                // Only the listed project files are copied, not every file in the directory. Each
                // one is mapped on its own through the longest matching mapping.
                string backupFilePath = this.GetBackupPath(fileName);
                if (!Directory.Exists(Path.GetDirectoryName(backupFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(backupFilePath));
                }

                // decreasing the attributes of all project's files in order to guarantee adequate backup
                if (File.Exists(backupFilePath))
                {
                    FileAttributes attributes = File.GetAttributes(backupFilePath);
                    // File.Copy with overwrite throws on a read-only target, so the flag is
                    // removed from any earlier backup copy first.
                    File.SetAttributes(backupFilePath, attributes & ~FileAttributes.ReadOnly);
                }

                File.Copy(fileName, backupFilePath, true);
                this.OnItemBackedUp(new BackupServiceEventArgs(BackupOperationType.Backup, BackupType.File, fileName, backupFilePath));
            }
        }

        /// <summary>
        /// Restores the specified directory.
        /// </summary>
        /// <param name="directoryName">Name of the directory to restore.</param>
        public void RestoreDirectory(string directoryName)
        {
            string originalPath = Path.GetFullPath(directoryName);
            // The original directory is recreated if it was deleted, so that Directory.GetFiles and
            // the copies below succeed. The listing's result is never used.
            Directory.CreateDirectory(originalPath);
            string[] originalFiles = Directory.GetFiles(originalPath);
            string backupPath = this.GetBackupPath(originalPath);

            // restoring files under the current directory
            string[] backupFiles = Directory.GetFiles(backupPath);
            if (backupFiles != null && backupFiles.Length > 0)
            {
                foreach (string file in backupFiles)
                {
                    // Each backup file is mapped back through sourceMappings. Clearing read-only
                    // below lets the overwrite succeed.
                    string originalFile = this.GetSourcePath(file);
                    if (File.Exists(originalFile))
                    {
                        FileAttributes attributes = File.GetAttributes(originalFile);
                        File.SetAttributes(originalFile, attributes & ~FileAttributes.ReadOnly);
                    }

                    File.Copy(file, originalFile, true);
                }
            }

            // restoring child directories
            string[] backupDirectories = Directory.GetDirectories(backupPath);
            if (backupDirectories != null && backupDirectories.Length > 0)
            {
                foreach (string dir in backupDirectories)
                {
                    string originalDir = this.GetSourcePath(dir);
                    // The recursion uses the original directory path, which RestoreDirectory maps
                    // forward again to find the child backup folder.
                    this.RestoreDirectory(originalDir);
                }
            }
        }

        /// <summary>
        /// This walks up from the path until some ancestor has a mapping, then swaps that prefix.
        /// With "C:\P" mapped to "C:\B", "C:\P\a\x.cs" gives "C:\B\a\x.cs". Only '\' is trimmed,
        /// and an unmapped path comes back unchanged.
        /// </summary>
        private string GetBackupPath(string filePath)
        {
            // find the longest mapping
            string backupPath;
            string sourcePath = filePath.TrimEnd('\\');
            while (!string.IsNullOrEmpty(sourcePath))
            {
                if (this.backupMappings.TryGetValue(sourcePath, out backupPath))
                {
                    return backupPath + filePath.Substring(sourcePath.Length);
                }
                else
                {
                    sourcePath = Path.GetDirectoryName(sourcePath);
                }
            }

            return filePath;
        }

        /// <summary>
        /// This is the mirror of GetBackupPath over sourceMappings, with no trimming. An unmapped
        /// path is returned as is, so a restore would copy a file onto itself.
        /// </summary>
        private string GetSourcePath(string filePath)
        {
            // find the longest mapping
            string originalPath;
            string backupPath = filePath;
            while (!string.IsNullOrEmpty(backupPath))
            {
                if (this.sourceMappings.TryGetValue(backupPath, out originalPath))
                {
                    return originalPath + filePath.Substring(backupPath.Length);
                }
                else
                {
                    backupPath = Path.GetDirectoryName(backupPath);
                }
            }

            return filePath;
        }

        /// <summary>
        /// Called when the <see cref="ItemBackedUp"/> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="BackupServiceEventArgs"/> object that contains the event information.</param>
        protected virtual void OnItemBackedUp(BackupServiceEventArgs e)
        {
            if (this.ItemBackedUp != null)
            {
                this.ItemBackedUp(this, e);
            }
        }
    }
}
