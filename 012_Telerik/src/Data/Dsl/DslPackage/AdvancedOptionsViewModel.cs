/*
 * Backs the wizard page where the user edits code generation settings. Initialize clears all
 * state, reads the project, wizard settings and model settings from the session, and copies the
 * model's CodeGenerationSettings into bindable properties through UpdateViewFromModel. Activate
 * keeps the session for later and, once per reset, seeds GenerateMultipleFiles from it. The browse
 * commands open dialogs that fill the template path or the output folder. The three validators
 * check the template file, the file folder and the data-annotation choice, and their flags combine
 * into IsDataValid. Finish writes the edited values back with UpdateSettingsFromView and, after an
 * activation, stores several flags in the session.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Input;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.CodeGeneration;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;
using Telerik.VS.Data.Design;
using Telerik.OpenAccess.Extensibility.Contracts;
using System.Windows.Forms;
using Telerik.VS.Data.Design.Properties;
using Utils = Telerik.VS.Data.Design.Utils;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// Page view model for the code generation options; IsDataValid is recomputed from the
	/// validTemplatePath, validFileFolder and validDataAnnotations flags whenever Validate or
	/// ValidateProperty runs.
	/// </summary>
	public class AdvancedOptionsViewModel : PartViewModel<IAdvancedOptionsView>, IDataErrorInfo
	{
		/// <summary>
		/// Used as a property-change name and as a routing key in ValidateProperty, so a mismatch
		/// with the property name would stop that property being validated.
		/// </summary>
		public const string TemplatePathPropertyName = "TemplatePath";
		/// <summary>
		/// Also used as the session key under which Finish stores the data-annotation flag.
		/// </summary>
		public const string GenerateDataAnnotationPropertyName = "GenerateDataAnnotationAttributes";
		/// <summary>
		/// Raised by GenerateMultipleFiles, OutputFileMode and FileFolder, because
		/// ValidateFileFolder depends on all three.
		/// </summary>
		public const string FileFolderPropertyName = "FileFolder";
		public const string AdvancedOptionsSubtitle = "Specify code generation settings";

		#region Private Members

		/// <summary>
		/// Set in Initialize; while it is null, MappingDefinitionTypes stays unbuilt and the Fluent
		/// tooltip item is left out.
		/// </summary>
		private WizardSettings wizardSettings;
		/// <summary>
		/// DTE project read from the session; when null, the two project-based browse actions
		/// return at once.
		/// </summary>
		private Project project;
		private CodeGenerationSettings codeGenerationSettings;

		/// <summary>
		/// Project output path picked in the project selector; it is cleared when OutputFileMode
		/// changes and is turned into a path relative to the active document's folder on save.
		/// </summary>
		private string outputPath;

		private bool areDataAnnotationsAvailable = false;
		private bool shouldGenerateContext = false;
		private bool generateMultipleFiles = false;
		private bool generateDataAnnotationAttributes = false;
		private bool implementISerializable = false;
		private bool ignoreReferenceSide = false;
		private bool ignoreCollectionSide = false;
		private bool implementINotifyPropertyChanging = false;
		private bool implementINotifyPropertyChanged = false;
		private bool implementIDataErrorInfo = false;
		/// <summary>
		/// Kept as the opposite of useDefaultTemplate by both template setters, which write each
		/// other's field directly so neither setter re-enters the other.
		/// </summary>
		private bool useCustomDefinedTemplate = false;
		private bool showOverwriteFilesOption = false;
		private OutputFileMode outputFileMode = OutputFileMode.Project;
        private MappingDefinitionType selectedMappingDefinitionType;

		private ObservableCollection<MappingDefinitionType> mappingDefinitionTypes;

		private String templatePath;
		private string projectFolder;
		private string fileFolder;
		private bool useAutoProperties = false;

		/// <summary>
		/// Guards the one-time seeding in Activate and also gates the session writes in Finish;
		/// ResetState clears it.
		/// </summary>
		private bool areGenerateOptionsInitialized = false;

		/// <summary>
		/// Cached results of the three validators; ValidateProperty re-runs one of them and then
		/// ANDs all three into IsDataValid.
		/// </summary>
		private bool validTemplatePath;
		private bool validDataAnnotations;
		private bool validFileFolder;

		private bool useDefaultTemplate = true;
		private bool overwriteExistingFiles = true;

		/// <summary>
		/// Session kept by Activate for Finish; ResetState nulls it, so Finish writes nothing to
		/// the session until Activate has run again.
		/// </summary>
		private IStoreDataContainer session = null;

		#endregion //Private Members

		#region Properties

        internal bool ValidDataAnnotations
        {
            get { return this.validDataAnnotations; }
            set { this.validDataAnnotations = value; }
        }
        internal bool ValidTemplatePath
        {
            get { return this.validTemplatePath; }
            set { this.validTemplatePath = value; }
        }
        internal bool ValidFileFolder
        {
            get { return this.validFileFolder; }
            set { this.validFileFolder = value; }
        }
        internal bool AreGenerateOptionsInitialized
        {
            get { return this.areGenerateOptionsInitialized; }
            set { this.areGenerateOptionsInitialized = value; }
        }
        /// <summary>
        /// Target framework of the project; HasValue false counts as "data annotations not
        /// supported".
        /// </summary>
        internal Nullable<FrameworkVersion> projectFWVersion;

		private bool isOneTimeFluentModel = false;

		private ICommand browseLocalTemplatesFolderCommand;
		private ICommand browseTemplateCommand;
		private ICommand browseProjectFolderCommand;
		private ICommand browseFileFolderCommand;
        public ICommand BrowseLocalTemplatesFolderCommand
        {
            // Each command is created on first read and cached, so every binding gets the same
            // instance.
            get { return this.browseLocalTemplatesFolderCommand ?? (this.browseLocalTemplatesFolderCommand = new RelayCommand(param => BrowseLocalTemplatesFolderAction(), null)); }
        }
        public ICommand BrowseTemplateCommand
        {
            get { return this.browseTemplateCommand ?? (this.browseTemplateCommand = new RelayCommand(param => BrowseTemplateAction(), null)); }
        }
        public ICommand BrowseProjectFolderCommand
        {
            get { return this.browseProjectFolderCommand ?? (this.browseProjectFolderCommand = new RelayCommand(param => BrowseProjectFolderAction(), null)); }
        }
        public ICommand BrowseFileFolderCommand
        {
            get { return this.browseFileFolderCommand ?? (this.browseFileFolderCommand = new RelayCommand(param => BrowseFileFolderAction(), null)); }
        }

		/// <summary>
		/// Holds the message of the last validator that failed; ValidateProperty returns it, and an
		/// empty string means valid.
		/// </summary>
		private string errorMessage;
        internal string ErrorMessage
        {
            get { return errorMessage; }
            set { this.errorMessage = value; }
        }

        internal CodeGenerationSettings CodeGenerationSettings
        {
            get { return this.codeGenerationSettings; }
            set { this.codeGenerationSettings = value; }
        }

        internal string OutputPath
        {
            get { return this.outputPath; }
            set { this.outputPath = value; }
        }

		public override string SubTitle
		{
			get
			{
				return AdvancedOptionsSubtitle;
			}
		}

		public override bool IsPageSkippable
		{
			get
			{
				return true;
			}
		}

		public override string Title
		{
			get
			{
				return "Code Generation Settings";
			}
		}

		public override string ShortName
		{
			get
			{
				return "Code Generation";
			}
		}

		/// <summary>
		/// Base for relative template paths; when it is empty, browsed and saved template paths
		/// stay absolute.
		/// </summary>
		private string activeDocumentPath;

		#region TooltipData

		/// <summary>
		/// Filled by InitializeTooltips; this and the other description fields stay null until
		/// then.
		/// </summary>
		private TooltipData tooltipData;
		public override TooltipData TooltipData
		{
			get { return tooltipData; }
		}
						
		private TooltipData mappingDefinitionTypeDescription;
		public TooltipData MappingDefinitionTypeDescription
		{
			get { return mappingDefinitionTypeDescription; }
		}

		private TooltipData generateContextDescription;
        public TooltipData GenerateContextDescription
		{
			get { return generateContextDescription; }
		}

        private TooltipData generateMultipleFilesDescription;
		public TooltipData GenerateMultipleFilesDescription
		{
			get { return generateMultipleFilesDescription; }
		}

		private TooltipData generateDataAnnotationAttributesDescription;
		public TooltipData GenerateDataAnnotationAttributesDescription
		{
			get { return generateDataAnnotationAttributesDescription; }
		}

		private TooltipData implementISerializableDescription;
		public TooltipData ImplementISerializableDescription
		{
			get { return implementISerializableDescription; }
		}

		private TooltipData ignoreReferenceSideDescription;
		public TooltipData IgnoreReferenceSideDescription
		{
			get { return ignoreReferenceSideDescription; }
		}

		private TooltipData ignoreCollectionSideDescription;
		public TooltipData IgnoreCollectionSideDescription
		{
			get { return ignoreCollectionSideDescription; }
		}

		private TooltipData implementINotifyPropertyChangingDescription;
		public TooltipData ImplementINotifyPropertyChangingDescription
		{
			get { return implementINotifyPropertyChangingDescription; }
		}

		private TooltipData implementINotifyPropertyChangedDescription;
		public TooltipData ImplementINotifyPropertyChangedDescription
		{
			get { return implementINotifyPropertyChangedDescription; }
		}

		private TooltipData implementIDataErrorInfoDescription;
		public TooltipData ImplementIDataErrorInfoDescription
		{
			get { return implementIDataErrorInfoDescription; }
		}
						
		private TooltipData overwriteExistingFilesDescription;
		public TooltipData OverwriteExistingFilesDescription
		{
			get { return overwriteExistingFilesDescription; }
		}

		private TooltipData projectFolderDescription;
		public TooltipData ProjectFolderDescription
		{
			get { return projectFolderDescription; }
		}

        private TooltipData fileFolderDescription;
		public TooltipData FileFolderDescription
        {
            get { return fileFolderDescription; }
        }

		private TooltipData generateInNestedNamespacesDescription;
		public TooltipData GenerateInNestedNamespacesDescription
		{
			get { return generateInNestedNamespacesDescription; }
		}

		private TooltipData useDefaultTemplateDescription;
		public TooltipData UseDefaultTemplateDescription
		{
			get { return useDefaultTemplateDescription; }
		}

		private TooltipData customDefinedTemplateDescription;
		public TooltipData CustomDefinedTemplateDescription
		{
			get { return customDefinedTemplateDescription; }
		}

		private TooltipData browseCustomDefinedTemplatesButtonDescription;
		public TooltipData BrowseCustomDefinedTemplateButtonDescription
		{
			get { return browseCustomDefinedTemplatesButtonDescription; }
		}

		private TooltipData copyLocalTemplatesButtonDescription;
		public TooltipData CopyLocalTemplatesButtonDescription
		{
			get { return copyLocalTemplatesButtonDescription; }
		}
		
		#endregion TooltipData

		/// <summary>
		/// Builds its own default view when none is supplied.
		/// </summary>
		public AdvancedOptionsViewModel() : this(new AdvancedOptionsView())
		{
		}

		public AdvancedOptionsViewModel(IAdvancedOptionsView view) : base(view)
		{
            UseDefaultTemplate = true;
		}

		public bool AreDataAnnotationsAvailable
		{
			get { return this.areDataAnnotationsAvailable; }
			set
			{
				if (this.areDataAnnotationsAvailable != value)
				{
					this.areDataAnnotationsAvailable = value;
					this.OnPropertyChanged("AreDataAnnotationsAvailable");
				}
			}
		}

		public bool ShouldGenerateContext
		{
			get { return this.shouldGenerateContext; }
			set
			{
				if (this.shouldGenerateContext != value)
				{
					this.shouldGenerateContext = value;
					this.OnPropertyChanged("ShouldGenerateContext");
				}
			}
		}

		/// <summary>
		/// Also raises FileFolder, because ValidateFileFolder only checks the folder while multiple
		/// files are generated, so turning this flag on or off can change the folder's error state.
		/// </summary>
		public bool GenerateMultipleFiles
		{
			get { return this.generateMultipleFiles; }
			set
			{
				if (this.generateMultipleFiles != value)
				{
					this.generateMultipleFiles = value;
					this.OnPropertyChanged("GenerateMultipleFiles");
					this.OnPropertyChanged(FileFolderPropertyName);
				}
			}
		}

		public bool GenerateDataAnnotationAttributes
		{
			get { return this.generateDataAnnotationAttributes; }
			set
			{
				if (this.generateDataAnnotationAttributes != value)
				{
					this.generateDataAnnotationAttributes = value;
					this.OnPropertyChanged(GenerateDataAnnotationPropertyName);
				}
			}
		}

		/// <summary>
		/// No equality check: every assignment raises the change. Turning serialization off sets
		/// both association-ignore flags back to true.
		/// </summary>
		public bool ImplementISerializable
		{
			get { return this.implementISerializable; }
			set
			{
				this.implementISerializable = value;
				this.OnPropertyChanged("ImplementISerializable");
				if (!value)
				{
					RestartSerializableSettings();
				}
			}
		}

		/// <summary>
		/// Only meaningful while ImplementISerializable is on; RestartSerializableSettings sets it
		/// to true when that option is turned off.
		/// </summary>
		public bool IgnoreReferenceSide
		{
			get { return this.ignoreReferenceSide; }
			set
			{
				this.ignoreReferenceSide = value;
				this.OnPropertyChanged("IgnoreReferenceSide");
			}
		}

		public bool IgnoreCollectionSide
		{
			get { return this.ignoreCollectionSide; }
			set
			{
				this.ignoreCollectionSide = value;
				this.OnPropertyChanged("IgnoreCollectionSide");
			}
		}

		public bool ImplementINotifyPropertyChanging
		{
			get { return this.implementINotifyPropertyChanging; }
			set
			{
				if (this.implementINotifyPropertyChanging != value)
				{
					this.implementINotifyPropertyChanging = value;
					this.OnPropertyChanged("ImplementINotifyPropertyChanging");
				}
			}
		}

		public bool ImplementINotifyPropertyChanged
		{
			get { return this.implementINotifyPropertyChanged; }
			set
			{
				if (this.implementINotifyPropertyChanged != value)
				{
					this.implementINotifyPropertyChanged = value;
					this.OnPropertyChanged("ImplementINotifyPropertyChanged");
				}
			}
		}

		public bool ImplementIDataErrorInfo
		{
			get { return this.implementIDataErrorInfo; }
			set
			{
				if (this.implementIDataErrorInfo != value)
				{
					this.implementIDataErrorInfo = value;
					this.OnPropertyChanged("ImplementIDataErrorInfo");
				}
			}
		}

		/// <summary>
		/// Turning custom templates on or off also flips UseDefaultTemplate and re-raises
		/// TemplatePath, since ValidateTemplatePath only checks the path while a custom template is
		/// chosen.
		/// </summary>
		public bool UseCustomDefinedTemplate
		{
			get { return this.useCustomDefinedTemplate; }
			set
			{
				if (this.useCustomDefinedTemplate != value)
				{
					this.useCustomDefinedTemplate = value;
					useDefaultTemplate = !value;
					this.OnPropertyChanged("UseCustomDefinedTemplate");
					this.OnPropertyChanged("UseDefaultTemplate");
					this.OnPropertyChanged(TemplatePathPropertyName);
				}
			}
		}

		/// <summary>
		/// Mirror of UseCustomDefinedTemplate; the two are always opposite after either setter
		/// changes them.
		/// </summary>
		public bool UseDefaultTemplate
		{
			get { return this.useDefaultTemplate; }
			set
			{
				if (this.useDefaultTemplate != value)
				{
					this.useDefaultTemplate = value;
					useCustomDefinedTemplate = !value;
					this.OnPropertyChanged("UseDefaultTemplate");
					this.OnPropertyChanged("UseCustomDefinedTemplate");
					this.OnPropertyChanged(TemplatePathPropertyName);
				}
			}
		}

		/// <summary>
		/// Also raises ShowMappingTypeOption, which is computed as the negation of this flag.
		/// </summary>
		public bool ShowOverwriteFilesOption
		{
			get { return this.showOverwriteFilesOption; }
			set
			{
				if (this.showOverwriteFilesOption != value)
				{
					this.showOverwriteFilesOption = value;
					this.OnPropertyChanged("ShowOverwriteFilesOption");
					this.OnPropertyChanged("ShowMappingTypeOption");
				}
			}
		}

		/// <summary>
		/// Derived only from showOverwriteFilesOption; the setter ignores its value, so binding it
		/// two-way has no effect.
		/// </summary>
		public bool ShowMappingTypeOption
		{
			get { return !this.showOverwriteFilesOption; }
			set { }
		}

		public bool IsOneTimeFluentModel
		{
			get { return this.isOneTimeFluentModel; }
			set
			{
				this.isOneTimeFluentModel = value;
				this.OnPropertyChanged("IsOneTimeFluentModel");
			}
		}

		public bool OverwriteExistingFiles
		{
			get { return this.overwriteExistingFiles; }
			set
			{
				if (this.overwriteExistingFiles != value)
				{
					this.overwriteExistingFiles = value;
					this.OnPropertyChanged("OverwriteExistingFiles");
				}
			}
		}

		/// <summary>
		/// A change clears OutputPath, so a project output path chosen under one mode is not saved
		/// under another.
		/// </summary>
		public OutputFileMode OutputFileMode
		{
			get { return this.outputFileMode; }
			set
			{
				if (this.outputFileMode != value)
				{
					this.outputFileMode = value;
					this.OnPropertyChanged("OutputFileMode");
					this.OnPropertyChanged(FileFolderPropertyName);

					this.OutputPath = string.Empty;
				}
			}
		}

		public MappingDefinitionType SelectedMappingDefinitionType
		{
			get { return this.selectedMappingDefinitionType; }
			set
			{
				if (this.selectedMappingDefinitionType != value)
				{
					this.selectedMappingDefinitionType = value;
					this.OnPropertyChanged("SelectedMappingDefinitionType");
					this.OnPropertyChanged("ShowFluentWarningMessage");
				}
			}
		}

		/// <summary>
		/// True only when the mapping type choice is shown and Fluent is selected, e.g.
		/// ShowOverwriteFilesOption false plus Fluent gives true.
		/// </summary>
		public bool ShowFluentWarningMessage
		{
			get { return ShowMappingTypeOption && SelectedMappingDefinitionType == MappingDefinitionType.Fluent; }
		}

		/// <summary>
		/// Built lazily once wizardSettings is known and then cached; XML and Attributes are always
		/// offered, and Fluent is added only when the wizard allows it. Before Initialize this
		/// returns null, and ResetState clears the cache so the list is rebuilt.
		/// </summary>
		public ObservableCollection<MappingDefinitionType> MappingDefinitionTypes
		{
			get
			{
				if (mappingDefinitionTypes == null && wizardSettings != null)
				{
					mappingDefinitionTypes = new ObservableCollection<MappingDefinitionType>();
					mappingDefinitionTypes.Add(MappingDefinitionType.XML);
					mappingDefinitionTypes.Add(MappingDefinitionType.Attributes);
					if (wizardSettings.ShowFluentMappingType)
					{
						mappingDefinitionTypes.Add(MappingDefinitionType.Fluent);
					}
				}
				return mappingDefinitionTypes;
			}
		}

		/// <summary>
		/// May be absolute or relative to activeDocumentPath, depending on how it was chosen.
		/// </summary>
		public String TemplatePath
		{
			get { return this.templatePath; }
			set
			{
				if (this.templatePath != value)
				{
					this.templatePath = value;
					this.OnPropertyChanged(TemplatePathPropertyName);
				}
			}
		}

		/// <summary>
		/// Display form "ProjectName\Folder\..."; UpdateSettingsFromView splits it at the first
		/// backslash.
		/// </summary>
		public string ProjectFolder
		{
			get { return this.projectFolder; }
			set
			{
				if(this.projectFolder != value)
				{
					this.projectFolder = value;
					this.OnPropertyChanged("ProjectFolder");
				}
            }
        }
        /// <summary>
        /// Absolute folder used when OutputFileMode is File.
        /// </summary>
        public string FileFolder
        {
            get { return this.fileFolder; }
            set
            {
                if (this.fileFolder != value)
                {
                    this.fileFolder = value;
					this.OnPropertyChanged(FileFolderPropertyName);
				}
            }
        }

		public bool UseAutoProperties
		{
			get { return this.useAutoProperties; }
			set
			{
				if (this.useAutoProperties != value)
				{
					this.useAutoProperties = value;
					this.OnPropertyChanged("UseAutoProperties");
				}
			}
		}
		
		#endregion Properties

		#region Methods

        /// <summary>
        /// Fails only when multiple files are generated, File mode is chosen and the folder does
        /// not exist; Directory.Exists is false for an empty or null path, so an unset folder in
        /// File mode also fails.
        /// </summary>
        internal bool ValidateFileFolder()
        {
            this.ErrorMessage = string.Empty;
            if (this.GenerateMultipleFiles && 
				this.OutputFileMode == OutputFileMode.File &&
                !System.IO.Directory.Exists(this.FileFolder))
            {
                this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.InvalidDestinationFolderName;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the template only when a custom one is chosen: it must be non-empty and exist
        /// after being combined with the active document path. Path.Combine returns the second path
        /// unchanged when it is rooted, so absolute template paths are checked as they are.
        /// </summary>
        internal bool ValidateTemplatePath()
        {
            this.ErrorMessage = string.Empty;
            if (this.UseCustomDefinedTemplate)
            {
                if (string.IsNullOrEmpty(this.TemplatePath))
                {
                    this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.EmptyTemplateFilePath;
                    return false;
                }
                string activeDocumentPath = UpdateDatabaseUtils.GetActiveDocumentPath(this.project);
                string templatePath = System.IO.Path.Combine(activeDocumentPath, this.TemplatePath);
                if (!System.IO.File.Exists(templatePath))
                {
                    this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.TemplateFileDoesNotExist;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does not clear ErrorMessage itself, so when it passes, any message set earlier in the
        /// same pass stays.
        /// </summary>
        internal bool ValidateGenerateDataAnnotations()
        {
			if (this.GenerateDataAnnotationAttributes && !AreDataAnnotationsSupported())
            {
                this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.DataAnnotationsAreNotAvailavle;
                return false;
            }
            return true;
        }

		/// <summary>
		/// Routes by case-insensitive name, so "templatepath" matches TemplatePath. Any other
		/// property name only re-combines the cached flags into IsDataValid and returns an empty
		/// message.
		/// </summary>
		public override string ValidateProperty(string propertyName)
		{
			this.ErrorMessage = string.Empty;
			if (string.Equals(propertyName, TemplatePathPropertyName, StringComparison.InvariantCultureIgnoreCase))
			{
				ValidTemplatePath = this.ValidateTemplatePath();
			}
			else if (string.Equals(propertyName, FileFolderPropertyName, StringComparison.InvariantCultureIgnoreCase))
			{
				ValidFileFolder = this.ValidateFileFolder();
			}
			else if (string.Equals(propertyName, GenerateDataAnnotationPropertyName, StringComparison.InvariantCultureIgnoreCase))
			{
				ValidDataAnnotations = this.ValidateGenerateDataAnnotations();
			}

			this.IsDataValid = validTemplatePath && validFileFolder && validDataAnnotations;
			return this.ErrorMessage;
		}

		/// <summary>
		/// Resets first so no values from a previous run remain. Each missing session item shows an
		/// error and returns, leaving the page at the defaults from ResetState. UpdateViewFromModel
		/// runs only once all required settings are present.
		/// </summary>
		public override void Initialize(IStoreDataContainer session)
        {
			this.ResetState();
			if (session == null)
			{
				return;
			}
			this.activeDocumentPath = session.GetData<string>("ActiveDocumentPath");
            this.project = session.GetData<Project>("Project");
            this.wizardSettings = session.GetData<WizardSettings>("WizardSettings");

			if (this.wizardSettings == null)
			{
                this.ShowError("Wizard settings are null.");
				return;
			}

            this.ShowOverwriteFilesOption = this.wizardSettings.ShowOverwriteFilesOption;
            this.IsOneTimeFluentModel = wizardSettings.IsOneTimeFluentModel;
            
            Telerik.Data.Dsl.ModelSettings modelSettings = session.GetData<Telerik.Data.Dsl.ModelSettings>("ModelSettings");
			if (modelSettings == null)
			{
                this.ShowError("Model settings are null.");
				return;
			}

            this.CodeGenerationSettings = modelSettings.CodeGenerationSettings;
			
			if (this.CodeGenerationSettings == null)
			{
                this.ShowError("Code generation settings are null.");
				return;
			}
			this.projectFWVersion = this.GetTargetFrameworkVersion(session);
            this.UpdateViewFromModel();
		}

		/// <summary>
		/// Keeps the session even when it is null, which also stops Finish from writing to it. The
		/// mapping tooltip is rebuilt here because wizardSettings may not have been known when
		/// InitializeTooltips ran.
		/// </summary>
		public override void Activate(IStoreDataContainer session)
		{
			this.session = session;
			
			if (session == null)
			{
				return;
			}
			InitializeMappingDefinitionTypeDescription();
			// GenerateMultipleFiles is read from the session only for the Codegen workflow and
			// only when the key exists. The flag is set even when nothing was read, so later
			// activations keep the user's choice and Finish will write.
			if (!this.AreGenerateOptionsInitialized)
			{
				Telerik.OpenAccess.Common.UI.DomainModelTypeOption selectedOption = session.GetData<Telerik.OpenAccess.Common.UI.DomainModelTypeOption>("DomainModelTypeOption");
				if (selectedOption != null &&
					selectedOption.ModelGenerationWorkflow == ModelGenerationWorkflow.Codegen &&
					session.ContainsKey("GenerateMultipleFiles"))
				{
					this.GenerateMultipleFiles = session.GetData<bool>("GenerateMultipleFiles");
				}

				this.AreGenerateOptionsInitialized = true;
			}
		}

		#region UpdateUI

		/// <summary>
		/// Assumes CodeGenerationSettings is non-null, which Initialize checks before calling. When
		/// no custom template is used, the template choice keeps the defaults set by ResetState.
		/// </summary>
		internal void UpdateViewFromModel()
        {
			CodeGenerationSettings settings = this.CodeGenerationSettings;

			if (settings.UseCustomTemplate)
            {
                this.UseDefaultTemplate = false;
                this.UseCustomDefinedTemplate = true;
				// The absolute template path is preferred; the stored file name is the fallback,
				// e.g. an empty absolute path with "T.tt" gives "T.tt".
				this.TemplatePath = string.IsNullOrEmpty(settings.TemplateAbsolutePath)
            		? settings.CustomTemplateFileName
            		: settings.TemplateAbsolutePath;
            }

			this.SelectedMappingDefinitionType = settings.MappingDefinitionType;

			this.GenerateMultipleFiles = settings.GenerateMultipleFiles;
			this.ImplementINotifyPropertyChanged = settings.ImplementINotifyPropertyChanged;
			this.ImplementINotifyPropertyChanging = settings.ImplementINotifyPropertyChanging;
			this.ImplementIDataErrorInfo = settings.ImplementIDataErrorInfo;
            this.GenerateDataAnnotationAttributes = settings.GenerateDataAnnotationAttributes;
            // Set before the two ignore flags: if it is false, its setter first forces both to
            // true, and the next two lines then apply the saved values.
            this.ImplementISerializable = settings.ImplementISerializable;
            this.IgnoreReferenceSide = settings.IgnoreReferenceSide;
            this.IgnoreCollectionSide = settings.IgnoreCollectionSide;
            this.ShouldGenerateContext = settings.ShouldGenerateContext;
			this.UseAutoProperties = settings.OverrideToAutoProperties;
			// Assigned to the field without notification; OutputFileMode below can still clear it
			// if the mode changes from Project to File.
			this.outputPath = settings.OutputPath;

			// The saved output mode is only taken when multiple files are generated; otherwise the
			// mode stays Project from ResetState.
			if (settings.GenerateMultipleFiles)
			{
				this.OutputFileMode = settings.OutputMode;
			}

			if (this.ShowOverwriteFilesOption)
			{
				this.OverwriteExistingFiles = settings.OverwriteExistingFiles;
			}

			// The folder display is taken from the saved OutputMode, even when the mode above was
			// not applied.
			if (settings.OutputMode == OutputFileMode.Project)
			{
				this.ProjectFolder = UpdateDatabaseUtils.GetProjectFolderPath(settings.OutputProjectName, settings.OutputProjectFolder);
			}
			else if (settings.OutputMode == OutputFileMode.File)
			{
                this.FileFolder = string.IsNullOrEmpty(settings.AbsolutePath) ? settings.OutputPath : settings.AbsolutePath;
			}
            // The option stays available when it is already on, so a loaded true can still be
            // turned off, or when the framework supports it.
            this.AreDataAnnotationsAvailable = this.GenerateDataAnnotationAttributes || this.AreDataAnnotationsSupported();
		}

		/// <summary>
		/// Version35 or an unknown version gives false, and any later version gives true. It is
		/// virtual so the check can be overridden.
		/// </summary>
		internal virtual bool AreDataAnnotationsSupported()
        {
            return projectFWVersion.HasValue && projectFWVersion.Value > FrameworkVersion.Version35;
		}

		/// <summary>
		/// Copies every view value into the shared settings; it does nothing when Initialize never
		/// got settings.
		/// </summary>
		internal void UpdateSettingsFromView()
		{
			if (CodeGenerationSettings == null)
			{
				return;
			}

			var settings = this.CodeGenerationSettings;
			if (UseDefaultTemplate)
			{
				settings.UseCustomTemplate = false;
				settings.CustomTemplateFileName = null;
			}
			else
			{
				settings.UseCustomTemplate = true;
				// A rooted path is stored relative to the active document, e.g.
				// "C:\Sln\Model.rlinq" and "C:\Sln\T\a.tt" give a relative path to a.tt. A
				// relative path, or one with no document path, is stored as it is.
				if (string.IsNullOrEmpty(activeDocumentPath) || !System.IO.Path.IsPathRooted(TemplatePath))
				{
					settings.CustomTemplateFileName = TemplatePath;
				}
				else
				{
					settings.CustomTemplateFileName = PathHelper.RelativePathTo(activeDocumentPath, TemplatePath);
				}
			}			
			settings.MappingDefinitionType = SelectedMappingDefinitionType;
			settings.GenerateMultipleFiles = GenerateMultipleFiles;
			settings.ImplementINotifyPropertyChanged = ImplementINotifyPropertyChanged;
			settings.ImplementINotifyPropertyChanging = ImplementINotifyPropertyChanging;
			settings.ImplementIDataErrorInfo = ImplementIDataErrorInfo;
			settings.GenerateDataAnnotationAttributes = GenerateDataAnnotationAttributes;
			settings.ImplementISerializable = ImplementISerializable;
			settings.IgnoreReferenceSide = IgnoreReferenceSide;
			settings.IgnoreCollectionSide = IgnoreCollectionSide;
			settings.ShouldGenerateContext = ShouldGenerateContext;
			settings.OverrideToAutoProperties = UseAutoProperties;
			if (this.ShowOverwriteFilesOption)
			{
				settings.OverwriteExistingFiles = OverwriteExistingFiles;
			}
			// Output location is saved only for multiple files; otherwise Project mode with empty
			// project, folder and path is saved.
			if (settings.GenerateMultipleFiles)
			{
				settings.OutputMode = OutputFileMode;

                if (settings.OutputMode == OutputFileMode.Project)
				{
					string projectPath = this.ProjectFolder;
                	if (projectPath != null)
                	{
                		// Splits at the first backslash, e.g. "MyProj\Models\Gen" gives name
                		// "MyProj" and folder "Models\Gen"; "MyProj" gives folder "".
                		var sepIndex = projectPath.IndexOf('\\');
                		settings.OutputProjectName = sepIndex > -1 ? projectPath.Substring(0, sepIndex) : projectPath;
                		settings.OutputProjectFolder = sepIndex > -1 ? projectPath.Substring(sepIndex).TrimStart('\\') : string.Empty;
                	}

					// Here OutputPath is made relative to the active document's parent directory,
					// while template paths are relative to activeDocumentPath itself.
					if(!string.IsNullOrEmpty(this.activeDocumentPath) && !string.IsNullOrEmpty(this.OutputPath))
					{
						string directory = UpdateDatabaseUtils.GetParentDirectory(this.activeDocumentPath);
						settings.OutputPath = PathHelper.RelativePathTo(directory, this.OutputPath);
					}
					else
					{
						settings.OutputPath = this.OutputPath;
					}
				}
				else if (settings.OutputMode == OutputFileMode.File)
				{
					settings.OutputProjectName = string.Empty;
					settings.OutputProjectFolder = string.Empty;
					settings.OutputPath = this.FileFolder;
				}else
				{
					settings.OutputProjectName = settings.OutputProjectFolder = string.Empty;
					settings.OutputPath = string.Empty;
				}
			}
			else
			{
				settings.OutputMode = OutputFileMode.Project;
                settings.OutputProjectName = string.Empty;
                settings.OutputProjectFolder = string.Empty;
                settings.OutputPath = string.Empty;
            }
		}

		/// <summary>
		/// After the user picks a folder in the current project, the default template package for
		/// the project's language is copied there, and TemplatePath is set to the main template in
		/// that folder. Cancelling leaves everything unchanged.
		/// </summary>
		internal void BrowseLocalTemplatesFolderAction()
        {
            if (this.project == null)
            {
                return;
            }
            FilteredProjectSelectorViewModel projectSelectorViewModel = new FilteredProjectSelectorViewModel();
            projectSelectorViewModel.SetSelectorData(null, null, this.project, ProjectSelectorMode.CurrentProject);
            ProjectSelectorDialogViewModel projectSelectorDialogViewModel = new ProjectSelectorDialogViewModel();
            projectSelectorDialogViewModel.ProjectSelectorViewModel = projectSelectorViewModel;    
            
            projectSelectorDialogViewModel.View.ShowDialog();
            
            if (projectSelectorDialogViewModel.ClosedWithOK)
            {
                // The C# template name is used unless the project's code model language is VB.
                string templateFileName = "DefaultTemplateCS.tt";

                string dslRootDirectory = Utils.GetDslRootDirectory();
                var dslRootDirectoryInfo = new DirectoryInfo(dslRootDirectory);

                bool isVbLanguage = NamingStrategyUtilities.IsVbLanguage(this.project.CodeModel.Language);
                if (isVbLanguage)
                {
                    templateFileName = "DefaultTemplateVB.tt";
                }

				ITemplateProvider provider = new DomainModelTemplatesProvider(dslRootDirectoryInfo);
                var files = provider.GetTemplatePackage(isVbLanguage);

                ITemplateConsumer consumer = new ProjectTemplateConsumer(this.project);
                consumer.SetTemplatePackage(files, projectSelectorViewModel.OutputPath);
                
                string projectDirectory = PathUtility.Instance.GetDirectoryName(this.project.FullName);
                string fullFolderPath = PathUtility.Instance.Combine(projectDirectory, projectSelectorViewModel.FolderPath);
                string fullTemplatePath = PathUtility.Instance.Combine(fullFolderPath, templateFileName);

                // Relative to the active document when one is known, which matches how
                // ValidateTemplatePath combines the path.
                if (string.IsNullOrEmpty(this.activeDocumentPath))
                {
                    this.TemplatePath = fullTemplatePath;
                }
                else
                {
                    this.TemplatePath = PathHelper.RelativePathTo(this.activeDocumentPath, fullTemplatePath);
                }
            }
        }

		/// <summary>
		/// Lets the user pick one .tt file; the result is stored relative to the active document
		/// when that path is known, otherwise as an absolute path.
		/// </summary>
		internal void BrowseTemplateAction()
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "T4 templates|*.tt";
            openFileDialog.Multiselect = false;
            bool? result = openFileDialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                if (string.IsNullOrEmpty(this.activeDocumentPath))
                {
                    this.TemplatePath = openFileDialog.FileName;
                }
                else
                {
                    this.TemplatePath = PathHelper.RelativePathTo(this.activeDocumentPath, openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// On OK it stores the selector's output path in the field without notification, and shows
        /// the project and folder pair in ProjectFolder.
        /// </summary>
        internal void BrowseProjectFolderAction()
        {
            if (this.project == null)
            {
                return;
            }
            FilteredProjectSelectorViewModel projectSelectorViewModel = new FilteredProjectSelectorViewModel();
            projectSelectorViewModel.SetSelectorData(null, null, this.project, ProjectSelectorMode.CurrentProject);
            ProjectSelectorDialogViewModel projectSelectorDialogViewModel = new ProjectSelectorDialogViewModel();
            projectSelectorDialogViewModel.ProjectSelectorViewModel = projectSelectorViewModel;            
            projectSelectorDialogViewModel.View.ShowDialog();
            
            if (projectSelectorDialogViewModel.ClosedWithOK)
            {
                this.outputPath = projectSelectorViewModel.OutputPath;                
                this.ProjectFolder = UpdateDatabaseUtils.GetProjectFolderPath(projectSelectorViewModel.DeploymentProject, projectSelectorViewModel.FolderPath);
            }
        }

        /// <summary>
        /// Stores the absolute folder that was chosen; nothing changes when the dialog is
        /// cancelled.
        /// </summary>
        internal void BrowseFileFolderAction()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = true;
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.FileFolder = folderBrowserDialog.SelectedPath;
            }
		}

		#endregion //UI Methods

		/// <summary>
		/// Always copies the view into the settings, but writes the session flags only after
		/// Activate has run with a non-null session. GenerateMultipleFiles goes back under the same
		/// key Activate reads it from.
		/// </summary>
		public override void Finish()
		{            
            UpdateSettingsFromView();
            
			if (AreGenerateOptionsInitialized && session != null)
			{
				session.SetData<bool>("GenerateMultipleFiles", GenerateMultipleFiles);
				session.SetData<bool>("ImplementINotifyPropertyChanged", ImplementINotifyPropertyChanged);
				session.SetData<bool>("ImplementINotifyPropertyChanging", ImplementINotifyPropertyChanging);
				session.SetData<bool>("ImplementIDataErrorInfo", ImplementIDataErrorInfo);
				session.SetData<bool>(GenerateDataAnnotationPropertyName, GenerateDataAnnotationAttributes);
				session.SetData<bool>("ImplementISerializable", ImplementISerializable);
				session.SetData<bool>("IgnoreReferenceSide", IgnoreReferenceSide);
				session.SetData<bool>("IgnoreCollectionSide", IgnoreCollectionSide);
			}
		}

		/// <summary>
		/// Runs all three validators regardless of failures; ErrorMessage ends up with the message
		/// of the last one that set it.
		/// </summary>
		public override void Validate()
		{
			this.validTemplatePath = this.ValidateTemplatePath();
			this.validFileFolder = this.ValidateFileFolder();
			this.validDataAnnotations = this.ValidateGenerateDataAnnotations();

			this.IsDataValid = validTemplatePath && validFileFolder && validDataAnnotations;
		}

		/// <summary>
		/// Restores every default and drops session, project and settings. Both template fields are
		/// first set to false so that the UseDefaultTemplate setter sees a change and raises its
		/// notifications.
		/// </summary>
		internal void ResetState()
		{
			this.useDefaultTemplate = false;
			this.useCustomDefinedTemplate = false;
			this.session = null;
			this.UseDefaultTemplate = true;
			this.UseCustomDefinedTemplate = false;
			this.SelectedMappingDefinitionType = MappingDefinitionType.XML;
			// Clearing the cache lets MappingDefinitionTypes rebuild for the next wizard settings.
			this.mappingDefinitionTypes = null;
			this.GenerateMultipleFiles = true;
			this.ShowOverwriteFilesOption = false;
			this.ShouldGenerateContext = true;

			this.GenerateDataAnnotationAttributes = false;
			this.ImplementISerializable = false;
			this.IgnoreReferenceSide = true;
			this.IgnoreCollectionSide = true;

			this.ImplementIDataErrorInfo = false;
			this.ImplementINotifyPropertyChanged = false;
			this.ImplementINotifyPropertyChanging = false;
			this.UseAutoProperties = false;
			this.ProjectFolder = string.Empty;
			this.FileFolder = string.Empty;
			this.OutputFileMode = OutputFileMode.Project;
			this.TemplatePath = string.Empty;
			this.ValidTemplatePath = true;
			this.ValidFileFolder = true;
			this.validDataAnnotations = true;
			// Cleared so the next Activate seeds GenerateMultipleFiles from the session again.
			this.AreGenerateOptionsInitialized = false;
			this.AreDataAnnotationsAvailable = true;
			this.ErrorMessage = string.Empty;
			this.CodeGenerationSettings = null;
			this.OutputPath = string.Empty;
			this.project = null;
		}

		/// <summary>
		/// Builds the page, mapping type and control tooltips; the mapping list lacks Fluent if
		/// wizardSettings is still null here, and Activate rebuilds it.
		/// </summary>
		internal override void InitializeTooltips()
		{
			tooltipData = new TooltipData("Code Generation", "Enables you to specify various additional code generation options, such as generation template, mapping type, and output folder for the generated objects.");
			
			InitializeMappingDefinitionTypeDescription();
			InitializeControlsTooltips();
		}
						
		private void InitializeControlsTooltips()
		{
			useDefaultTemplateDescription = new TooltipData("Use Default Template", "Specifies the code generation template that is used.");
			customDefinedTemplateDescription = new TooltipData("Custom Defined Template", "Specifies the code generation template that is used.");

			generateContextDescription = new TooltipData("Generate Context", "If this option is checked, then an OpenAccessContext will be generated for the domain model.");
			generateMultipleFilesDescription = new TooltipData("Generate Multiple Files", "If this option is checked, then different file for each object from the domain model will be generated.");
			implementINotifyPropertyChangingDescription = new TooltipData("Implement INotifyPropertyChanging", "If this option is checked, then all generated domain classes will implement the INotifyPropertyChanging interface. *** The properties with removed field name from the visual designer will not fire the PropertyChanging event due to limitations of C#/VB."); 
			implementINotifyPropertyChangedDescription = new TooltipData("Implement INotifyPropertyChanged", "If this option is checked, then all generated domain classes will implement the INotifyPropertyChanged interface. *** The properties with removed field name from the visual designer will not fire the PropertyChanged event due to limitations of C#/VB."); ;
			implementIDataErrorInfoDescription = new TooltipData("Implement IDataErrorInfo", "If this option is checked, then all generated domain classes will implement the IDataErrorInfo interface.");
			

			generateDataAnnotationAttributesDescription = new TooltipData("Generate Data Annotation Attributes", "If this option is checked the generated domain classes will be decorated with combination of KeyAttribute, RequiredAttribute StringSizeAttribute and DataTypeAttribute, based on the property settings.");
			implementISerializableDescription = new TooltipData("Implement ISerializable", "If this options is checked, then all generated Domain Classes will implement ISerializable and will be decorated with the SerializableAttribute."); ;
			ignoreReferenceSideDescription = new TooltipData("Ignore Reference Associations", "If this options is checked, the Reference(single) side of each association will be skipped from the implementation of the ISerializable interface."); ;
			ignoreCollectionSideDescription = new TooltipData("Ignore Collection Associations", "If this option is checked, the Collection(multiple) side of each association will be skipped from the implementation of the ISerializable interface"); ;
			
			overwriteExistingFilesDescription = new TooltipData("Overwrite Existing Files", "If this option is checked, the wizard overwrites any existing files with names matching the names of the generated classes. Disable this option to generate files with unique names and keep any existing files unmodified.");
			
			projectFolderDescription = new TooltipData("Project Folder", "A destination folder in the solution could be optionally chosen. If a folder is specified, then all objects will be generated in that folder. This setting is enabled only if the Generate multiple files option is set to True.");
			fileFolderDescription = new TooltipData("File Folder", "A destination folder in the solution could be optionally chosen. If a folder is specified, then all objects will be generated in that folder. This setting is enabled only if the Generate multiple files option is set to True.");
			generateInNestedNamespacesDescription = new TooltipData("Generate in Nested Namespaces", "When this option is checked, the Code generation engine will respect the class namespaces and generate the classes in the corresponding folders (which will be created automatically by the code generation engine). That setting is enabled only if the Generate multiple files option is set to True.");

			browseCustomDefinedTemplatesButtonDescription = new TooltipData("Select Existing...", "Browse to select already prepared code generation templates.");
			copyLocalTemplatesButtonDescription = new TooltipData("Copy Default To...", "Copy the default code generation templates from the Telerik Data Access install directory to a chosen local folder of your project in order to customize them.");
		}

		/// <summary>
		/// Items follow the order of MappingDefinitionTypes, and Fluent is added under the same
		/// ShowFluentMappingType condition.
		/// </summary>
		private void InitializeMappingDefinitionTypeDescription()
		{
			mappingDefinitionTypeDescription = new TooltipData("Mapping Definition Type", "Specifies the mapping type that is used for a Telerik Data Access project.");	
			List<TooltipData> items = new List<TooltipData>()
				{
					new TooltipData("XML", "The mapping information is preserved in the form of an Xml file."),
					new TooltipData("Attributes", "The mapping information is exposed as Clr attributes applied to the persistent classes and their properties.")
				};
				
			if (wizardSettings != null && wizardSettings.ShowFluentMappingType)
			{
				items.Add(new TooltipData("Fluent", "The mapping information is built with user code using the Telerik Data Access Fluent API."));
			}

			mappingDefinitionTypeDescription.Items = items;
		}

		/// <summary>
		/// Sets both association-ignore flags back to true, the same defaults that ResetState uses.
		/// </summary>
		private void RestartSerializableSettings()
		{
			this.IgnoreReferenceSide = true;
			this.IgnoreCollectionSide = true;
		}

		#endregion //Methods
	}
}
