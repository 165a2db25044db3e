/*
 * Backs the wizard page where the user chooses how the schema update script is produced. The
 * choices are to create a file only or also execute it, plus a destination folder in a project, a
 * file name prefix and a date-time stamp. Activate reads the operation, the table filter,
 * ModelSettings and the project from the shared session, and loads the page from
 * ModelSettings.SchemaUpdateSettings only when both settings and project exist. Finish writes the
 * values back into that same settings object. A change to the prefix or the stamp refreshes
 * FilenameExample, and the two create options are kept mutually exclusive. Validation results are
 * kept per property in flags and combined into IsDataValid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using Telerik.Data.Dsl.Schema;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design;

namespace Telerik.Data.Dsl.DslPackage
{
	public partial class UpdateDatabaseDeploymentOptionsViewModel : PartViewModel<IUpdateDatabaseDeploymentOptionsView>
	{
		/// <summary>
		/// ValidateProperty matches these names case-insensitively to choose which check runs.
		/// </summary>
		public const string DeploymentFolderPropertyName = "DeploymentFolder";

		public const string PrefixPropertyName = "Prefix";

		private bool appendDateTimeStamp;
		private EnvDTE.Project project;

		private string deploymentFolder;

		private string deploymentFolderPreview;

		private string deploymentProject;

		private string errorMessage;

		private string filenameExample;

		/// <summary>
		/// Read from the session in Activate. UpdateModelFromView writes the page's values into its
		/// SchemaUpdateSettings.
		/// </summary>
		private ModelSettings modelSettings;

		private string prefix;

		private UpdateDatabaseOperation operation;

		private ICommand browseProjectFolderCommand;

		private bool shouldCreateFile;

		private bool shouldCreateFileAndExecuteScript;

		private TooltipData createFileDescription;

		private TooltipData createFileAndExecuteDescription;

		private TooltipData destinationFolderDescription;

		private TooltipData addPrefixDescription;

		private TooltipData appendDateTimeStampDescription;

		/// <summary>
		/// Holds the last result of the prefix check. ValidateProperty combines it with the folder
		/// flag, so a failed check keeps IsDataValid false until that property validates again.
		/// </summary>
		private bool isPrefixValid;

		private bool isDeploymentFolderValid;

		private bool showAllTables;

		public bool AppendDateTimeStamp
		{
			get
			{
				return this.appendDateTimeStamp;
			}
			set
			{
				if (this.appendDateTimeStamp != value)
				{
					this.appendDateTimeStamp = value;
					// The example is recomputed before notifying, so FilenameExample already
					// reflects the new flag when listeners run.
					this.OnFileNamingChanged();
					base.OnPropertyChanged("AppendDateTimeStamp");
				}
			}
		}

		public string DeploymentFolder
		{
			get
			{
				return this.deploymentFolder;
			}
			set
			{
				if (!string.Equals(this.deploymentFolder, value))
				{
					this.deploymentFolder = value;
					base.OnPropertyChanged("DeploymentFolder");
				}
			}
		}

		public string DeploymentProject
		{
			get
			{
				return this.deploymentProject;
			}
			set
			{
				if (!string.Equals(this.deploymentProject, value))
				{
					this.deploymentProject = value;
				}
			}
		}

		public string DeploymentFolderPreview
		{
			get
			{
				return this.deploymentFolderPreview;
			}
			set
			{
				if (!string.Equals(this.deploymentFolderPreview, value))
				{
					this.deploymentFolderPreview = value;
					base.OnPropertyChanged("DeploymentFolderPreview");
				}
			}
		}

		public bool ShouldCreateFile
		{
			get
			{
				return this.shouldCreateFile;
			}
			set
			{
				if (this.shouldCreateFile != value)
				{
					this.shouldCreateFile = value;
					// The setter writes the other option's backing field directly, which avoids
					// recursing through its setter. It raises both notifications so the bound pair
					// of options stays consistent.
					this.shouldCreateFileAndExecuteScript = !value;
					base.OnPropertyChanged("ShouldCreateFile");
					base.OnPropertyChanged("ShouldCreateFileAndExecuteScript");
				}
			}
		}

		public bool ShouldCreateFileAndExecuteScript
		{
			get
			{
				return this.shouldCreateFileAndExecuteScript;
			}
			set
			{
				if (this.shouldCreateFileAndExecuteScript != value)
				{
					this.shouldCreateFileAndExecuteScript = value;
					// Mirrors ShouldCreateFile: it sets the paired field to the opposite value and
					// notifies for both properties.
					this.shouldCreateFile = !value;
					base.OnPropertyChanged("ShouldCreateFileAndExecuteScript");
					base.OnPropertyChanged("ShouldCreateFile");
				}
			}
		}

		public string FilenameExample
		{
			get
			{
				return this.filenameExample;
			}
			set
			{
				if (!string.Equals(this.filenameExample, value))
				{
					this.filenameExample = value;
					base.OnPropertyChanged("FilenameExample");
				}
			}
		}

		public UpdateDatabaseOperation Operation
		{
			get
			{
				return this.operation;
			}
			set
			{
				if (this.operation != value)
				{
					this.operation = value;
					base.OnPropertyChanged("Operation");
				}
			}
		}

		public bool ShowAllTables
		{
			get
			{
				return this.showAllTables;
			}
			set
			{
				if (this.showAllTables != value)
				{
					this.showAllTables = value;
					base.OnPropertyChanged("ShowAllTables");
				}
			}
		}

		public string Prefix
		{
			get
			{
				return this.prefix;
			}
			set
			{
				if (!string.Equals(this.prefix, value))
				{
					this.prefix = value;
					this.OnFileNamingChanged();
					base.OnPropertyChanged("Prefix");
				}
			}
		}

		/// <summary>
		/// The command is created on the first read and then reused.
		/// </summary>
		public ICommand BrowseProjectFolderCommand
		{
			get
			{
				if (this.browseProjectFolderCommand == null)
				{
					// The lambda ignores the command parameter and always passes null.
					Action<object> action = new Action<object>((object x) => {
						this.BrowseProjectFolderAction(null);
					});
					this.browseProjectFolderCommand = new RelayCommand(action, (string)null);
				}
				return this.browseProjectFolderCommand;
			}
		}

		public TooltipData CreateFileDescription
		{
			get
			{
				return this.createFileDescription;
			}
		}

		public TooltipData CreateFileAndExecuteDescription
		{
			get
			{
				return this.createFileAndExecuteDescription;
			}
		}

		public TooltipData DestinationFolderDescription
		{
			get
			{
				return this.destinationFolderDescription;
			}
		}

		public TooltipData AddPrefixDescription
		{
			get
			{
				return this.addPrefixDescription;
			}
		}

		public TooltipData AppendDateTimeStampDescription
		{
			get
			{
				return this.appendDateTimeStampDescription;
			}
		}

		internal ModelSettings ModelSettings
		{
			get
			{
				return this.modelSettings;
			}
		}

		internal string ModelName
		{
			get
			{
				// Falls back to an empty model name so OnFileNamingChanged can run before any
				// settings are loaded.
				if (this.ModelSettings == null)
				{
					return string.Empty;
				}
				return this.ModelSettings.ModelContextName;
			}
		}

		internal EnvDTE.Project Project
		{
			get
			{
				return this.project;
			}
		}

		internal string ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
		}

		public override string ShortName
		{
			get
			{
				return string.Empty;
			}
		}

		public override string Title
		{
			get
			{
				return string.Empty;
			}
		}

		public UpdateDatabaseDeploymentOptionsViewModel() : this(new UpdateDatabaseDeploymentOptionsView())
		{
		}

		public UpdateDatabaseDeploymentOptionsViewModel(IUpdateDatabaseDeploymentOptionsView view) : base(view)
		{
			// Both backing fields start false, so this assignment is a real change. It sets
			// ShouldCreateFile true and ShouldCreateFileAndExecuteScript false, making create-only
			// the default until stored values are loaded.
			this.ShouldCreateFile = true;
		}

		public override void Activate(IStoreDataContainer session)
		{
			if (session == null)
			{
				return;
			}
			// Operation and ShowAllTables are read before the checks below, so they are set even
			// when settings or project are missing. The operation goes straight to the field, with
			// no change notification.
			this.operation = session.GetData<UpdateDatabaseOperation>("UpdateDatabaseOperation");
			this.ShowAllTables = session.GetData<bool>("ShowAllTablesFromDatabase");
			this.modelSettings = session.GetData<ModelSettings>("ModelSettings");
			// The page is filled from the model only when both ModelSettings and the project
			// exist. Otherwise the fields keep their defaults.
			if (this.modelSettings == null)
			{
				return;
			}
			this.project = session.GetData<EnvDTE.Project>("Project");
			if (this.project == null)
			{
				return;
			}
			this.UpdateViewFromModel();
		}

		internal void BrowseProjectFolderAction(object parameter)
		{
			// With no project there is nothing to browse, so the method does nothing.
			if (this.Project == null)
			{
				return;
			}
			FilteredProjectSelectorViewModel filteredProjectSelectorViewModel = new FilteredProjectSelectorViewModel();
			filteredProjectSelectorViewModel.SetSelectorData(null, null, this.Project, ProjectSelectorMode.CurrentProject);
			ProjectSelectorDialogViewModel projectSelectorDialogViewModel = new ProjectSelectorDialogViewModel();
			projectSelectorDialogViewModel.ProjectSelectorViewModel = filteredProjectSelectorViewModel;
			projectSelectorDialogViewModel.View.ShowDialog();
			// On cancel the current values stay. On OK the project and the folder are stored
			// first, because the preview is built from both.
			if (projectSelectorDialogViewModel.ClosedWithOK)
			{
				this.DeploymentProject = filteredProjectSelectorViewModel.DeploymentProject;
				this.DeploymentFolder = filteredProjectSelectorViewModel.FolderPath;
				this.DeploymentFolderPreview = UpdateDatabaseUtils.GetProjectFolderPath(this.DeploymentProject, this.DeploymentFolder);
			}
		}

		internal string GetBaseDirectory()
		{
			// Keeps everything up to and including the last backslash, e.g. "C:\Work\Sample.sln"
			// gives "C:\Work\". A name with no backslash gives an empty string, because
			// LastIndexOf returns -1 and Remove(0) clears the whole string.
			string fullName = this.Project.DTE.Solution.FullName;
			if (string.IsNullOrEmpty(fullName))
			{
				return string.Empty;
			}
			return fullName.Remove(fullName.LastIndexOf("\\") + 1);
		}

		internal void OnFileNamingChanged()
		{
			// The example depends on the stamp flag, the prefix and the model name, so every
			// change to one of them must come through here.
			this.FilenameExample = UpdateDatabaseUtils.GenerateFileName(this.AppendDateTimeStamp, this.Prefix, this.ModelName);
		}

		public override void Finish()
		{
			// Finish only copies values back and runs no validation itself.
			this.UpdateModelFromView();
		}

		internal virtual void UpdateModelFromView()
		{
			if (this.ModelSettings == null)
			{
				return;
			}
			SchemaUpdateSettings schemaUpdateSetting = this.ModelSettings.SchemaUpdateSettings;
			schemaUpdateSetting.AppendDateTimeStamp = this.AppendDateTimeStamp;
			// Only the execute flag is stored, since create-only is always its complement.
			schemaUpdateSetting.ExecuteScript = this.ShouldCreateFileAndExecuteScript;
			schemaUpdateSetting.DeploymentDirectory = this.DeploymentFolder;
			schemaUpdateSetting.DeploymentProject = this.DeploymentProject;
			schemaUpdateSetting.NamePrefix = this.Prefix;
			schemaUpdateSetting.UpdateDatabaseOperation = this.Operation;
			schemaUpdateSetting.ShowAllTables = this.ShowAllTables;
		}

		internal virtual void UpdateViewFromModel()
		{
			if (this.ModelSettings == null)
			{
				return;
			}
			SchemaUpdateSettings schemaUpdateSetting = this.ModelSettings.SchemaUpdateSettings;
			this.AppendDateTimeStamp = schemaUpdateSetting.AppendDateTimeStamp;
			// An empty directory is handed to UpdateDatabaseUtils.SetActiveDocumentPathPath
			// together with the project. An existing directory is rewritten relative to the
			// project root, which changes the stored settings before the user confirms anything. A
			// non-empty directory that does not exist is left as it is.
			if (string.IsNullOrEmpty(schemaUpdateSetting.DeploymentDirectory))
			{
				UpdateDatabaseUtils.SetActiveDocumentPathPath(this.Project, schemaUpdateSetting);
			}
			else if (System.IO.Directory.Exists(schemaUpdateSetting.DeploymentDirectory))
			{
				string projectRootPath = UpdateDatabaseUtils.GetProjectRootPath(this.Project);
				schemaUpdateSetting.DeploymentDirectory = PathHelper.RelativePathTo(projectRootPath, schemaUpdateSetting.DeploymentDirectory);
			}
			// Both flags start false. Marking them valid here lets IsDataValid become true until a
			// check actually fails.
			this.isPrefixValid = true;
			this.isDeploymentFolderValid = true;
			// Sets the field and notifies every time, skipping the setter's equality check, so the
			// view refreshes even when the folder is unchanged.
			this.SetDeploymentFolder(schemaUpdateSetting);
			this.DeploymentProject = schemaUpdateSetting.DeploymentProject;
			this.DeploymentFolderPreview = UpdateDatabaseUtils.GetProjectFolderPath(this.DeploymentProject, this.DeploymentFolder);
			// Either assignment alone would set both flags through the paired setters. Together
			// they map ExecuteScript true to execute and false to create-only.
			this.ShouldCreateFileAndExecuteScript = schemaUpdateSetting.ExecuteScript;
			this.ShouldCreateFile = !schemaUpdateSetting.ExecuteScript;
			this.Prefix = schemaUpdateSetting.NamePrefix;
			// The Prefix setter recomputes the example only when the prefix changes, so this call
			// covers an unchanged prefix. It also replaces the example the AppendDateTimeStamp
			// setter built earlier with the old prefix.
			this.OnFileNamingChanged();
		}

		public override string ValidateProperty(string propertyName)
		{
			// errorMessage is shared by both checks and cleared first, so the returned text
			// belongs to this call, and an empty string means valid. Any other property name only
			// recombines the cached flags.
			this.errorMessage = string.Empty;
			if (string.Equals(propertyName, "Prefix", StringComparison.InvariantCultureIgnoreCase))
			{
				this.isPrefixValid = this.ValidateFilenamePrefix();
			}
			else if (string.Equals(propertyName, "DeploymentFolder", StringComparison.InvariantCultureIgnoreCase))
			{
				this.isDeploymentFolderValid = this.ValidateDeploymentFolder();
			}
			base.IsDataValid = this.isPrefixValid && this.isDeploymentFolderValid;
			return this.errorMessage;
		}

		public override void Validate()
		{
			// Considers only the prefix, setting IsDataValid without the folder flag.
			base.IsDataValid = this.ValidateFilenamePrefix();
		}

		internal virtual bool ValidateFilenamePrefix()
		{
			// A missing prefix is allowed.
			if (string.IsNullOrEmpty(this.Prefix))
			{
				return true;
			}
			// Any character from Path.GetInvalidFileNameChars fails, e.g. "v1*" fails while "v1_"
			// passes.
			if (this.Prefix.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
			{
				this.errorMessage = "The prefix is invalid.";
				return false;
			}
			return true;
		}

		internal virtual bool ValidateDeploymentFolder()
		{
			string deploymentFolder = this.DeploymentFolder;
			// A null folder becomes empty, so the check falls back to the project root itself.
			// Path.Combine returns a rooted folder unchanged, so an absolute path is checked as
			// given.
			if (deploymentFolder == null)
			{
				deploymentFolder = string.Empty;
			}
			string projectRootPath = UpdateDatabaseUtils.GetProjectRootPath(this.Project);
			if (!System.IO.Directory.Exists(System.IO.Path.Combine(projectRootPath, deploymentFolder)))
			{
				this.errorMessage = "The specified folder does not exist.";
				return false;
			}
			return true;
		}

		internal override void InitializeTooltips()
		{
			// Until this method has run, the tooltip getters above return null.
			this.createFileDescription = new TooltipData("Create Script File", "When checked, it allows you to specify where the script file will be saved.");
			this.createFileAndExecuteDescription = new TooltipData("Create Script File and Execute", "When checked, it allows you to specify where the script file will be saved and execute it.");
			this.destinationFolderDescription = new TooltipData("Destination Folder", "Specifies the destination folder.");
			this.addPrefixDescription = new TooltipData("Add Prefix", "Allows you to add a prefix to the script file name.");
			this.appendDateTimeStampDescription = new TooltipData("Append Date-Time Stamp", "Allows you to append a Date-Time Stamp to the script file name. By default, the name of the output file will be formed by the name of the connection string, plus the current date-time as a suffix.");
		}

		private void SetDeploymentFolder(SchemaUpdateSettings schemaUpdateSettings)
		{
			// The property setter is bypassed here so the notification is always raised.
			this.deploymentFolder = schemaUpdateSettings.DeploymentDirectory;
			base.OnPropertyChanged("DeploymentFolder");
		}
	}
}
