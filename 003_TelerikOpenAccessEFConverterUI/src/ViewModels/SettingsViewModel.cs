/*
 * Holds the state of the conversion-settings wizard page: the list of files for conversion, the
 * chosen file, the RLINQ file name, the destination folder and its path relative to the solution
 * directory, the namespace, the backup directory and the exclude flag. Initialize resets
 * everything, copies values from the session's "WizardSettings" object and validates them.
 * Deactivate revalidates and writes the selection, exclude flag, destination, name and namespace
 * back, putting an empty string in place of an invalid name or namespace. Choosing a file fills in
 * a default RLINQ name and destination folder taken from its full path, but only while the current
 * values are empty or still equal the previous file's defaults. IsDataValid holds only when both
 * the name check and the namespace check pass.
 */
namespace Telerik.OpenAccess.EFConverter.UI.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Telerik.OpenAccess.Common;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Converters.Common;
    using Telerik.OpenAccess.Converters.Common.Validation;
    using Telerik.OpenAccess.EFConverter.UI.Views;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Represent the conversion settings view model.
    /// </summary>
    public class SettingsViewModel : PartViewModel<ISettingsView>
    {
        #region Static Fields and Constants

        public const string SettingsViewTitle = "Specify conversion settings";
        /// <summary>
        /// Used both as the change-notification name of RlinqFileName and as the name
        /// ValidateProperty matches case-insensitively, so it must keep naming that property.
        /// </summary>
        public static readonly string RlinqFileNamePropertyName = "RlinqFileName";
        /// <summary>
        /// Like RlinqFileNamePropertyName, this is shared by the Namespace setter's notification
        /// and the name match in ValidateProperty.
        /// </summary>
        public static readonly string NamespacePropertyName = "Namespace";

        #endregion Static Fields and Constants

        #region Fields

        /// <summary>
        /// The constructor creates this instance. ResetState and UpdateViewModelFromSettings then
        /// clear and refill it rather than replacing it.
        /// </summary>
        private ObservableCollection<UpdateItem> filesForConversion;
        /// <summary>
        /// The outgoing value is read by the setter to decide whether user-edited name and path
        /// values must be kept.
        /// </summary>
        private UpdateItem selectedFileForConversion;
        private bool excludeOriginalFile;
        private string solutionDirectory;
        private string rlinqFileName;
        private string destinationPath;
        /// <summary>
        /// Derived from destinationPath and solutionDirectory by UpdateDestinationRelativePath
        /// whenever either one changes.
        /// </summary>
        private string destinationRelativePath;
        private string @namespace;
        private string backupDirectory;
        /// <summary>
        /// Created on first read of BrowseProjectFolderCommand and cached from then on.
        /// </summary>
        private ICommand browseProjectFolderCommand;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel" /> class.
        /// </summary>
        public SettingsViewModel() : this(new SettingsView())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public SettingsViewModel(ISettingsView view)
            : base(view)
        {
            // Created up front so Clear and AddRange elsewhere never meet a null collection.
            this.FilesForConversion = new ObservableCollection<UpdateItem>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the title for the view model.
        /// </summary>
        public override string Title
        {
            get { return SettingsViewTitle; }
        }

        /// <summary>
        /// Gets the short name for the view model.
        /// </summary>
        public override string ShortName
        {
            get { return string.Empty; }
        }

        #endregion Properties

        #region Properties

        /// <summary>
        /// Gets the files which should be converted.
        /// </summary>
        public virtual ObservableCollection<UpdateItem> FilesForConversion
        {
            get
            {
                return this.filesForConversion;
            }

            protected set
            {
                if (this.filesForConversion == value)
                {
                    return;
                }

                this.filesForConversion = value;
                this.OnPropertyChanged("FilesForConversion");
            }
        }

        /// <summary>
        /// Gets or sets the selected files for conversion.
        /// </summary>
        public virtual UpdateItem SelectedFileForConversion
        {
            get
            {
                return this.selectedFileForConversion;
            }

            set
            {
                // Compares by reference, so a different instance that holds equal data still
                // counts as a new selection.
                if (object.ReferenceEquals(this.selectedFileForConversion, value))
                {
                    return;
                }

                // Both checks run against the outgoing item before it is replaced. A value still
                // equal to that item's default counts as untouched and is overwritten. Example:
                // the old item is C:\Proj\Model.edmx and RlinqFileName is still "Model"; picking
                // C:\Proj\Data\Orders.edmx sets the name to "Orders" and the destination to
                // "C:\Proj\Data". A typed name such as "MyModel" is kept. With no previous item,
                // only an empty or null value is replaced.
                bool shouldUpdateRlinqFileName = this.GetShouldUpdateRlinqFileName(this.selectedFileForConversion);
                bool shouldUpdateDestinationPath = this.GetShouldUpdateDestinationPath(this.selectedFileForConversion);
                this.selectedFileForConversion = value;
                this.OnPropertyChanged("SelectedFileForConversion");

                // Clearing the selection keeps the current name and destination as they are.
                if (value == null)
                {
                    return;
                }

                this.InititalizeUpdateItem(shouldUpdateRlinqFileName, shouldUpdateDestinationPath, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the original file should be excluded.
        /// </summary>
        public virtual bool ExcludeOriginalFile
        {
            get
            {
                return this.excludeOriginalFile;
            }

            set
            {
                if (this.excludeOriginalFile == value)
                {
                    return;
                }

                this.excludeOriginalFile = value;
                this.OnPropertyChanged("ExcludeOriginalFile");
            }
        }

        /// <summary>
        /// Gets or sets the solution directory.
        /// </summary>
        public virtual string SolutionDirectory
        {
            get
            {
                return this.solutionDirectory;
            }

            set
            {
                if (this.solutionDirectory == value)
                {
                    return;
                }

                this.solutionDirectory = value;
                this.OnPropertyChanged("SolutionDirectory");
                // Keeps DestinationRelativePath in step with the new base directory.
                this.UpdateDestinationRelativePath();
            }
        }

        /// <summary>
        /// Gets or sets the name of the RLINQ file.
        /// </summary>
        public virtual string RlinqFileName
        {
            get
            {
                return this.rlinqFileName;
            }

            set
            {
                if (this.rlinqFileName == value)
                {
                    return;
                }

                this.rlinqFileName = value;
                // Notifies under the shared constant so the name matches what ValidateProperty
                // looks for.
                this.OnPropertyChanged(RlinqFileNamePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the destination path.
        /// </summary>
        public virtual string DestinationPath
        {
            get
            {
                return this.destinationPath;
            }

            set
            {
                if (this.destinationPath == value)
                {
                    return;
                }

                this.destinationPath = value;
                this.OnPropertyChanged("DestinationPath");
                // Recomputes the relative path. This also runs when the default destination is
                // filled in from a newly chosen file.
                this.UpdateDestinationRelativePath();
            }
        }

        /// <summary>
        /// Gets or sets the destination path relative to the project directory.
        /// </summary>
        public virtual string DestinationRelativePath
        {
            get
            {
                return this.destinationRelativePath;
            }

            set
            {
                if (this.destinationRelativePath == value)
                {
                    return;
                }

                this.destinationRelativePath = value;
                this.OnPropertyChanged("DestinationRelativePath");
            }
        }

        /// <summary>
        /// Gets or sets the namespace.
        /// </summary>
        public virtual string Namespace
        {
            get
            {
                return this.@namespace;
            }

            set
            {
                if (this.@namespace == value)
                {
                    return;
                }

                this.@namespace = value;
                this.OnPropertyChanged(NamespacePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the backup directory.
        /// </summary>
        public virtual string BackupDirectory
        {
            get
            {
                return this.backupDirectory;
            }

            set
            {
                if (this.backupDirectory == value)
                {
                    return;
                }

                this.backupDirectory = value;
                this.OnPropertyChanged("BackupDirectory");
            }
        }

        /// <summary>
        /// Gets the browse project folder command.
        /// </summary>
        public virtual ICommand BrowseProjectFolderCommand
        {
            get
            {
                // The command ignores its parameter. It does nothing unless a browse callback has
                // been supplied from the wizard settings.
                return this.browseProjectFolderCommand ?? (this.browseProjectFolderCommand = new RelayCommand(c => this.BrowseProjectFolderCommandExecuted()));
            }
        }

        /// <summary>
        /// Gets the data models tooltip.
        /// </summary>
        public virtual TooltipData DataModelsTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the exclude file tooltip.
        /// </summary>
        public virtual TooltipData ExcludeFileTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the define namespace tooltip.
        /// </summary>
        public virtual TooltipData DefineNamespaceTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the RLINQ file name tooltip.
        /// </summary>
        public virtual TooltipData RlinqFileNameTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the location tooltip.
        /// </summary>
        public virtual TooltipData LocationTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the backup location tooltip.
        /// </summary>
        public virtual TooltipData BackupLocationTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the select views tooltip.
        /// </summary>
        public virtual TooltipData SelectViewsTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// Passed to both validators as context. It comes from WizardSettings.ProjectLanguage and
        /// is cleared by ResetState.
        /// </summary>
        protected virtual string SelectedFileForConversionProjectLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Shared scratch value. Each Validate* call overwrites it, so it holds only the result of
        /// the most recent check.
        /// </summary>
        protected virtual string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// A cached result, recomputed by RefreshIsValidProperties or by ValidateProperty when the
        /// RLINQ name is validated.
        /// </summary>
        protected virtual bool IsValidRlinqFileName
        {
            get;
            set;
        }

        protected virtual bool IsValidNamespace
        {
            get;
            set;
        }

        /// <summary>
        /// Supplied from WizardSettings.ShowBrowseForFolderDialog. It returns the chosen folder,
        /// and an empty or null result leaves the destination unchanged.
        /// </summary>
        protected virtual Func<string> BrowseProjectFolderCommandCallback
        {
            get;
            set;
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="session">The session.</param>
        public override void Initialize(IStoreDataContainer session)
        {
            // Resets first so values from an earlier run never remain, even when the session is
            // null.
            this.ResetState();

            // With a null session the page stays in its reset, invalid state, and base.Initialize
            // is not called.
            if (session == null)
            {
                return;
            }

            this.UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));

            // Validates after the values are loaded, so IsDataValid reflects the loaded name and
            // namespace.
            this.Validate();

            base.Initialize(session);
        }

        /// <summary>
        /// Deactivates the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            // Writes back to the same "WizardSettings" object the page was loaded from.
            this.UpdateSettingsFromViewModel(session.GetData<WizardSettings>("WizardSettings"));

            base.Deactivate(session);
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override void Validate()
        {
            this.RefreshIsValidProperties();
        }

        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// An error message indicating why the property is invalid.
        /// </returns>
        public override string ValidateProperty(string propertyName)
        {
            // Cleared first, so any property name other than the two validated ones returns an
            // empty message.
            this.ErrorMessage = string.Empty;

            if (string.Equals(propertyName, RlinqFileNamePropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
                this.IsValidRlinqFileName = this.ValidateRlinqName();
            }

            if (string.Equals(propertyName, NamespacePropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
                this.IsValidNamespace = this.ValidateNamespace();
            }

            // Only the property named is revalidated; the other flag keeps its last computed
            // value.
            this.IsDataValid = this.IsValidRlinqFileName && this.IsValidNamespace;

            return this.ErrorMessage;
        }

        #endregion Public Methods

        #region Methods

        /// <summary>
        /// Updates the view model from settings.
        /// </summary>
        /// <param name="wizardSettings">The wizard settings.</param>
        protected virtual void UpdateViewModelFromSettings(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            // Set before the selection, so the destination default filled in below is made
            // relative to the new solution directory.
            this.SolutionDirectory = wizardSettings.SolutionDirectory;

            // Refills the existing collection instead of assigning a new one, so the protected
            // setter never runs here.
            this.FilesForConversion.Clear();
            this.FilesForConversion.AddRange(wizardSettings.FilesForConversion);

            // A stored selection wins. Otherwise the first file is chosen, and an empty list
            // leaves the selection null. After ResetState the name and destination are empty, so
            // the selection fills both with its defaults.
            if (wizardSettings.SelectedFileForConversion != null)
            {
                this.SelectedFileForConversion = wizardSettings.SelectedFileForConversion;
            }
            else if (this.FilesForConversion.Count > 0)
            {
                this.SelectedFileForConversion = this.FilesForConversion[0];
            }

            this.ExcludeOriginalFile = wizardSettings.ExcludeOriginalFile;
            this.Namespace = wizardSettings.Namespace;
            this.BrowseProjectFolderCommandCallback = wizardSettings.ShowBrowseForFolderDialog;
            this.BackupDirectory = wizardSettings.BackupDirectory;
            // Assigned after the selection but before Initialize calls Validate, so validation
            // sees the project language.
            this.SelectedFileForConversionProjectLanguage = wizardSettings.ProjectLanguage;
        }

        /// <summary>
        /// Updates the settings from view model.
        /// </summary>
        /// <param name="wizardSettings">The wizard settings.</param>
        protected virtual void UpdateSettingsFromViewModel(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            // Revalidates so the flags below match the current values even if no per-property
            // validation has run.
            this.RefreshIsValidProperties();

            wizardSettings.SelectedFileForConversion = this.SelectedFileForConversion;
            wizardSettings.ExcludeOriginalFile = this.ExcludeOriginalFile;
            // An invalid name is written as an empty string rather than the text the user typed.
            wizardSettings.FileName = this.IsValidRlinqFileName ? this.RlinqFileName : string.Empty;
            // The destination is written without validation. BackupDirectory and DataModels are
            // not written back at all.
            wizardSettings.DestinationPath = this.DestinationPath;
            wizardSettings.Namespace = this.IsValidNamespace ? this.Namespace : string.Empty;
        }

        /// <summary>
        /// Runs both checks in order. ErrorMessage is left holding the namespace result, since that
        /// check runs second.
        /// </summary>
        protected virtual void RefreshIsValidProperties()
        {
            this.IsValidRlinqFileName = this.ValidateRlinqName();
            this.IsValidNamespace = this.ValidateNamespace();
            this.IsDataValid = this.IsValidRlinqFileName && this.IsValidNamespace;
        }

        /// <summary>
        /// Applies the new item's defaults only to the values the setter found untouched. A null
        /// item changes nothing.
        /// </summary>
        protected virtual void InititalizeUpdateItem(bool shouldUpdateRlinqFileName, bool shouldUpdateDestinationPath, UpdateItem value)
        {
            if (value == null)
            {
                return;
            }

            if (shouldUpdateRlinqFileName)
            {
                this.RlinqFileName = this.GetRlinqFileNameDefaultValue(value);
            }

            if (shouldUpdateDestinationPath)
            {
                this.DestinationPath = this.GetDestinationPathDefaultValue(value);
            }
        }

        /// <summary>
        /// True when the name is empty or still equals the default for the given item, which here
        /// is the outgoing selection.
        /// </summary>
        protected virtual bool GetShouldUpdateRlinqFileName(UpdateItem value)
        {
            return string.IsNullOrEmpty(this.RlinqFileName) || this.RlinqFileName == this.GetRlinqFileNameDefaultValue(value);
        }

        /// <summary>
        /// Same rule as GetShouldUpdateRlinqFileName, applied to the destination folder.
        /// </summary>
        protected virtual bool GetShouldUpdateDestinationPath(UpdateItem value)
        {
            return string.IsNullOrEmpty(this.DestinationPath) || this.DestinationPath == this.GetDestinationPathDefaultValue(value);
        }

        /// <summary>
        /// Example: a FullPath of C:\Proj\Model.edmx gives "Model". A null item gives an empty
        /// string.
        /// </summary>
        protected virtual string GetRlinqFileNameDefaultValue(UpdateItem value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return System.IO.Path.GetFileNameWithoutExtension(value.FullPath);
        }

        /// <summary>
        /// Example: a FullPath of C:\Proj\Model.edmx gives "C:\Proj". A null item gives an empty
        /// string.
        /// </summary>
        protected virtual string GetDestinationPathDefaultValue(UpdateItem value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return System.IO.Path.GetDirectoryName(value.FullPath);
        }

        /// <summary>
        /// Example: with SolutionDirectory "C:\Sln" and DestinationPath "C:\Sln\Proj\Data", the
        /// result is "\Proj\Data", keeping the leading separator. When either value is empty, or
        /// the path does not start with the directory (ignoring case), the full destination path is
        /// used unchanged.
        /// </summary>
        protected virtual void UpdateDestinationRelativePath()
        {
            if (string.IsNullOrEmpty(this.SolutionDirectory) || string.IsNullOrEmpty(this.DestinationPath) || !this.DestinationPath.StartsWith(this.SolutionDirectory, StringComparison.OrdinalIgnoreCase))
            {
                this.DestinationRelativePath = this.DestinationPath;
                return;
            }

            this.DestinationRelativePath = this.DestinationPath.Substring(this.SolutionDirectory.Length);
        }

        protected virtual void ResetState()
        {
            this.FilesForConversion.Clear();
            // Clears the selection through its setter. Because the new value is null, no defaults
            // are applied here.
            this.SelectedFileForConversion = null;
            this.ExcludeOriginalFile = false;
            this.SolutionDirectory = null;
            this.RlinqFileName = null;
            this.DestinationPath = null;
            this.DestinationRelativePath = null;
            this.Namespace = null;
            this.BackupDirectory = null;
            this.IsValidRlinqFileName = false;
            this.IsValidNamespace = false;
            this.IsDataValid = false;
            this.BrowseProjectFolderCommandCallback = null;
            this.SelectedFileForConversionProjectLanguage = null;
        }

        /// <summary>
        /// True when the helper returns no message. The message stays in ErrorMessage for
        /// ValidateProperty to return.
        /// </summary>
        protected virtual bool ValidateRlinqName()
        {
            this.ErrorMessage = WizardSettingsValidationHelper.Instance.ValidateRlinqName(this.RlinqFileName, this.SelectedFileForConversionProjectLanguage);

            return string.IsNullOrEmpty(this.ErrorMessage);
        }

        protected virtual bool ValidateNamespace()
        {
            // Same pattern as ValidateRlinqName, with the namespace text and the project language.
            this.ErrorMessage = WizardSettingsValidationHelper.Instance.ValidateNamespace(this.Namespace, this.SelectedFileForConversionProjectLanguage);

            return string.IsNullOrEmpty(this.ErrorMessage);
        }

        protected virtual void BrowseProjectFolderCommandExecuted()
        {
            if (this.BrowseProjectFolderCommandCallback == null)
            {
                return;
            }

            // An empty or null result, such as a cancelled dialog, leaves DestinationPath and its
            // relative path unchanged.
            string result = this.BrowseProjectFolderCommandCallback();
            if (!string.IsNullOrEmpty(result))
            {
                this.DestinationPath = result;
            }
        }

        /// <summary>
        /// Fills the tooltip properties, which have no other setter here.
        /// </summary>
        internal override void InitializeTooltips()
        {
            this.DataModelsTooltip = new TooltipData("Select Data Model", "Select the data model you want to convert.");
            this.ExcludeFileTooltip = new TooltipData("Exclude Original Data Model", "When checked, the wizard will exclude the original data model file from the project and will delete the corresponding connection string from the configuration file.");
            this.DefineNamespaceTooltip = new TooltipData("Define Namespace", "The namespace for the newly generated entities. The default value of this setting is the default namespace for the project.");
            this.RlinqFileNameTooltip = new TooltipData("Specify Rlinq File Name", "The name for the generated RLINQ file.");
            this.LocationTooltip = new TooltipData("Location for the Rlinq File", "A directory path where the RLINQ file will be saved. The default value for that setting is the directory where the target dbml file is located.");
            this.BackupLocationTooltip = new TooltipData("Location for Backup", "Location for the backup of your project. The backup will be created in a folder named 'ProjectName_Backup', located in the directory where your project file resides.");
            this.SelectViewsTooltip = new TooltipData("Select Data Model", "Select the data model you want to convert.");
        }

        #endregion Methods
    }
}
