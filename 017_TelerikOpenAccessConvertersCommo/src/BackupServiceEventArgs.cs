using System;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Used when backup service's events are raised.
    /// </summary>
    public class BackupServiceEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BackupServiceEventArgs"/> type.
        /// </summary>
        /// <param name="operationType">Type of operation.</param>
        /// <param name="backupType">Type of backup.</param>
        /// <param name="originalPath">The original (source) path of the file or folder that was backed up.</param>
        /// <param name="backupPath">The destination (where the backup is stored) path of the file or folder.</param>
        public BackupServiceEventArgs(BackupOperationType operationType, BackupType backupType, string originalPath, string backupPath)
        {
            // All four values are stored as given, with no null checks; handlers see exactly what
            // the raising service passed in.
            this.BackupType = backupType;
            this.OriginalPath = originalPath;
            this.BackupPath = backupPath;
            // The setters are protected, so only a derived args type can change these after
            // construction.
            OperationType = operationType;
        }

        /// <summary>
        /// Gets type of the operation.
        /// </summary>
        public BackupOperationType OperationType { get; protected set; }

        /// <summary>
        /// Gets the type of the backup.
        /// </summary>
        public BackupType BackupType { get; protected set; }

        /// <summary>
        /// Gets the original (source) path of the file or folder that was backed up.
        /// </summary>
        public string OriginalPath { get; protected set; }

        /// <summary>
        /// Gets the destination (where the backup is stored) path of the file or folder.
        /// </summary>
        public string BackupPath { get; protected set; }
    }
}
