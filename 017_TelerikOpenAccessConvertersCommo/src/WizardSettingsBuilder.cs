/*
 * Fills a WizardSettings object through a fixed sequence of abstract build steps that subclasses
 * implement. The file also declares enums shared by the converters for backups, CRUD kinds, domain
 * function results, entity kinds and log event types. BuildWizardSettings stores the folder-browse
 * callback before running any step, so every step can reach it. It then runs the steps in a set
 * order, with the project directory built before the backup directory and the selected file built
 * last. Any step that reads a value set by an earlier step therefore sees it.
 */
using System;
using System.IO;

#region .NET version compatibility
#endregion .NET version compatibility

namespace Telerik.OpenAccess.Converters.Common
{
    public abstract class WizardSettingsBuilder
    {
        #region Fields
        /// <summary>
        /// Suffix available to subclasses for naming backup locations.
        /// </summary>
        protected const string BackupSuffix = "_Backup";
        #endregion

        /// <summary>
        /// Assigned at the start of BuildWizardSettings, before any build step runs.
        /// </summary>
        protected Func<string> showBrowseForFolderDialog;

        #region Properties

        public WizardSettings WizardSettings { get; set; }

        #endregion

        #region Methods

        public virtual void BuildWizardSettings(Func<string> showBrowseForFolderDialog)
        {
            this.showBrowseForFolderDialog = showBrowseForFolderDialog;

            BuildSolutionDirectory();
            BuildNamespace();
            BuildProjectName();
            BuildProjectLanguage();
            BuildProjectDirectory();
            BuildBackupDirectory();
            BuildFilesForConversion();
            BuildShowBrowseForFolderDialog();
            BuildSelectedFileForConversion();
        }

        protected abstract void BuildSolutionDirectory();
        protected abstract void BuildNamespace();
        protected abstract void BuildProjectName();
        protected abstract void BuildProjectLanguage();
        protected abstract void BuildProjectDirectory();
        protected abstract void BuildBackupDirectory();
        protected abstract void BuildFilesForConversion();
        protected abstract void BuildShowBrowseForFolderDialog();
        protected abstract void BuildSelectedFileForConversion();

        /// <summary>
        /// Keeps only the file name and extension, so C:\proj\Model.rlinq gives Model.rlinq, and a
        /// null path gives null.
        /// </summary>
        protected string GetUpdateItemFileName(string itemFullPath)
        {
            return System.IO.Path.GetFileName(itemFullPath);
        }

        #endregion
    }

    public enum BackupOperationType
    {
        None,
        Backup,
        Restore
    }

    public enum BackupType
    {
        None,
        File,
        Directory
    }

    public enum CrudOperationType
    {
        None,
        Insert,
        Update,
        Delete
    }

    public enum DomainFunctionType
    {
        Void,
        CustomShape,
        PrimitiveType,
        ComplexType
    }

    public enum EntityType
    {
        /// <summary>
        /// None is -1, so ModelSettings takes 0 and the rest count up from there, with Table at 1.
        /// </summary>
        None = -1,
        ModelSettings,
        Table,
        Column,
        View,
        StoredProcedure,
        StoredProcedureParamater,
        PersistentType,
        NavigationMember,
        Association,
        PrimitiveMember
    }

    public enum EventType
    {
        Unknown,
        Success,
        Warning,
        Error,
        Created,
        Converted,
        Skipped,
        Information,
        /// <summary>
        /// Info shares the underlying value of Information, so the two compare equal, and a switch
        /// cannot list both as separate cases.
        /// </summary>
        Info = Information
    }
}
