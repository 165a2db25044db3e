using System;
using System.Collections.Generic;
using System.Linq;

using EnvDTE;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ExceptionHandling;
using Telerik.OpenAccess.Tools;

namespace Telerik.OpenAccess.Converters.Common {
	/// <summary>
	/// Represents the base class for a wizard that performs a conversion.
	/// </summary>
	public abstract class ConversionWizardViewModel : WizardViewModelBase<IContainerView> {
        /// <summary>
        /// Gets the Wizard Settings.
        /// </summary>
        public WizardSettings Settings { get; set; }

        /// <summary>
		/// The VsProject this wizard is run on.
		/// </summary>
        protected Project DteProject { get;	private set;	}

		/// <summary>
		/// The VsProjectItem this wizard is run on (can be null, if the whole project is converted).
		/// </summary>
        protected ProjectItem DteProjectItem { get;	private set; }

		/// <summary>
		/// The managers manage all the logging done through the wizard.
		/// </summary>
		protected ILoggerService LoggerService { get; private set; }

        /// <summary>
		/// The managers manage the settings changed within the project's config file.
		/// </summary>
		protected IUpdateConfigFileService UpdateConfigFileService { get; private set; }

		/// <summary>
		/// The managers manage all the backup done through the wizard.
		/// </summary>
		protected IBackupService BackupService { get; private set; }
         
        /// <summary>
        /// Initializes a new instance of the <see cref="ConversionWizardViewModel"/> class.
        /// </summary>
        protected ConversionWizardViewModel()
            :base(new WizardView()) {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConversionWizardViewModel"/> class.
		/// </summary>
		protected ConversionWizardViewModel(IContainerView view) 
			:base(view) {
		}

        /// <summary>
        /// Creates the logger service.
        /// </summary>
        /// <returns>A new LoggerService instance.</returns>
        protected abstract ILoggerService CreateLoggerService();

        /// <summary>
        /// Check if data models are valid and return a boolean value.
        /// </summary>
        protected abstract bool CheckForValidDataModels();

        /// <summary>
        /// Builds the WizardSettings model.
        /// </summary>
        /// <returns>A new WizardSettings instance.</returns>
        protected abstract WizardSettings BuildWizardSettings();
        
        /// <summary>
        /// Builds the conversion engine settings.
        /// </summary>
        /// <returns>A new ConversionSettingsBase instance.</returns>
        protected abstract ConversionSettingsBase BuildConversionEngineSettings(WizardSettings wizardSettings);

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <returns>The conversion result</returns>
        protected abstract ConversionResultBase Convert(ConversionSettingsBase conversionSettings);
        
        /// <summary>
        /// Adds the connection string in the config file.
        /// </summary>
        /// <param name="conversionSettings">The conversion settings.</param>
        /// <param name="conversionResult">The converion result.</param> 
        protected abstract void AddConnectionString(ConversionSettingsBase conversionSettings, ConversionResultBase conversionResult);

        /// <summary>
        /// Deletes the connection string from the config file.
        /// </summary>
        /// <param name="conversionSettings"></param>
        protected abstract void DeleteSourceConnectionString(ConversionSettingsBase conversionSettings);

        /// <summary>
        /// Return the log file name.
        /// </summary>
        protected abstract string CreateLogFileName();

        /// <summary>
        /// Initializes the wizard. This method must be called before the wizard can be used.
        /// </summary>
        /// <param name="dteProject">The project to convert. Cannot be null.</param>
        /// <param name="dteProjectItem">The project item to convert. If this is null, the entire project will be converted. If this is not null, only the file represented by this project item will be converted.</param>
        public bool Initialize(Project dteProject, ProjectItem dteProjectItem) {
            // A null project is rejected before any state is set, so a failed call leaves the
            // previous project and services untouched.
            if (dteProject == null) {
				throw new ArgumentNullException("dteProject", "Cannot be null.");
			}

            DteProject = dteProject;
            DteProjectItem = dteProjectItem;
            // The full project file name is read once here and reused for the "Project File" log
            // entry below.
            string dteProjectFileName = VisualStudioHelper.Instance.GetProjectFullName(DteProject);

			// initialize the wizard services
			LoggerService = CreateLoggerService();
            // The logger must exist first, because the config file service manager is built with
            // the current LoggerService.
            InitializeConfigFileService();            

            //log user specified data
			LoggerService.LogProperty("Solution", VisualStudioHelper.Instance.GetSolutionName(DteProject));
            LoggerService.LogProperty("Solution File", VisualStudioHelper.Instance.GetSolutionFullPath(DteProject));
            LoggerService.LogProperty("Project", VisualStudioHelper.Instance.GetProjectName(DteProject));
            LoggerService.LogProperty("Project File", dteProjectFileName);
			LoggerService.LogProperty("Date", DateTime.Today.ToLongDateString());
            LoggerService.LogProperty("Time", DateTime.Now.ToShortTimeString());

			// build the project
			if (!VisualStudioHelper.Instance.BuildProject(DteProject)) {
                ExceptionHandlingLayer.Instance.ShowMessage(View as System.Windows.Window, 
                    string.Format("Building '{0}' has failed!\nPlease fix errors in Error List pane.", VisualStudioHelper.Instance.GetProjectName(DteProject)), 
                    "Telerik Data Access", 
                    System.Windows.MessageBoxButton.OK, 
                    System.Windows.MessageBoxImage.Asterisk);
                // Returning false tells the caller not to show the wizard; no pages have been
                // initialized at this point.
                return false;
            }

            // The subclass shows its own message when no models are found; this method only stops.
            if (!CheckForValidDataModels()) {
                return false;
            }

            // Settings are stored in the session under "WizardSettings"; Finish reads them back
            // under the same key, so both names must match.
            Session.SetData<WizardSettings>("WizardSettings", BuildWizardSettings());

			// initialize the wizard
			InitializePages();

			return true;
		}

		/// <summary>
		/// Performs the necessary work when converting finished.
		/// </summary>
        public override void Finish()
        {
            // The base finish runs before any conversion work, and the try block below does not
            // cover it.
            base.Finish();

            try
            {
                // save the project - this is done initially, because we need to refresh it
                // otherwise the conversion process cannot see the saved files.
                VisualStudioHelper.Instance.SaveProject(DteProject);
                // The pages work on the session copy, so settings edited by the user are read back
                // here rather than built again.
                Settings = Session.GetData<WizardSettings>("WizardSettings");

                if (Settings == null)
                {
                    // With no settings nothing has been converted, backed up or logged, so
                    // returning here changes nothing.
                    return;
                }
                //log selected settings
                LoggerService.LogProperty("Conversion File", Settings.SelectedFileForConversion.FileName);
                LoggerService.LogProperty("Output Directory", Settings.DestinationPath);
                LoggerService.LogProperty("Backup Directory", Settings.BackupDirectory);

                // prepare the conversion
                ConversionSettingsBase conversionSettings = BuildConversionEngineSettings(Settings);

                // perform the conversion
                ConversionResultBase conversionResult = Convert(conversionSettings);

                // create project backup
                CreateBackup(Settings);

                // checkout project
                CheckoutProject();

                // update the project
                UpdateProjectReferences();

                // add the connection string if any
                AddConnectionString(conversionSettings, conversionResult);
                // The source connection string is removed only when the original model is also
                // excluded, so a model kept in the project keeps a working connection.
                if (Settings.ExcludeOriginalFile)
                {
                    DeleteSourceConnectionString(conversionSettings);
                }
                // save rlinq file on the disk
                GenerateRlinqFile(conversionResult, Settings);

                // finish the conversion wizard
                ExcludeOriginalFile(Settings);
            }
            catch (Exception ex)
            {
                // The error is reported to the user first, then the project is restored, and only
                // then is it logged.
                ExceptionHandlingLayer.Instance.HandleException(View as System.Windows.Window, ex, GlobalConversionWizardSettings.ExceptionHandlingSettings);

                // restore the project from the backup
                if (BackupService != null && Settings != null)
                {
                    BackupService.RestoreDirectory(Settings.ProjectDirectory);
                }

                // The whole failure path runs inside the catch, so an exception thrown here
                // escapes Finish.
                LoggerService.LogError(FormatExceptionEvent(ex));
            }
        }

		/// <summary>
		/// Builds and initializes the config file services
		/// </summary>
        protected void InitializeConfigFileService()
        {
            string configFilePath = VisualStudioHelper.Instance.GetProjectConfigFile(DteProject);
            // A project with no config file leaves UpdateConfigFileService null, and later
            // connection string updates depend on the config path check to avoid it.
            if (string.IsNullOrEmpty(configFilePath))
            {
                return;
            }

            string projectFileFullPath = VisualStudioHelper.Instance.GetProjectFullName(DteProject);

            IUpdateConfigFileService xmlUpdateConfigFileService = new UpdateConfigFileService(configFilePath, projectFileFullPath);

            UpdateConfigFileService = new UpdateConfigFileServiceManager(xmlUpdateConfigFileService, LoggerService, projectFileFullPath);
            
        }

        /// <summary>
        /// Shows a browse for project folder dialog.
        /// </summary>
        /// <returns>A string that represents the selected project folder.</returns>
        protected string ShowBrowseForProjectFolderDialog()
        {
            // browse for project folder
            var selectorViewModel = new FilteredProjectSelectorViewModel();
            
            // The selector is limited to the current project, so the user can only choose the
            // project itself or one of its folders.
            selectorViewModel.SetSelectorData(null, null, DteProject, ProjectSelectorMode.CurrentProject);

            var selectorDialogViewModel = new ProjectSelectorDialogViewModel();

            selectorDialogViewModel.ProjectSelectorViewModel = selectorViewModel;
            selectorDialogViewModel.View.ShowDialog();

            if (selectorDialogViewModel.ClosedWithOK)
            {
                if (SelectedItemType.Project == selectorViewModel.SelectionResultType)
                {
                    // as the projects can be of various types (csproj, vbproj, etc.) I only get the Project.FullName
                    // and remove the ProjectFileName from it.
                    var fullFileName = selectorViewModel.SelectedProject.FullName;
                    // The project file name is cut at the last backslash, leaving the directory.
                    // For example, "C:\Src\App\App.csproj" becomes "C:\Src\App".
                    return fullFileName.Remove(fullFileName.LastIndexOf("\\"));
                }
                else if (SelectedItemType.Folder == selectorViewModel.SelectionResultType)
                {
                    // the user selected a folder
                    return selectorViewModel.SelectedSolutionFolder.get_FileNames(0);
                }
            }

            // An empty string means the dialog was cancelled or the selection was neither a
            // project nor a folder.
            return string.Empty;
        }
        
		/// <summary>
		/// Creates a backup of the project files before performing the conversion.
		/// </summary>
        /// <param name="wizardSettings">The wizard settings.</param> 
        protected virtual void CreateBackup(WizardSettings wizardSettings)
        {
			// collect the project files that will be backed up
			var filesToBackup = VisualStudioHelper.Instance.GetFilesForBackup(DteProject);

			// initialize the backup
			var backupService = new BackupService(filesToBackup);
			// A new manager is created on every backup, replacing any previous one, so a restore
			// always uses the latest mapping.
			BackupService = new BackupServiceManager(backupService, LoggerService, VisualStudioHelper.Instance.GetFilesRelativePathsForBackup(DteProject));
			// The mapping sends the project directory to the backup directory, which is the same
			// directory RestoreDirectory later restores from.
			BackupService.AddMapping(wizardSettings.ProjectDirectory, wizardSettings.BackupDirectory);
			
			// perform backup
			BackupService.BackupDirectory(wizardSettings.ProjectDirectory);
        }
         
        /// <summary>
        /// Checks out the project.
        /// </summary>
        protected virtual void CheckoutProject() {
			// A failed checkout is not logged and does not stop the conversion.
			if (VisualStudioHelper.Instance.CheckoutProject(DteProject)) {
                LoggerService.LogEvent(EventType.Information, SourceType.Project, VisualStudioHelper.Instance.GetProjectRelativePath(DteProject), "Project checkout successfully");
            }
        }
		
		/// <summary>
		/// Updates the project references.
		/// </summary>
        protected virtual void UpdateProjectReferences()
        {
            var projectFileName = VisualStudioHelper.Instance.GetProjectFullName(DteProject);
            IUpdateVSProjectService xmlUpdateVsProjectService = new UpdateVSProjectService(projectFileName);
            var manager = new UpdateVSProjectServiceManager(xmlUpdateVsProjectService, LoggerService, projectFileName);
            manager.UpdateReferences();
        }

        /// <summary>
        /// Generates the rlinq file on disk
        /// </summary>
        /// <param name="conversionResult">Conversion result</param>
        /// <param name="wizardSettings">Wizard settings</param>
        protected virtual void GenerateRlinqFile(ConversionResultBase conversionResult, WizardSettings wizardSettings)
        {
            // The rlinq file must exist on disk before it is added to the project below.
            RlinqGenerator.Instance.GenerateRlinq(DteProject, conversionResult.OAMetaModel, ModelSettingsHelper.ConvertToDslModelSettings(conversionResult.ModelSettings), wizardSettings.FileFullPath);
            LoggerService.LogEvent(EventType.Information, SourceType.Project, VisualStudioHelper.Instance.GetProjectRelativePath(DteProject), "RLINQ file generated successfully");

            IUpdateVSProjectService vsProjectUpdateService = new UpdateVSProjectService(VisualStudioHelper.Instance.GetProjectFullName(DteProject));
            var dteProjectUpdateManager = new UpdateVSProjectServiceManager(vsProjectUpdateService, LoggerService, VisualStudioHelper.Instance.GetProjectFullName(DteProject));
            dteProjectUpdateManager.AddRlinqFileToProject(wizardSettings.FileFullPath);
        }

		/// <summary>
		/// Excludes the original Data Model (EF, L2S, etc) from the project if necessary.
		/// </summary>
        protected virtual void ExcludeOriginalFile(WizardSettings wizardSettings) {
			// see if we need to exclude the file
            if (!wizardSettings.ExcludeOriginalFile) {
                return;
            }

			IUpdateVSProjectService vsProjectUpdateService = new UpdateVSProjectService(VisualStudioHelper.Instance.GetProjectFullName(DteProject));
            var vsProjectUpdateManager = new UpdateVSProjectServiceManager(vsProjectUpdateService, LoggerService, VisualStudioHelper.Instance.GetProjectFullName(DteProject));
            // The original model is only excluded from the project; the file itself is not deleted
            // here.
            vsProjectUpdateManager.ExcludeFileFromProject(wizardSettings.SelectedFileForConversion.FullPath);
        }

        /// <summary>
        /// Shows the log.
        /// </summary>
        public virtual void ShowLog(WizardSettings wizardSettings) {
            string logFilePath = CreateLogFileName();
            // Without a file name, or when the user turned off the log, the log is neither saved
            // nor opened.
            if (string.IsNullOrEmpty(logFilePath) || !wizardSettings.ShowLog) {
                return;
            }

            // save log file            
            LoggerService.SaveLog(logFilePath);

            // show log file
            VisualStudioHelper.Instance.ShowLog(DteProject, logFilePath);
        }

		/// <summary>
		/// Helper method that formats an exception into a log event.
		/// </summary>
		protected virtual string[] FormatExceptionEvent(Exception ex) {
			if (ex == null) {
				// A null exception gives a null array rather than an empty one.
				return null;
			}

			var events = new List<string>() { ex.Message };

			// Only one level of inner exception is logged, and only its stack trace, not the outer
			// one.
			if (ex.InnerException != null) {
				events.Add(ex.InnerException.Message);
				events.AddRange(ex.InnerException.StackTrace.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
			}

			return events.ToArray();
		}
	}
}
