/*
 * Runs a multi-page wizard that builds a new model either from a database schema (database-first)
 * or from an empty model (model-first). RegisterViews creates the page registrations and splits
 * them into two page sequences. A PropertyChanged handler on the first page switches between those
 * sequences whenever the chosen workflow changes. SetWizardSettings keeps the caller's container
 * and settings as outputs and puts working copies into the shared Session, where every page reads
 * and edits them. Finish writes the results from those working copies back into the caller's
 * objects.
 */
namespace Telerik.Data.Dsl.DslPackage {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Metadata;
	using Telerik.OpenAccess.Metadata;
	using EnvDTE;
	using Telerik.OpenAccess.Helpers;
	using Telerik.VS.Data.Design;
	using Telerik.OpenAccess.Metadata.Relational;
	using Telerik.OpenAccess.Converters.Common;
	using Telerik.OpenAccess.Metadata.Fluent.BackendConfiguration;
	using Telerik.OpenAccess.Metadata.Fluent;
	using Telerik.OpenAccess.CodeGeneration;
	using ModelSettings = Telerik.Data.Dsl.ModelSettings;
	using WizardSettings = Telerik.Data.Dsl.WizardSettings;

	public class AddNewItemWizardViewModel : WizardViewModelBase<IContainerView> {
		public const string AddNewItemWizardTitle = "New {0} Model Wizard";
		public const string SelectedDomainModelTypeOptionPropertyName = "SelectedDomainModelTypeOption";
		/// <summary>
		/// Both sequences are filled by RegisterViews and stay null until it runs. Each holds the
		/// same registration instances as the full list, not copies.
		/// </summary>
		protected List<IViewModelRegistration> schemaFirstViewModelRegistrations;
		protected List<IViewModelRegistration> modelFirstViewModelRegistrations;
		private SelectDomainModelTypeViewModel selectDomainModelTypeViewModel;
		/// <summary>
		/// The caller's container and settings are the wizard's outputs. They are written only in
		/// Finish, while the pages work on the copies held in Session.
		/// </summary>
		private MetadataContainer outputMetadataContainer;
		private ModelSettings outputModelSettings;
		/// <summary>
		/// Stays null until SetWizardSettings formats it, so Title returns null before then.
		/// </summary>
		private string wizardTitle;

		public AddNewItemWizardViewModel() : this(new WizardView()) {
		}

		public AddNewItemWizardViewModel(IContainerView view) : base(view) {
		}

		public override string Title {
			get {
				return this.wizardTitle;
			}
		}

		internal virtual SelectDomainModelTypeViewModel SelectDomainModelTypeViewModel {
			get { return this.selectDomainModelTypeViewModel; }
			set { this.selectDomainModelTypeViewModel = value; }
		}

		public override IList<IViewModelRegistration> RegisterViews() {
			var registrations = new List<IViewModelRegistration>();

			// The transition is passed as the registration's callback. Subscribing to
			// PropertyChanged as well makes later changes of the selected option pick the sequence
			// again.
			var selectDomainModelRegistration = new ViewModelRegistration<SelectDomainModelTypeViewModel>(this.SelectDomainModelTypeSequenceTransition);
			this.SelectDomainModelTypeViewModel = selectDomainModelRegistration.ViewModelInstance;
			this.SelectDomainModelTypeViewModel.PropertyChanged += new PropertyChangedEventHandler(this.ViewModelInstance_PropertyChanged);

			var setupDatabaseConnectionViewModelRegistration = new ViewModelRegistration<SetupDatabaseConnectionViewModel>();
			var chooseDatabaseItemsViewModelRegistration = new ViewModelRegistration<ChooseDatabaseItemsViewModel>();
			var defineNamingRulesViewModelRegistration = new ViewModelRegistration<DefineNamingRulesViewModel>();
			var defineNamingRulesViewModel = defineNamingRulesViewModelRegistration.ViewModelInstance;
			var advancedOptionsRegistration = new ViewModelRegistration<AdvancedOptionsViewModel>();
			var relationalNamingSettingsViewModelRegistration = new ViewModelRegistration<RelationalNamingSettingsViewModel>();

			// This order is the full page order, and both sequences keep it. For example, the
			// schema-first sequence runs connection, database items, naming rules, then advanced
			// options, skipping the relational naming page.
			registrations = new List<IViewModelRegistration> {
				selectDomainModelRegistration,
				setupDatabaseConnectionViewModelRegistration,
				chooseDatabaseItemsViewModelRegistration,
				defineNamingRulesViewModelRegistration,
				relationalNamingSettingsViewModelRegistration,
				advancedOptionsRegistration
			};

			// HINT: We need to support both model generation workflows
			this.schemaFirstViewModelRegistrations = this.CreateSchemaFirstViewModelCollection(registrations);
			this.modelFirstViewModelRegistrations = this.CreateModelfirstViewModelCollection(registrations);

			return registrations;
		}

		public void SetWizardSettings(ModelSettings modelSettings, MetadataContainer metadataContainer, Project project, IServiceProvider serviceProvider, WizardSettings wizardSettings) {
			this.outputModelSettings = modelSettings;
			this.outputMetadataContainer = metadataContainer;
			// For example, a WizardTitle of "Domain" yields "New Domain Model Wizard". Raising
			// "Title" afterwards lets a bound view refresh the caption.
			this.wizardTitle = string.Format(AddNewItemWizardTitle, wizardSettings.WizardTitle);
			this.OnPropertyChanged("Title");

			// Database-first is the starting workflow until the first page changes it.
			var domainNameModelTypeOption = new DomainModelTypeOption { ModelGenerationWorkflow = ModelGenerationWorkflow.DatabaseFirst };
			// The pages edit this separate copy, so the caller's settings stay unchanged if the
			// wizard never finishes.
			var modelSettingsForBackend = new ModelSettings();
			modelSettingsForBackend.ApplyModelSettings(this.outputModelSettings);
			// Only the name is carried into the fresh working container. The caller's schemas,
			// tables and other items are not loaded into it.
			var workingContainer = this.CreateMetadataContainer();
			workingContainer.Name = this.outputMetadataContainer.Name;

			this.Session.SetData("MetadataContainer", workingContainer);
			this.Session.SetData("ModelSettings", modelSettingsForBackend);
			this.Session.SetData("ServiceProvider", serviceProvider);
			this.Session.SetData("Project", project);
			this.Session.SetData("DomainModelTypeOption", domainNameModelTypeOption);
			this.Session.SetData("WizardSettings", wizardSettings);

			// Every Session key is set before the pages are initialized, so the pages can read
			// them.
			this.InitializePages();
		}

		internal MetadataContainer CreateMetadataContainer() {
			var container = new MetadataContainer();

			// The naming options are set only when the container provides a name generator. Finish
			// later copies most of these options back to the output container.
			if (container.NameGenerator != null) {
				container.NameGenerator.NameCanStartWithUnderscore = true;
				container.NameGenerator.RemoveCamelCase = false;
				container.NameGenerator.ResolveReservedWords = true;
				container.NameGenerator.RemoveLeadingUnderscores = false;
				container.NameGenerator.SourceStrategy = NamingSourceStrategy.ModelProperty;
			}

			return container;
		}

		internal void ViewModelInstance_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Only a change of the selected option re-evaluates the sequence. Other property
			// changes on the page are ignored.
			if (AddNewItemWizardViewModel.SelectedDomainModelTypeOptionPropertyName.Equals(e.PropertyName)) {
				this.SelectDomainModelTypeSequenceTransition();
			}
		}

		internal void SelectDomainModelTypeSequenceTransition() {
			// The method leaves the current sequence unchanged when the page or its option is
			// missing, or when the workflow is neither of the two handled values.
			if (this.SelectDomainModelTypeViewModel == null) {
				return;
			}

			var selectedDomainModelTypeOption = this.SelectDomainModelTypeViewModel.SelectedDomainModelTypeOption;
			if (selectedDomainModelTypeOption == null) {
				return;
			}

			if (selectedDomainModelTypeOption.ModelGenerationWorkflow == ModelGenerationWorkflow.DatabaseFirst) {
				this.ChangeNextViewModelSequence(this.schemaFirstViewModelRegistrations);
			} else if (selectedDomainModelTypeOption.ModelGenerationWorkflow == ModelGenerationWorkflow.ModelFirst) {
				this.ChangeNextViewModelSequence(this.modelFirstViewModelRegistrations);
			}
		}

		internal virtual List<IViewModelRegistration> CreateSchemaFirstViewModelCollection(List<IViewModelRegistration> viewModelRegistrations) {
			var viewModelTypes = new List<Type>();
			viewModelTypes.Add(typeof(SetupDatabaseConnectionViewModel));
			viewModelTypes.Add(typeof(ChooseDatabaseItemsViewModel));
			viewModelTypes.Add(typeof(DefineNamingRulesViewModel));
			viewModelTypes.Add(typeof(AdvancedOptionsViewModel));

			return this.CreateViewModelRegistrationCollection(viewModelTypes, viewModelRegistrations);
		}

		internal virtual List<IViewModelRegistration> CreateModelfirstViewModelCollection(List<IViewModelRegistration> viewModelRegistrations) {
			var viewModelTypes = new List<Type>();
			viewModelTypes.Add(typeof(RelationalNamingSettingsViewModel));
			viewModelTypes.Add(typeof(AdvancedOptionsViewModel));

			return this.CreateViewModelRegistrationCollection(viewModelTypes, viewModelRegistrations);
		}

		/// <summary>
		/// Matching uses the exact runtime type of each view model instance. A subclass of a listed
		/// type is therefore not included. Because the loop walks the registrations rather than the
		/// types, the result keeps registration order. A null registration list yields an empty
		/// list.
		/// </summary>
		internal List<IViewModelRegistration> CreateViewModelRegistrationCollection(IList<Type> viewModelTypes, IList<IViewModelRegistration> registeredViewModels) {
			var result = new List<IViewModelRegistration>();
			if (registeredViewModels == null) {
				return result;
			}

			foreach (var item in registeredViewModels) {
				if (viewModelTypes.Contains(item.ViewModelInstance.GetType())) {
					result.Add(item);
				}
			}

			return result;
		}

		public override void Finish() {
			// If the current page cannot move forward, the method returns and nothing is written
			// back to the caller's objects.
			if (!this.CanNavigateForward()) {
				return;
			}

			// The data-annotations check runs on the Session before any values are read from it.
			base.Finish();

			ModelSettingsDialogViewModel.AddDataAnnotationsAssemblyIfNeeded(this.Session);

			var modelSettings = this.Session.GetData<ModelSettings>("ModelSettings");
			var domainModelTypeOption = this.Session.GetData<DomainModelTypeOption>("DomainModelTypeOption");
			var metadataContainer = this.Session.GetData<MetadataContainer>("MetadataContainer");

			// Name, namespace and default schema are copied from the working container only when
			// both containers exist.
			if (this.outputMetadataContainer != null && metadataContainer != null) {
				this.outputMetadataContainer.Name = metadataContainer.Name;
				this.outputMetadataContainer.DefaultNamespace = metadataContainer.DefaultNamespace;
				MetadataWorker.SetContainerDefaultSchema(this.outputMetadataContainer, MetadataWorker.GetContainerDefaultSchema(metadataContainer));

				if (modelSettings != null) {
					var backend = modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
					// The backend setting is converted to a Backend value, with ModelFirst passed
					// as the default value.
					this.outputMetadataContainer.BackendType = EnumerationHelper.GetEnumValue<Backend>(backend, Backend.ModelFirst);
				}

				// Of the naming options, RemoveLeadingUnderscores is the only one not copied back.
				if (this.outputMetadataContainer.NameGenerator != null && metadataContainer.NameGenerator != null) {
					this.outputMetadataContainer.NameGenerator.RemoveCamelCase = metadataContainer.NameGenerator.RemoveCamelCase;
					this.outputMetadataContainer.NameGenerator.ResolveReservedWords = metadataContainer.NameGenerator.ResolveReservedWords;
					this.outputMetadataContainer.NameGenerator.SourceStrategy = metadataContainer.NameGenerator.SourceStrategy;
					this.outputMetadataContainer.NameGenerator.NameCanStartWithUnderscore = metadataContainer.NameGenerator.NameCanStartWithUnderscore;
				}

				if (this.outputMetadataContainer.DefaultMapping != null && metadataContainer.DefaultMapping != null) {
					this.outputMetadataContainer.DefaultMapping.UseDelimitedSQL = metadataContainer.DefaultMapping.UseDelimitedSQL;
				}
			}

			// A database-first run moves the generated items into the output container. A
			// model-first run clears the connection values, so the model has no catalog or config
			// connection string saved.
			if (domainModelTypeOption.ModelGenerationWorkflow == ModelGenerationWorkflow.DatabaseFirst) {
				this.ShallowCopyItemsIntoContainer(metadataContainer, this.outputMetadataContainer);
			} else {
				if (modelSettings != null) {
					modelSettings.InitialCatalog = null;
					modelSettings.AppConfigConnectionString = null;
					modelSettings.AppConfigConnectionPropertyName = null;
					modelSettings.SaveConnectionStringInAppConfig = false;
				}
			}

			if (this.outputModelSettings != null && modelSettings != null) {
				// These two flags are always read from the Session.
				modelSettings.UseSchemaAsNamespace = this.Session.GetData<bool>("UseSchemaAsNamespace");
				modelSettings.CreateDiagramPerSchema = this.Session.GetData<bool>("CreateDiagramPerSchema");

				// GenerateMultipleFiles is only overwritten when some page stored that key, so
				// otherwise the existing value is kept.
				if (this.Session.ContainsKey("GenerateMultipleFiles") && modelSettings.CodeGenerationSettings != null) {
					var generateMultipleFiles = this.Session.GetData<bool>("GenerateMultipleFiles");
					modelSettings.CodeGenerationSettings.GenerateMultipleFiles = generateMultipleFiles;
				}

				// The edited copy is finally applied onto the caller's settings object.
				this.outputModelSettings.ApplyModelSettings(modelSettings);
			}
		}

		/// <summary>
		/// AddRange appends the same item objects, so both containers then share them, and any
		/// items already in the target remain. Calling this twice with one source would add each
		/// table twice.
		/// </summary>
		internal void ShallowCopyItemsIntoContainer(MetadataContainer fromContainer, MetadataContainer toContainer) {
			if (fromContainer == null || toContainer == null) {
				return;
			}

			toContainer.Name = fromContainer.Name;
			toContainer.DefaultNamespace = fromContainer.DefaultNamespace;

			toContainer.Schemas.AddRange(fromContainer.Schemas);
			toContainer.Tables.AddRange(fromContainer.Tables);
			toContainer.Views.AddRange(fromContainer.Views);
			toContainer.StoredProcedures.AddRange(fromContainer.StoredProcedures);
			toContainer.Constraints.AddRange(fromContainer.Constraints);
			toContainer.Indexes.AddRange(fromContainer.Indexes);
			toContainer.UserDefinedTypes.AddRange(fromContainer.UserDefinedTypes);
		}
	}
}
