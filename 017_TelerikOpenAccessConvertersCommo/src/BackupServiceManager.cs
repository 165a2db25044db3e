using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.OpenAccess.Converters.Common.Resources;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Wrapper for base backup service.
    /// </summary>
    public class BackupServiceManager : IBackupService
    {
        /// <summary>
        /// Occurs when an item is backed up.
        /// </summary>
        public event EventHandler<BackupServiceEventArgs> ItemBackedUp;
        /// <summary>
        /// Every operation is passed through to this service; this wrapper only adds logging.
        /// </summary>
        private IBackupService backupService;
        private ILoggerService loggerService;
        /// <summary>
        /// This list may be null. It is only read in the event handler, where a null list matches
        /// no file.
        /// </summary>
        private List<string> projectFilesRelativePaths;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupServiceManager"/> class.
        /// </summary>
        /// <param name="backupService">Base backup service.</param>
        /// <param name="loggerService">The logger service.</param>
        /// <param name="projectFilesRelativePaths">List of the relative paths of the files that should be backed up.</param>
        public BackupServiceManager(IBackupService backupService, ILoggerService loggerService, List<string> projectFilesRelativePaths)
        {
            if (backupService == null)
            {
                throw new ArgumentNullException("backupService", "Cannot be null");
            }

            if (loggerService == null)
            {
                throw new ArgumentNullException("loggerService", "Cannot be null");
            }

            this.backupService = backupService;
            this.loggerService = loggerService;
            this.projectFilesRelativePaths = projectFilesRelativePaths;

            // The handler is removed before it is added, so the same handler is never attached
            // twice to this service.
            this.backupService.ItemBackedUp -= this.BackupService_ItemBackedUp;
            this.backupService.ItemBackedUp += this.BackupService_ItemBackedUp;
        }

        /// <summary>
        /// Adds new mapping between source and destination paths.
        /// </summary>
        /// <param name="sourcePath">Source path.</param>
        /// <param name="backupPath">Destination path.</param>
        public void AddMapping(string sourcePath, string backupPath)
        {
            this.backupService.AddMapping(sourcePath, backupPath);
        }

        /// <summary>
        /// Backups the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void BackupFile(string fileName)
        {
            this.backupService.BackupFile(fileName);
        }

        /// <summary>
        /// Restores the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file to restore.</param>
        public void RestoreFile(string fileName)
        {
            this.backupService.RestoreFile(fileName);
        }

        /// <summary>
        /// Backups the specified directory.
        /// </summary>
        /// <param name="directoryName">Name of the directory.</param>
        public void BackupDirectory(string directoryName)
        {
            this.backupService.BackupDirectory(directoryName);
        }

        /// <summary>
        /// Restores the specified directory.
        /// </summary>
        /// <param name="directoryName">Name of the directory to restore.</param>
        public void RestoreDirectory(string directoryName)
        {
            this.backupService.RestoreDirectory(directoryName);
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

        private void BackupService_ItemBackedUp(object sender, BackupServiceEventArgs e)
        {
            // Files are matched by file name only, so two project files with the same name in
            // different folders log against the first one listed.
            string projectFileRelativePath = this.projectFilesRelativePaths == null ? null : this.projectFilesRelativePaths.FirstOrDefault(f => Path.GetFileName(f) == Path.GetFileName(e.OriginalPath));
            if (!string.IsNullOrEmpty(projectFileRelativePath))
            {
                // Only file backups are logged, and only for files found in the project list.
                if (e.BackupType == BackupType.File && e.OperationType == BackupOperationType.Backup)
                    this.loggerService.LogEvent(EventType.Success, SourceType.Project, projectFileRelativePath, string.Format(Resources.Resources.FileBackedupMessage, e.BackupPath));
            }

            // The event is passed on to this wrapper's subscribers whether or not a log entry was
            // written.
            this.OnItemBackedUp(e);
        }
    }
}
