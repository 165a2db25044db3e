using Telerik.Data.Dsl.Schema;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Wizard page that chooses between creating and migrating the database, and keeps the chosen
    /// operation and the show-all-tables flag in the session's SchemaUpdateSettings.
    /// </summary>
    public class UpdateSchemaSettingsViewModel : PartViewModel<IUpdateSchemaSettingsView>
    {
        #region public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSchemaSettingsViewModel"/> class.
        /// </summary>
        public UpdateSchemaSettingsViewModel()
            : this(new UpdateSchemaSettingsView())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSchemaSettingsViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public UpdateSchemaSettingsViewModel(IUpdateSchemaSettingsView view)
            : base(view)
		{
		    // Every constructor creates a deployment options view model. The null checks elsewhere
		    // only matter if a caller later sets the property to null.
		    this.DeploymentOptionsViewModel = new UpdateDatabaseDeploymentOptionsViewModel();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSchemaSettingsViewModel"/> class with an <see cref="IUpdateSchemaSettingsView"/> and an <see cref="IUpdateDatabaseDeploymentOptionsView"/>.
        /// </summary>
        /// <param name="updataSchemaSettingsView">The view.</param>
        /// <param name="updateDatabaseDeploymentOptionsView">The deployment options view.</param>
        public UpdateSchemaSettingsViewModel(IUpdateSchemaSettingsView updataSchemaSettingsView, IUpdateDatabaseDeploymentOptionsView updateDatabaseDeploymentOptionsView)
            : base(updataSchemaSettingsView)
        {
            this.DeploymentOptionsViewModel = new UpdateDatabaseDeploymentOptionsViewModel(updateDatabaseDeploymentOptionsView);
        }
        #endregion // public constructors
        
        #region properties
		/// <summary>
		/// Gets the title of the wizard page.
		/// </summary>
		public override string Title
		{
			get
			{
                return "Update Schema Settings";
			}
		}

        /// <summary>
        /// Gets the short title of the wizard page.
        /// </summary>
        public override string ShortName
		{
			get
			{
				return "Update Schema";
			}
		}
        		
        /// <summary>
        /// Gets the TooltipData object.
        /// </summary>
        public override TooltipData TooltipData
        {
            get
            {
                return tooltipData;
            }
        }

        /// <summary>
        /// Gets and sets the UpdateDatabaseDeploymentOptionsViewModel object.
        /// </summary>
        public UpdateDatabaseDeploymentOptionsViewModel DeploymentOptionsViewModel
        {
            get
            {
                return this.deploymentOptionsViewModel;
            }
            set
            {
                if( this.deploymentOptionsViewModel != value )
                {
                    this.deploymentOptionsViewModel = value;
               
                    this.OnPropertyChanged("DeploymentOptionsViewModel");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a member that specifies the database operation which will be performed. It indicates whether a new database will be created or it's already created and will be updated.
        /// </summary>
        public UpdateDatabaseOperation Operation
        {
            get
            {
                return operation;

            }
            set
            {
                if( operation != value )
                {
                    operation = value;
                    // Switching the operation also raises EnableShowAllTables, because that
                    // property is derived from the operation and the view has to re-query it.
                    this.EnableShowAllTables = (operation == UpdateDatabaseOperation.Migrate);
                    this.OnPropertyChanged("Operation");
                }
            }
        }
		
        /// <summary>
        /// Gets and sets a bool value indicating whether the view is valid.
        /// </summary>
        public override bool IsDataValid
        {
            get
            {
                // The page is valid only when both the base state and the deployment options are
                // valid. Without an options view model, only the base state counts.
                if( this.DeploymentOptionsViewModel == null )
                    return base.IsDataValid;
                else
                    return this.DeploymentOptionsViewModel.IsDataValid && base.IsDataValid;
            }
            set
            {
                base.IsDataValid = value;
            }
        }
		
        /// <summary>
        /// Gets the TooltipData for the create database option.
        /// </summary>
        public TooltipData CreateDatabaseDescription
        {
            get
            {
                return this.createDatabaseDescription;
            }
        }
        
        /// <summary>
        /// Gets the TooltipData for the migrate database option.
        /// </summary>
        public TooltipData MigrateDatabaseDescription
        {
            get
            {
                return this.migrateDatabaseDescription;
            }
        }
		
        /// <summary>
        /// Gets the TooltipData for the table removal option.
        /// </summary>
        public TooltipData DropTablesInDatabaseDescription
        {
            get
            {
                return this.dropTablesInDatabaseDescription;
            }
        }
        
        /// <summary>
        /// Gets the SchemaUpdateSettings.
        /// </summary>
        internal SchemaUpdateSettings SchemaUpdateSettings
        {
            get
            {
                return this.schemaUpdateSettings;
            }
        }

        /// <summary>
        /// Gets or sets a bool value indicating whether the 'Show All Tables' checkbox is enabled.
        /// </summary>
        public bool EnableShowAllTables
        {
            get
            {
                // The value is always computed from Operation, so the stored field written by the
                // setter is never read here. Only creating or migrating decides whether the
                // checkbox is enabled.
                return (this.Operation == UpdateDatabaseOperation.Migrate);
            }
            set
            {
                this.enableShowAllTables = value;
                this.OnPropertyChanged("EnableShowAllTables");
            }
        }

        /// <summary>
        /// Gets or sets a bool value indicating whether all tables will be shown in the 'Preview selected changes' step even they don't have any changes.
        /// </summary>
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
                    this.OnPropertyChanged("ShowAllTables");
                }
            }
        }
        

        #endregion // properties

        #region methods
        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                ShowError("The dialog session is not initialized.");
                return;
            }

            // If the session or its settings are missing, the method shows an error and returns
            // early, leaving schemaUpdateSettings null. Finish then does nothing, but
            // UpdateViewFromModel must not be called in that state.
            var modelSettings = session.GetData<ModelSettings>("ModelSettings");
            if( modelSettings == null )
            {
                ShowError("The model settings are not initialized.");
                return;
            }
            
            // The deployment options are activated before the settings are loaded. They read the
            // same session independently of schemaUpdateSettings.
            if (this.DeploymentOptionsViewModel != null)
                this.DeploymentOptionsViewModel.Activate(session);

            // The model's settings object is kept by reference, so UpdateModelFromView writes
            // straight into the session's ModelSettings.
            schemaUpdateSettings = modelSettings.SchemaUpdateSettings;

			this.UpdateViewFromModel();
        }

        public override void Finish()
        {
            // The settings are written back only when the page is valid and Initialize found model
            // settings. Otherwise the model keeps its previous values.
            if( !this.IsDataValid || schemaUpdateSettings == null )
                return;

            if (this.DeploymentOptionsViewModel != null)
                this.DeploymentOptionsViewModel.Finish();
            
            this.UpdateModelFromView();
        }

        public override void Validate()
        {
            // The result of the file name prefix check overwrites the base validity, so an earlier
            // IsDataValid value is not kept.
            if (this.DeploymentOptionsViewModel != null)
                this.IsDataValid = this.DeploymentOptionsViewModel.ValidateFilenamePrefix();
        }

        /// <summary>
        /// Loads the data from the database settings model
        /// </summary>
		internal virtual void UpdateViewFromModel()
        {
            // Operation is assigned before ShowAllTables, so the enablement notification fires
            // before the checkbox value changes.
            this.Operation = schemaUpdateSettings.UpdateDatabaseOperation;
            this.ShowAllTables = schemaUpdateSettings.ShowAllTables;
        }

        /// <summary>
        /// Updates the model with values from the view
        /// </summary>
        internal virtual void UpdateModelFromView()
        {
            schemaUpdateSettings.UpdateDatabaseOperation = this.Operation;
            schemaUpdateSettings.ShowAllTables = this.ShowAllTables;
        }

        /// <summary>
        /// Initializes the TooltipData members of the properties.
        /// </summary>
        internal override void InitializeTooltips()
        {
            this.tooltipData = new TooltipData(
                    "Update Schema",
                    "Specifies some default values for the Update Schema wizard.");

            this.createDatabaseDescription = new TooltipData(
                    "Create Database", 
                    "Generates data definition language (DDL) for creating a database from an existing conceptual model.");
           
            this.migrateDatabaseDescription = new TooltipData(
                "Migrate Database",
                "Generates data definition language (DDL) for updating(migrating) an existing database.");

            this.dropTablesInDatabaseDescription = new TooltipData(
                "Allow table removal",
                "Add drop table actions to the list of possible changes to the database. The removals will be disabled by default and have to be enabled for each table separately.\n\nWARNING: The remove action will irreversibly delete all the data in the selected tables!");
        }
        #endregion // methods

        #region private fields
        private SchemaUpdateSettings schemaUpdateSettings;
        private UpdateDatabaseOperation operation;
        private UpdateDatabaseDeploymentOptionsViewModel deploymentOptionsViewModel;
        private TooltipData tooltipData;
        private TooltipData createDatabaseDescription;
        private TooltipData migrateDatabaseDescription;
        private TooltipData dropTablesInDatabaseDescription;
        private bool enableShowAllTables;
        private bool showAllTables;
        
		#endregion // private fields
	}
}
