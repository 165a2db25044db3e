/*
 * Drives a wizard page that compares a project's metadata model with its database schema and shows
 * the differences as a checkable tree of changes to apply. Initialize clones the session's
 * metadata container, default-maps it and loads the stored operation and show-all-tables settings.
 * Activate, and each real change of Operation or ShowAllTables, starts a BackgroundWorker whose
 * DoWork reads the database side (an empty container for Create), diffs it against the model and
 * prunes entries that are not offered. OnRunWorkerCompleted turns that change set into a
 * ChangeSetEntryItem tree, hides or disables branches, restores earlier check states and binds the
 * top-level entries. A request made while the worker is busy sets RunWorker, so one more run
 * follows the current one, and Deactivate writes the chosen tree, database model, operation and
 * show-all flag into the session.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	public class UpdateDatabaseSetupViewModel : Telerik.OpenAccess.Common.UI.PartViewModel<Telerik.OpenAccess.Common.UI.IUpdateDatabaseSetupView>
	{
		/// <summary>
		/// Set when a new diff is requested while diffBgWorker is busy; OnRunWorkerCompleted clears
		/// it and starts one more run after a successful pass.
		/// </summary>
		private bool runWorker;
		/// <summary>
		/// Read from the session in Initialize and handed to the schema reader helper in
		/// GetSchemaReader.
		/// </summary>
		private EnvDTE.Project project;

		private bool isTreeLoadingMessageVisible;

		private bool isExpanded;

		private bool isSelected;

		private bool shouldCreateDatabase;

		private bool shouldMigrateDatabase;

		private string description;

		private string filterText;

		private string modelName;

		private string treeLoadingMessage;

		/// <summary>
		/// The single worker for the schema diff. RunWorkerAsync throws InvalidOperationException
		/// on a busy worker, which is why every start is guarded by IsBusy or deferred through
		/// runWorker.
		/// </summary>
		private System.ComponentModel.BackgroundWorker diffBgWorker;

		/// <summary>
		/// Raw metadata diff built and pruned by ProcessChangeSet on the worker thread, then read
		/// by SetupChangeSetModel once the worker completes.
		/// </summary>
		private Telerik.OpenAccess.Metadata.ChangeSetEntry changeSet;

		/// <summary>
		/// Root of the displayed tree. It is kept between runs so RestoreUserState can carry the
		/// previous tree's state into the new one, and it is set to null when the worker reports an
		/// error or Initialize runs.
		/// </summary>
		private Telerik.OpenAccess.Common.UI.ChangeSetEntryItem changeSetModel;

		private System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string> operationDescription;

		private System.Windows.Input.ICommand selectAllCommand;

		private System.Windows.Input.ICommand deselectAllCommand;

		private System.Windows.Input.ICommand expandAllCommand;

		private System.Windows.Input.ICommand collapseAllCommand;

		private System.Windows.Input.ICommand itemDoubleClickCommand;

		private System.Windows.Input.ICommand enterPressedCommand;

		private System.Windows.Input.ICommand spaceBarPressedCommand;

		/// <summary>
		/// The entry-item children of changeSetModel bound to the tree view; a non-empty list is
		/// what marks the page valid at the end of each run.
		/// </summary>
		private System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> changeEntryItems;

		/// <summary>
		/// Working clone of the session's metadata container, default-mapped in Initialize and used
		/// as the model side of the diff.
		/// </summary>
		private Telerik.OpenAccess.Metadata.MetadataContainer actualModel;

		/// <summary>
		/// Cached database schema filled lazily by BackendDatabaseModel; Initialize and Deactivate
		/// reset it so the next diff reads the database again.
		/// </summary>
		private Telerik.OpenAccess.Metadata.MetadataContainer backendDatabaseModel;

		/// <summary>
		/// When non-null, diffed instead of actualModel: a clone of actualModel extended with
		/// default-mapped tables, built only while show-all-tables is both enabled and on.
		/// </summary>
		private Telerik.OpenAccess.Metadata.MetadataContainer actualDefaultMappedModel;

		private Telerik.Data.Dsl.ModelSettings modelSettings;

		private Telerik.Data.Dsl.Schema.UpdateDatabaseOperation operation;

		/// <summary>
		/// Makes a failing schema read show its error only once; nothing here sets it back to
		/// false.
		/// </summary>
		private bool errorOnDatabaseRead;

		private Telerik.OpenAccess.Common.UI.TooltipData createDatabaseDescription;

		private Telerik.OpenAccess.Common.UI.TooltipData migrateDatabaseDescription;

		private Telerik.OpenAccess.Common.UI.TooltipData dropTablesInDatabaseDescription;

		private bool shouldShowHint;

		private Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor showHintChangeSetEntryVisitor;

		/// <summary>
		/// True only while Operation is Migrate. DoWork and SetupChangeSetModel act on
		/// ShowAllTables only when this is also true, while ProcessRelationalItemChanges checks
		/// ShowAllTables alone.
		/// </summary>
		private bool enableShowAllTables;

		private bool showAllTables;

		public UpdateDatabaseSetupViewModel()
			:
			this(new Telerik.OpenAccess.Common.UI.UpdateDatabaseSetupView())
		{
		}

		/// <summary>
		/// Wires the worker's completion and work handlers once; they stay attached for the life of
		/// the view model and every run reuses the same worker.
		/// </summary>
		public UpdateDatabaseSetupViewModel(Telerik.OpenAccess.Common.UI.IUpdateDatabaseSetupView view)
		:
			base(view)
		{
			diffBgWorker = new System.ComponentModel.BackgroundWorker();
			diffBgWorker.WorkerSupportsCancellation = true;
			diffBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
			diffBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerDoWork);
			actualDefaultMappedModel = null;
		}

		public override string Title
		{
			get
			{
				return "Select Changes";
			}
		}

		public override string SubTitle
		{
			get
			{
				return "Selected changes will be applied to your database schema.";
			}
		}

		public override string ShortName
		{
			get
			{
				return string.Empty;
			}
		}

		public string FilterText
		{
			get
			{
				return filterText;
			}

			set
			{
				if (!string.Equals(filterText, value))
				{
					filterText = value;
					this.OnPropertyChanged("FilterText");
					// Re-runs the search over the current tree with the new text on each change;
					// the empty string assigned in UpdateViewFromModel also triggers it whenever
					// the previous text differed.
					ChangeSetEntryItemWorker.DepthFirstSearch(ChangeSetEntryItems, FilterText);
				}
			}
		}

		public string Description
		{
			get
			{
				return description;
			}

			set
			{
				if (!string.Equals(description, value))
				{
					description = value;
					this.OnPropertyChanged("Description");
				}
			}
		}

		public bool IsExpanded
		{
			get
			{
				return isExpanded;
			}

			set
			{
				if (isExpanded != value)
				{
					isExpanded = value;
					this.OnPropertyChanged("IsExpanded");
				}
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}

			set
			{
				if (isSelected != value)
				{
					isSelected = value;
					this.OnPropertyChanged("IsSelected");
				}
			}
		}

		public Telerik.Data.Dsl.Schema.UpdateDatabaseOperation Operation
		{
			get
			{
				return operation;
			}

			set
			{
				if (operation != value)
				{
					operation = value;
					this.OnPropertyChanged("Operation");
					// Show-all-tables is offered only for migration, because with Create the diff
					// is taken against an empty container.
					EnableShowAllTables = operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate;
					// Each real change recomputes the diff, since BackendDatabaseModel returns a
					// different container depending on the operation.
					ChangeOperation();
				}
				// Runs outside the equality check so Description is refreshed even when the value
				// is unchanged. Only Create and Migrate have entries, so any other operation value
				// makes the dictionary indexer throw KeyNotFoundException.
				Description = OperationDescription[Operation];
			}
		}

		/// <summary>
		/// Starts a diff now or, when one is running, only marks RunWorker; several requests made
		/// during one run collapse into a single rerun after it.
		/// </summary>
		private void ChangeOperation()
		{
			if (diffBgWorker.IsBusy)
			{
				RunWorker = true;
				return;
			}
			RunBackgroundWorker();
		}

		/// <summary>
		/// Each command is created on first read and cached, so every binding gets the same
		/// instance.
		/// </summary>
		public System.Windows.Input.ICommand SelectAllCommand
		{
			get
			{
				if (selectAllCommand == null)
				{
					selectAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(SelectAllAction));
				}
				return selectAllCommand;
			}
		}

		public System.Windows.Input.ICommand DeselectAllCommand
		{
			get
			{
				if (deselectAllCommand == null)
				{
					deselectAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(DeselectAllAction));
				}
				return deselectAllCommand;
			}
		}

		public System.Windows.Input.ICommand ExpandAllCommand
		{
			get
			{
				if (expandAllCommand == null)
				{
					expandAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ExpandAllAction));
				}
				return expandAllCommand;
			}
		}

		public System.Windows.Input.ICommand CollapseAllCommand
		{
			get
			{
				if (collapseAllCommand == null)
				{
					collapseAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(CollapseAllAction));
				}
				return collapseAllCommand;
			}
		}

		/// <summary>
		/// Double-click and the space bar share the check-toggle action, while Enter toggles
		/// expansion instead.
		/// </summary>
		public System.Windows.Input.ICommand ItemDoubleClickCommand
		{
			get
			{
				if (itemDoubleClickCommand == null)
				{
					itemDoubleClickCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemState));
				}
				return itemDoubleClickCommand;
			}
		}

		public System.Windows.Input.ICommand EnterPressedCommand
		{
			get
			{
				if (enterPressedCommand == null)
				{
					enterPressedCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemCollapseState));
				}
				return enterPressedCommand;
			}
		}

		public System.Windows.Input.ICommand SpaceBarPressedCommand
		{
			get
			{
				if (spaceBarPressedCommand == null)
				{
					spaceBarPressedCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemState));
				}
				return spaceBarPressedCommand;
			}
		}

		/// <summary>
		/// Built on first read; maps each operation to the text shown in Description.
		/// </summary>
		public System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string> OperationDescription
		{
			get
			{
				if (operationDescription == null)
				{
					operationDescription = new System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string>();
					operationDescription.Add(Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create, "Create operation description");
					operationDescription.Add(Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate, "Migrate operation description");
				}
				return operationDescription;
			}
		}

		public System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> ChangeSetEntryItems
		{
			get
			{
				return changeEntryItems;
			}

			set
			{
				if (changeEntryItems != value)
				{
					changeEntryItems = value;
					this.OnPropertyChanged("ChangeSetEntryItems");
				}
			}
		}

		public EnvDTE.Project Project
		{
			get
			{
				return project;
			}
		}

		public string ModelName
		{
			get
			{
				return modelName;
			}

			set
			{
				if (modelName != value)
				{
					modelName = value;
					this.OnPropertyChanged("ModelName");
				}
			}
		}

		public string TreeLoadingMessage
		{
			get
			{
				return treeLoadingMessage;
			}

			set
			{
				if (treeLoadingMessage != value)
				{
					treeLoadingMessage = value;
					this.OnPropertyChanged("TreeLoadingMessage");
				}
			}
		}

		public bool IsTreeLoadingMessageVisible
		{
			get
			{
				return isTreeLoadingMessageVisible;
			}

			set
			{
				if (isTreeLoadingMessageVisible != value)
				{
					isTreeLoadingMessageVisible = value;
					this.OnPropertyChanged("IsTreeLoadingMessageVisible");
				}
			}
		}

		public bool ShouldCreateDatabase
		{
			get
			{
				return shouldCreateDatabase;
			}

			// The two radio properties mirror each other: setting one writes the opposite value
			// straight into the other's field, SetOperation updates Operation, and only then are
			// both notifications raised.
			set
			{
				if (shouldCreateDatabase != value)
				{
					shouldCreateDatabase = value;
					shouldMigrateDatabase = !value;
					SetOperation();
					this.OnPropertyChanged("ShouldCreateDatabase");
					this.OnPropertyChanged("ShouldMigrateDatabase");
				}
			}
		}

		public bool ShouldMigrateDatabase
		{
			get
			{
				return shouldMigrateDatabase;
			}

			set
			{
				if (shouldMigrateDatabase != value)
				{
					shouldMigrateDatabase = value;
					shouldCreateDatabase = !value;
					SetOperation();
					this.OnPropertyChanged("ShouldMigrateDatabase");
					this.OnPropertyChanged("ShouldCreateDatabase");
				}
			}
		}

		public bool ShouldShowHint
		{
			get
			{
				return shouldShowHint;
			}

			set
			{
				if (shouldShowHint != value)
				{
					shouldShowHint = value;
					this.OnPropertyChanged("ShouldShowHint");
				}
			}
		}

		public Telerik.OpenAccess.Common.UI.TooltipData CreateDatabaseDescription
		{
			get
			{
				return createDatabaseDescription;
			}
		}

		public Telerik.OpenAccess.Common.UI.TooltipData MigrateDatabaseDescription
		{
			get
			{
				return migrateDatabaseDescription;
			}
		}

		public Telerik.OpenAccess.Common.UI.TooltipData DropTablesInDatabaseDescription
		{
			get
			{
				return dropTablesInDatabaseDescription;
			}
		}

		internal Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor ShowHintChangeSetEntryVisitor
		{
			get
			{
				if (showHintChangeSetEntryVisitor == null)
				{
					showHintChangeSetEntryVisitor = new Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor();
				}
				return showHintChangeSetEntryVisitor;
			}
		}

		/// <summary>
		/// Maps the radio pair onto Operation; anything other than create means Migrate.
		/// </summary>
		internal void SetOperation()
		{
			if (ShouldCreateDatabase)
			{
				Operation = Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create;
				return;
			}
			Operation = Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate;
		}

		internal Telerik.OpenAccess.Metadata.MetadataContainer ActualModel
		{
			get
			{
				return actualModel;
			}
		}

		/// <summary>
		/// The model side of the diff: the show-all clone when one was built in DoWork, otherwise
		/// actualModel.
		/// </summary>
		internal Telerik.OpenAccess.Metadata.MetadataContainer ModelForChangeSet
		{
			get
			{
				if (actualDefaultMappedModel == null)
				{
					return actualModel;
				}
				return actualDefaultMappedModel;
			}
		}

		internal Telerik.OpenAccess.Metadata.MetadataContainer BackendDatabaseModel
		{
			get
			{
				// For Create a new empty container is returned on every read and never cached, so
				// the diff is taken against an empty schema.
				if (Operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create)
				{
					return new Telerik.OpenAccess.Metadata.MetadataContainer();
				}
				// Read once and cached until Initialize or Deactivate clears the field.
				if (backendDatabaseModel == null)
				{
					try
					{
						backendDatabaseModel = GetBackendDatabaseModel();
					}
					catch (System.Exception caught)
					{
						if (!errorOnDatabaseRead)
						{
							ShowError(caught.Message);
							errorOnDatabaseRead = true;
						}
					}
				}
				return backendDatabaseModel;
			}
		}

		internal Telerik.Data.Dsl.ModelSettings ModelSettings
		{
			get
			{
				return modelSettings;
			}
		}

		internal bool RunWorker
		{
			get
			{
				return runWorker;
			}

			set
			{
				runWorker = value;
			}
		}

		internal Telerik.OpenAccess.Common.UI.ChangeSetEntryItem ChangeSetModel
		{
			get
			{
				return changeSetModel;
			}
		}

		internal Telerik.OpenAccess.Metadata.ChangeSetEntry ChangeSet
		{
			get
			{
				return changeSet;
			}
		}

		public bool EnableShowAllTables
		{
			get
			{
				return enableShowAllTables;
			}

			set
			{
				// No equality check, so every assignment raises PropertyChanged, including the one
				// made on each Operation change.
				enableShowAllTables = value;
				this.OnPropertyChanged("EnableShowAllTables");
			}
		}

		public bool ShowAllTables
		{
			get
			{
				return showAllTables;
			}

			set
			{
				if (showAllTables != value)
				{
					showAllTables = value;
					this.OnPropertyChanged("ShowAllTables");
					// Toggling recomputes the diff, because it changes both the model that is
					// diffed and how table entries are filtered.
					ChangeOperation();
				}
			}
		}

		public override void Initialize(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
		{
			// Session entries are checked in order and the first missing one shows an error and
			// returns before any model is rebuilt.
			if (session == null)
			{
				ShowError("The dialog session is not initialized.");
				return;
			}
			Telerik.OpenAccess.Metadata.MetadataContainer container = session.GetData<Telerik.OpenAccess.Metadata.MetadataContainer>("MetadataContainer");
			if (container == null)
			{
				ShowError("Telerik Data Access metadata is not initialized.");
				return;
			}
			modelSettings = session.GetData<Telerik.Data.Dsl.ModelSettings>("ModelSettings");
			if (modelSettings == null)
			{
				ShowError("The model settings are not initialized.");
				return;
			}
			project = session.GetData<EnvDTE.Project>("Project");
			if (project == null)
			{
				ShowError("The project item is not initialized.");
				return;
			}
			// Discarding the old tree drops saved check states, and clearing the cached schema
			// forces a fresh database read on the next diff.
			changeSetModel = null;
			backendDatabaseModel = null;
			// Works on a clone and default-maps its persistent types with the backend
			// configuration from the model settings before anything is compared.
			actualModel = Telerik.OpenAccess.Metadata.MetadataWorker.CloneMetadataContainer(container);
			Telerik.OpenAccess.Common.UI.DefaultMappingHelper.DefaultMapPersistentTypes(actualModel, ModelSettings.BackendConfigurationSettings.BackendConfiguration);
			// Lower-cases the voa_version SQL type on the model side, matching what DoWork does to
			// the database side.
			ProcessContainer(ActualModel);
			// Assigning Operation and ShowAllTables here starts the first diff whenever either
			// stored value differs from the current one.
			UpdateViewFromModel();
		}

		public override void Activate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
		{
			// Skips starting when a diff is already running, for example one started by
			// UpdateViewFromModel during Initialize.
			if (!diffBgWorker.IsBusy)
			{
				RunBackgroundWorker();
			}
		}

		/// <summary>
		/// A null session is ignored. Reading BackendDatabaseModel below may itself read the
		/// database when the cache is empty; the field is then cleared so returning to the page
		/// reads the schema again.
		/// </summary>
		public override void Deactivate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
		{
			if (session == null)
			{
				return;
			}
			session.SetData<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>("ChangeSetModel", changeSetModel);
			session.SetData<Telerik.OpenAccess.Metadata.MetadataContainer>("BackendMetadataContainer", BackendDatabaseModel);
			session.SetData<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation>("UpdateDatabaseOperation", Operation);
			session.SetData<bool>("ShowAllTablesFromDatabase", ShowAllTables);
			backendDatabaseModel = null;
		}

		/// <summary>
		/// Selection and expansion commands walk breadth-first from the root changeSetModel rather
		/// than from the bound list.
		/// </summary>
		internal virtual void SelectAllAction(object argument)
		{
			ChangeSetEntryItemWorker.BreadthFirstSetChecked(changeSetModel, true);
		}

		internal virtual void DeselectAllAction(object argument)
		{
			ChangeSetEntryItemWorker.BreadthFirstSetChecked(changeSetModel, false);
		}

		internal virtual void ExpandAllAction(object argument)
		{
			ChangeSetEntryItemWorker.BreadthFirstExpand(changeSetModel, true);
		}

		internal virtual void CollapseAllAction(object argument)
		{
			ChangeSetEntryItemWorker.BreadthFirstExpand(changeSetModel, false);
		}

		/// <summary>
		/// Loads the saved schema-update settings into the page. The radio fields are written
		/// directly, bypassing their setters, so SetOperation does not run again, and both
		/// notifications are raised by hand afterwards.
		/// </summary>
		internal virtual void UpdateViewFromModel()
		{
			FilterText = string.Empty;
			if (ModelSettings == null)
			{
				return;
			}
			Operation = ModelSettings.SchemaUpdateSettings.UpdateDatabaseOperation;
			ShowAllTables = ModelSettings.SchemaUpdateSettings.ShowAllTables;
			if (Operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create)
			{
				shouldCreateDatabase = true;
				shouldMigrateDatabase = false;
			}
			else
			{
				shouldCreateDatabase = false;
				shouldMigrateDatabase = true;
			}
			this.OnPropertyChanged("ShouldMigrateDatabase");
			this.OnPropertyChanged("ShouldCreateDatabase");
		}

		/// <summary>
		/// Runs on a thread-pool thread; an exception thrown here reaches OnRunWorkerCompleted as
		/// args.Error. Results are left in changeSet and actualDefaultMappedModel for the
		/// completion handler.
		/// </summary>
		internal void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs args)
		{
			using (Telerik.OpenAccess.Common.UI.Utils.WaitingHelper waitic = new Telerik.OpenAccess.Common.UI.Utils.WaitingHelper())
			{
				IsTreeLoadingMessageVisible = true;
				TreeLoadingMessage = "Reading Database Schema...";
				// The page stays invalid while the diff runs; OnRunWorkerCompleted decides
				// validity again.
				this.IsDataValid = false;
				// Reading the property performs the possibly slow schema read inside the worker,
				// or yields an empty container for Create.
				Telerik.OpenAccess.Metadata.MetadataContainer containerForChangeSet = BackendDatabaseModel;
				// Reset first so that, with show-all off, ModelForChangeSet falls back to
				// actualModel instead of a clone left over from an earlier run.
				actualDefaultMappedModel = null;
				if (EnableShowAllTables && ShowAllTables)
				{
					Telerik.OpenAccess.Metadata.MetadataContainer actualModelClone = Telerik.OpenAccess.Metadata.MetadataWorker.CloneMetadataContainer(ActualModel);
					AddDefaultMappedTables(actualModelClone);
					actualDefaultMappedModel = actualModelClone;
				}
				// Normalizes the database side the same way Initialize normalized the model side,
				// before the two are compared.
				ProcessContainer(containerForChangeSet);
				TreeLoadingMessage = "Loading items...";
				ProcessChangeSet(containerForChangeSet);
			}
		}

		/// <summary>
		/// Builds a default-mapped container from the clone and appends each of its tables whose
		/// FullName is not already present, so existing tables win. Example: the clone holds dbo.A,
		/// the mapped container holds dbo.A and dbo.B, and only dbo.B is added.
		/// </summary>
		private void AddDefaultMappedTables(Telerik.OpenAccess.Metadata.MetadataContainer actualModelClone)
		{
			Telerik.OpenAccess.SPI.DefaultMappingSettings mappingSettings = new Telerik.OpenAccess.SPI.DefaultMappingSettings();
			mappingSettings.Container = actualModelClone;
			mappingSettings.Settings = modelSettings.BackendConfigurationSettings.BackendConfiguration;
			Telerik.OpenAccess.Metadata.MetadataContainer defaultMappedContainer = Telerik.OpenAccess.Common.UI.DefaultMappingHelper.GetDefaultMappedContainer(mappingSettings);
			// Names are collected before the loop, so tables appended below are not checked
			// against each other.
			System.Collections.Generic.HashSet<string> mappedTablesNames = new System.Collections.Generic.HashSet<string>(System.Linq.Enumerable.Select<Telerik.OpenAccess.Metadata.Relational.MetaTable, string>(actualModelClone.Tables, delegate(Telerik.OpenAccess.Metadata.Relational.MetaTable t)
			{
				return t.FullName;
			}
			));
			foreach (Telerik.OpenAccess.Metadata.Relational.MetaTable metaTable in defaultMappedContainer.Tables)
			{
				if (!mappedTablesNames.Contains(metaTable.FullName))
				{
					actualModelClone.Tables.Add(metaTable);
				}
			}
		}

		/// <summary>
		/// Diffs the database container against ModelForChangeSet, then prunes the result in a
		/// fixed sequence of passes before working out whether a hint is needed.
		/// </summary>
		internal virtual void ProcessChangeSet(Telerik.OpenAccess.Metadata.MetadataContainer container)
		{
			Telerik.OpenAccess.Metadata.ChangeSetWorker worker = new Telerik.OpenAccess.Metadata.ChangeSetWorker();
			// The database container is passed first and the model second.
			changeSet = worker.Create(container, ModelForChangeSet);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveInterfaces(changeSet);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveMetadataContainerChanges(changeSet);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveViewPrimaryAndForeignKeyColumnChanges(changeSet);
			ProcessRelationalItemChanges(changeSet, container);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveConstraintDifferences(changeSet);
			ShowOrHideHint();
		}

		/// <summary>
		/// Clears the shared visitor's flag, loads the rule set for the current mode, walks the
		/// change set and copies the outcome to ShouldShowHint; when neither radio is set no rule
		/// setup is called.
		/// </summary>
		private void ShowOrHideHint()
		{
			ShowHintChangeSetEntryVisitor.ShouldShowHint = false;
			if (ShouldCreateDatabase)
			{
				ShowHintChangeSetEntryVisitor.SetupCreateDatabaseRules();
			}
			else if (ShouldMigrateDatabase)
			{
				ShowHintChangeSetEntryVisitor.SetupMigrateDatabaseRules();
			}
			Telerik.OpenAccess.Metadata.ChangeSetWorker.TraverseChangeSetEntry(changeSet, ShowHintChangeSetEntryVisitor);
			ShouldShowHint = ShowHintChangeSetEntryVisitor.ShouldShowHint;
		}

		/// <summary>
		/// Cancelled runs change nothing except hiding the loading message. On error the tree is
		/// emptied and the page marked invalid; on success the tree is rebuilt and any pending
		/// rerun is started.
		/// </summary>
		internal void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs args)
		{
			try
			{
				if (!args.Cancelled)
				{
					if (args.Error != null)
					{
						changeSetModel = null;
						ChangeSetEntryItems = new System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>();
						this.IsDataValid = false;
					}
					else
					{
						EndBackgroundDiff(args);
						if (RunWorker)
						{
							RunWorker = false;
							// Starting here works because BackgroundWorker is no longer busy when
							// it raises RunWorkerCompleted.
							RunBackgroundWorker();
						}
					}
				}
			}
			catch (System.Exception caught)
			{
				// Exceptions from rebuilding the tree are shown to the user rather than rethrown.
				ShowError(caught.Message);
			}
			finally
			{
				// Runs for every outcome: hides the loading text, marks the page valid whenever a
				// non-empty list is bound, and asks WPF to re-evaluate the commands' CanExecute.
				IsTreeLoadingMessageVisible = false;
				if (changeEntryItems != null && changeEntryItems.Count != 0)
				{
					this.IsDataValid = true;
				}
				System.Windows.Input.CommandManager.InvalidateRequerySuggested();
			}
		}

		/// <summary>
		/// Rebuilds the tree, then keeps only ChangeSetEntryItem children under the root: other
		/// detail items are removed from changeSetModel.Children itself, and the rest are expanded
		/// and bound. The page is valid only when at least one top-level entry remains.
		/// </summary>
		internal virtual void EndBackgroundDiff(System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			SetupChangeSetModel();
			System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> list = new System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>();
			if (changeSetModel != null)
			{
				changeSetModel.SortChildren();
				System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem> children = changeSetModel.Children;
				// Walks backward so RemoveAt does not shift indexes that have not been visited
				// yet.
				for (int index = children.Count - 1; index > -1; index--)
				{
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem item = children[index] as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem;
					if (item == null)
					{
						children.RemoveAt(index);
					}
				}
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in children)
				{
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem diffEntryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem;
					if (diffEntryItem != null)
					{
						diffEntryItem.IsExpanded = true;
						list.Add(diffEntryItem);
					}
				}
			}
			ChangeSetEntryItems = list;
			this.IsDataValid = list.Count > 0;
		}

		/// <summary>
		/// Builds a fresh tree from changeSet, carries user state over from the previous tree,
		/// reshapes it and only then replaces changeSetModel.
		/// </summary>
		internal void SetupChangeSetModel()
		{
			CreateChangeSetModelVisitor visitor = new CreateChangeSetModelVisitor(true);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.TraverseChangeSetEntry(changeSet, visitor);
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem newChangeSetModel = visitor.ChangeSetModel;
			// Must run before changeSetModel is replaced, because the old tree is the source of
			// the saved state.
			ChangeSetEntryItemWorker.RestoreUserState(changeSetModel, newChangeSetModel);
			if (EnableShowAllTables && ShowAllTables)
			{
				// With show-all in effect, the checked-changed command of the first drop-table
				// entry is executed.
				UncheckTablesForDrop(newChangeSetModel, "Tables");
			}
			// Deleted tables get the not-available label, and the named top-level groups are moved
			// out of Children into HiddenChildren.
			MarkItemsAsNotAvailable(newChangeSetModel, "Tables");
			MarkItemsAsHidden(newChangeSetModel, "Associations");
			MarkItemsAsHidden(newChangeSetModel, "PersistentTypes");
			MarkItemsAsHidden(newChangeSetModel, "StoredProcedures");
			MarkItemsAsHidden(newChangeSetModel, "NameGenerator");
			MarkItemsAsHidden(newChangeSetModel, "DefaultMapping");
			// Disable Table Modifications
			System.Collections.Generic.IList<string> disableItems = new System.Collections.Generic.List<string>
			{
				"FullName", "Name"
			};
			// Hide Details for These Items
			System.Collections.Generic.IList<string> hideDetails = new System.Collections.Generic.List<string>
			{
				"InsertProcedure", "DeleteProcedure", "UpdateProcedure"
			};
			// Entries named FullName or Name get a disabled checkbox; entries named after the
			// insert, delete and update procedures have their children moved to HiddenChildren.
			TraverseChangeSetModel(newChangeSetModel, disableItems, hideDetails);
			this.changeSetModel = newChangeSetModel;
		}

		/// <summary>
		/// Scans from the end and moves only the last direct child whose DatabaseItemName matches,
		/// then returns; with no match the tree is left unchanged.
		/// </summary>
		internal void MarkItemsAsHidden(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName)
		{
			int index = parentEntry.Children.Count - 1;
			for (int position = index; position >= 0; position--)
			{
				Telerik.OpenAccess.Common.UI.ChangeSetDetailItem entryItem = parentEntry.Children[position];
				if (string.Equals(entryItem.DatabaseItemName, databaseItemName))
				{
					parentEntry.Children.RemoveAt(position);
					parentEntry.HiddenChildren.Add(entryItem);
					return;
				}
			}
		}

		/// <summary>
		/// Looks up the named group under the parent and, when it exists, relabels its deleted
		/// descendants.
		/// </summary>
		internal void MarkItemsAsNotAvailable(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName)
		{
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = Telerik.OpenAccess.Common.UI.ChangeSetEntryItem.GetEntryFromParent(parentEntry, databaseItemName);
			if (entryItem != null)
			{
				ProcessNotAvailableItems(entryItem);
			}
		}

		/// <summary>
		/// Recurses through every descendant, and any item whose operation is Delete gets its
		/// DatabaseItemName replaced by the not-available marker. Detail items that are not entries
		/// pass null to the recursion, which stops there.
		/// </summary>
		internal void ProcessNotAvailableItems(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem currentSetEntryItem)
		{
			if (currentSetEntryItem != null)
			{
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in currentSetEntryItem.Children)
				{
					if (item.Operation == Telerik.OpenAccess.Metadata.ChangeType.Delete)
					{
						item.DatabaseItemName = "< N/A >";
					}
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem childItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem;
					ProcessNotAvailableItems(childItem);
				}
			}
		}

		/// <summary>
		/// Executes CheckedChangedCommand on the first Delete child only; firstDropTable blocks the
		/// rest, so with three dropped tables only the first is touched.
		/// </summary>
		internal void UncheckTablesForDrop(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName)
		{
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = Telerik.OpenAccess.Common.UI.ChangeSetEntryItem.GetEntryFromParent(parentEntry, databaseItemName);
			if (entryItem != null)
			{
				bool firstDropTable = false;
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in entryItem.Children)
				{
					if (item.Operation == Telerik.OpenAccess.Metadata.ChangeType.Delete && !firstDropTable)
					{
						item.CheckedChangedCommand.Execute(item);
						firstDropTable = true;
					}
				}
			}
		}

		/// <summary>
		/// Iterative depth-first walk with an explicit stack that visits every ChangeSetEntryItem
		/// and skips other detail items. It returns at once when itemsToDisable is null or empty,
		/// even if itemsDetailsToHide holds names.
		/// </summary>
		internal void TraverseChangeSetModel(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, System.Collections.Generic.IList<string> itemsToDisable, System.Collections.Generic.IList<string> itemsDetailsToHide)
		{
			if (parentEntry == null || itemsToDisable == null || itemsToDisable.Count == 0)
			{
				return;
			}
			System.Collections.Generic.Stack<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem> stack = new System.Collections.Generic.Stack<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem>();
			stack.Push(parentEntry);
			System.Collections.Generic.IList<string> relationalItems = new System.Collections.Generic.List<string> { "Columns", "Constraints", "Indexes" };

			while (stack.Count > 0)
			{
				Telerik.OpenAccess.Common.UI.ChangeSetEntryItem item = stack.Pop() as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem;
				if (item != null)
				{
					// Each visited entry's checkbox is reset, enabled unless its name is listed,
					// and ChangeCheckBoxState may disable it again below.
					if (ContainsEntryItem(itemsToDisable, item))
					{
						item.IsCheckBoxEnabled = false;
					}
					else
					{
						item.IsCheckBoxEnabled = true;
					}
					if (ContainsEntryItem(itemsDetailsToHide, item))
					{
						// Hiding happens before children are pushed, so the hidden children are
						// never visited.
						HideItemDetails(item);
					}
					// An Indexes group whose children are all deletes is moved to its parent's
					// HiddenChildren; it is still processed here and its children are still
					// pushed.
					if (ContainsEntryItemForRemoval(item))
					{
						Telerik.OpenAccess.Common.UI.ChangeSetEntryItem grandParent = item.Parent;
						MarkItemsAsHidden(grandParent, "Indexes");
					}
					ChangeCheckBoxState(relationalItems, item);
					foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem child in item.Children)
					{
						stack.Push(child);
					}
				}
			}
		}

		/// <summary>
		/// Two rules: a child of a Columns, Constraints or Indexes group is disabled unless it is
		/// an Add, and the group itself is disabled when it has children and none is an Add.
		/// Example: an Indexes group with one Delete and one Modify child is disabled, while a
		/// group with any added child or with no children keeps its state.
		/// </summary>
		internal void ChangeCheckBoxState(System.Collections.Generic.IList<string> relationalItems, Telerik.OpenAccess.Common.UI.ChangeSetEntryItem currentItem)
		{
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parent = currentItem.Parent;
			if (parent != null && relationalItems.Contains(parent.DatabaseItemName) && currentItem.Operation != Telerik.OpenAccess.Metadata.ChangeType.Add)
			{
				currentItem.IsCheckBoxEnabled = false;
				return;
			}
			if (relationalItems.Contains(currentItem.DatabaseItemName) || relationalItems.Contains(currentItem.ModelItemName))
			{
				bool allNew = currentItem.Children.Count != 0;
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem child in currentItem.Children)
				{
					if (child.Operation == Telerik.OpenAccess.Metadata.ChangeType.Add)
					{
						allNew = false;
						break;
					}
				}
				if (allNew)
				{
					currentItem.IsCheckBoxEnabled = false;
				}
			}
		}

		/// <summary>
		/// Matches either the database-side or the model-side name; a null list or item gives
		/// false.
		/// </summary>
		internal bool ContainsEntryItem(System.Collections.Generic.IList<string> itemNames, Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem)
		{
			if (itemNames == null || entryItem == null)
			{
				return false;
			}
			return itemNames.Contains(entryItem.DatabaseItemName) || itemNames.Contains(entryItem.ModelItemName);
		}

		/// <summary>
		/// True for an entry whose ModelItemName is Indexes and whose non-null children are all
		/// deletes, which includes an Indexes entry with no children.
		/// </summary>
		internal bool ContainsEntryItemForRemoval(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem)
		{
			if (entryItem == null)
			{
				return false;
			}
			if (entryItem.ModelItemName.Equals("Indexes"))
			{
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in entryItem.Children)
				{
					if (item != null && item.Operation != Telerik.OpenAccess.Metadata.ChangeType.Delete)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves all children to HiddenChildren, walking backward, so they are appended in reverse
		/// order.
		/// </summary>
		internal void HideItemDetails(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem)
		{
			if (entryItem == null)
			{
				return;
			}
			for (int i = entryItem.Children.Count - 1; i >= 0; i--)
			{
				entryItem.HiddenChildren.Add(entryItem.Children[i]);
				entryItem.Children.RemoveAt(i);
			}
		}

		/// <summary>
		/// Without a connection string the database side is an empty container, so no database is
		/// contacted.
		/// </summary>
		internal virtual Telerik.OpenAccess.Metadata.MetadataContainer GetBackendDatabaseModel()
		{
			if (ModelSettings != null && !string.IsNullOrEmpty(ModelSettings.AppConfigConnectionString))
			{
				return GetDatabaseSchema();
			}
			return new Telerik.OpenAccess.Metadata.MetadataContainer();
		}

		/// <summary>
		/// First opens a metadata-only database handle just to check whether the database exists
		/// and offer to create it, disposing the handle in finally; then reads the model's schemas
		/// through the schema reader. Returns null when no reader can be created.
		/// </summary>
		internal virtual Telerik.OpenAccess.Metadata.MetadataContainer GetDatabaseSchema()
		{
			Telerik.OpenAccess.SPI.ISchemaReader reader = CreateSchemaReader();
			if (reader != null)
			{
				Telerik.OpenAccess.Database database = null;
				try
				{
					string connectionString = ModelSettings.AppConfigConnectionString;
					Telerik.OpenAccess.BackendConfiguration currentConfig = ModelSettings.BackendConfigurationSettings.BackendConfiguration;
					currentConfig.Runtime.OnlyMetadata = true;
					database = Telerik.OpenAccess.Database.Get(connectionString, currentConfig, new Telerik.OpenAccess.Metadata.MetadataContainer());
					if (database != null)
					{
						Telerik.OpenAccess.ISchemaHandler handler = database.GetSchemaHandler();
						if (handler != null)
						{
							if (!handler.DatabaseExists())
							{
								// Declining, or a creation that fails, does not stop the method;
								// the schema read below still runs.
								System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show("The database you are trying to reach does not exist or you do not have permissions to access it. Do you want to create it?", "Create database?", System.Windows.MessageBoxButton.OKCancel);
								if (result == System.Windows.MessageBoxResult.OK)
								{
									try
									{
										handler.CreateDatabase();
									}
									catch (System.Exception caught)
									{
										ShowError(caught.Message);
									}
								}
							}
						}
					}
				}
				finally
				{
					if (database != null)
					{
						database.Dispose();
						database = null;
					}
				}
				// An empty array is passed when the model lists no schemas.
				string[] schemas = GetSchemas(ActualModel);
				Telerik.OpenAccess.SPI.SchemaReadParameters schemaReadParameters = new Telerik.OpenAccess.SPI.SchemaReadParameters(schemas);
				schemaReadParameters.TablesAndViews = true;
				schemaReadParameters.StoredProcedures = true;
				schemaReadParameters.Indexes = true;
				schemaReadParameters.Constraints = true;
				schemaReadParameters.UserDefinedTypes = true;
				Telerik.OpenAccess.Metadata.MetadataContainer container = reader.GetSchema(schemaReadParameters);
				// Marks join tables in the freshly read container before it is returned.
				Telerik.OpenAccess.Metadata.MetadataWorker.SetIsJoinTableValueForTables(container);
				return container;
			}
			return null;
		}

		/// <summary>
		/// Copies the container's schema names into a new array; a null container or schema list
		/// gives an empty array.
		/// </summary>
		internal string[] GetSchemas(Telerik.OpenAccess.Metadata.MetadataContainer container)
		{
			if (container == null || container.Schemas == null)
			{
				return new string[0];
			}
			System.Collections.Generic.IList<string> manuElemArray = container.Schemas;
			int count = manuElemArray.Count;
			string[] schemaArray = new string[count];
			for (int i = 0; i < count; i++)
			{
				schemaArray[i] = manuElemArray[i];
			}
			return schemaArray;
		}

		/// <summary>
		/// Null when there are no model settings; otherwise defers to the overridable
		/// GetSchemaReader.
		/// </summary>
		internal Telerik.OpenAccess.SPI.ISchemaReader CreateSchemaReader()
		{
			if (modelSettings == null)
			{
				return null;
			}
			return GetSchemaReader();
		}

		/// <summary>
		/// Every caller either checks IsBusy first or runs after completion, since RunWorkerAsync
		/// throws on a busy worker.
		/// </summary>
		internal virtual void RunBackgroundWorker()
		{
			diffBgWorker.RunWorkerAsync();
		}

		internal virtual Telerik.OpenAccess.SPI.ISchemaReader GetSchemaReader()
		{
			return Telerik.VS.Data.Design.CommonHelpers.SchemaReaderHelper.GetReaderFromModelSettings(project, modelSettings);
		}

		/// <summary>
		/// Builds the three tooltips returned by the description properties, which stay null until
		/// this override runs.
		/// </summary>
		internal override void InitializeTooltips()
		{
			createDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Create Database", "Generates data definition language (DDL) for creating a database from an existing conceptual model.");
			migrateDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Migrate Database", "Generates data definition language (DDL) for updating(migrating) an existing database.");
			dropTablesInDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Allow table removal", "Add drop table actions to the list of possible changes to the database. The removals will be disabled by default and have to be enabled for each table separately.\n\nWARNING: The remove action will irreversibly delete all the data in the selected tables!");
		}

		/// <summary>
		/// Prunes the raw diff in order: root-level defined-storage, column and constraint entries,
		/// then table entries, then each table's own details, then index, constraint and
		/// stored-procedure entries matched against the database container, and finally procedure
		/// entries accepted by CanRemoveStoredProcedure.
		/// </summary>
		internal void ProcessRelationalItemChanges(Telerik.OpenAccess.Metadata.ChangeSetEntry changeSet, Telerik.OpenAccess.Metadata.MetadataContainer container)
		{
			// Remove Changes for Defined Storage
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.DefinedStorage);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Column);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint);
			// Without show-all, table entries are filtered against container.Tables with change
			// type Delete; with it, only the reserved-table pass runs.
			if (!ShowAllTables)
			{
				Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaTable>(container.Tables, changeSet, new Telerik.OpenAccess.Metadata.MetaTableComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Table);
			}
			else
			{
				Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveReservedTablesFromChangeEntry(container, changeSet);
			}
			// Each table entry is passed to ProcessTableChangeEntry, which may drop it or strip
			// its details.
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Table, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(ProcessTableChangeEntry));
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaIndex>(container.Indexes, changeSet, new Telerik.OpenAccess.Metadata.MetaIndexComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Index);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaConstraint>(container.Constraints, changeSet, new Telerik.OpenAccess.Metadata.MetaConstraintComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure>(container.StoredProcedures, changeSet, new Telerik.OpenAccess.Metadata.MetaStoredProcedureComparer(), Telerik.OpenAccess.Metadata.ChangeType.Add, Telerik.OpenAccess.Metadata.MetadataConstants.Procedure);
			RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Procedure, new Telerik.Data.Dsl.DslPackage.CanRemoveChangeSetEntryDelegate(CanRemoveStoredProcedure));
		}

		/// <summary>
		/// Finds the child entry for attributeKey, removes each child the predicate accepts, and
		/// drops the group entry itself once it is empty. Example: a Procedure group whose two
		/// entries both match is removed from parentEntry entirely.
		/// </summary>
		internal static void RemoveChangeSetEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry parentEntry, Telerik.OpenAccess.Metadata.MetadataConstants attributeKey, Telerik.Data.Dsl.DslPackage.CanRemoveChangeSetEntryDelegate canRemoveEntryItem)
		{
			Telerik.OpenAccess.Metadata.ChangeSetEntry changeEntryItem = Telerik.OpenAccess.Metadata.ChangeSetWorker.FindChangeEntryByAttributeKey(parentEntry, attributeKey);
			if (changeEntryItem == null)
			{
				return;
			}
			int count = changeEntryItem.ChildrenChanges.Count;
			// Walks backward so RemoveAt leaves the unvisited indexes valid.
			for (int i = count - 1; i > -1; i--)
			{
				Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem = changeEntryItem.ChildrenChanges[i];
				if (canRemoveEntryItem(entryItem))
				{
					changeEntryItem.ChildrenChanges.RemoveAt(i);
				}
			}
			// Cleanup Metadata Containter Diff Entry 
			if (changeEntryItem.ChildrenChanges.Count == 0)
			{
				parentEntry.ChildrenChanges.Remove(changeEntryItem);
			}
		}

		/// <summary>
		/// True only when the entry's FromItem is a persistent type whose Table is a MetaView.
		/// </summary>
		internal static bool IsClassMappedToMetaView(Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem)
		{
			Telerik.OpenAccess.Metadata.MetaPersistentType persistentType = entryItem.FromItem as Telerik.OpenAccess.Metadata.MetaPersistentType;
			if (persistentType != null && persistentType.Table is Telerik.OpenAccess.Metadata.Relational.MetaView)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts deletes of any procedure and any change of a procedure not using default
		/// mapping; a non-delete of a default-mapped procedure, or an entry whose FromItem is not a
		/// procedure, is kept.
		/// </summary>
		internal static bool CanRemoveStoredProcedure(Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem)
		{
			Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure procedure = entryItem.FromItem as Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure;
			return procedure != null && (entryItem.ChangeType == Telerik.OpenAccess.Metadata.ChangeType.Delete || !procedure.UseDefaultMapping);
		}

		/// <summary>
		/// A table entry whose Parent's parent holds a metadata container is removed outright when
		/// the table is neither mapped in that container nor a join table; otherwise its column,
		/// constraint, detail and procedure-mapping changes are stripped.
		/// </summary>
		internal static void ProcessTableChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry tableEntry)
		{
			Telerik.OpenAccess.Metadata.ChangeSetEntry grandParent = tableEntry.Parent;
			if (grandParent != null && grandParent.Parent != null)
			{
				Telerik.OpenAccess.Metadata.MetadataContainer parent = grandParent.Parent.FromItem as Telerik.OpenAccess.Metadata.MetadataContainer;
				Telerik.OpenAccess.Metadata.Relational.MetaTable changeTable = tableEntry.FromItem as Telerik.OpenAccess.Metadata.Relational.MetaTable;
				if (changeTable != null && parent != null)
				{
					bool isMapped = Telerik.OpenAccess.Metadata.MetadataWorker.IsMapped(changeTable, parent);
					if (!isMapped && !changeTable.IsJoinTable)
					{
						// The entry is removed from grandParent by position, and the method
						// returns without further filtering.
						int index = grandParent.ChildrenChanges.IndexOf(tableEntry);
						grandParent.ChildrenChanges.RemoveAt(index);
						return;
					}
				}
			}
			// Remove Changes for Columns
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.RelationalColumns, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessColumnChangeEntry));
			// Remove Changes for Constraints
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessConstraintChangeEntry));
			// Remove Changes From Detail Entry
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.uniqueconstraint);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.UniqueIndex);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Changes);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.PersistentTypes);
			// Remove Attribute Changes from TableData
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForDelete);
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForInsert);
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForUpdate);
		}

		/// <summary>
		/// Strips these attribute differences from each column entry; column changes under any
		/// other key stay visible.
		/// </summary>
		internal static void ProcessColumnChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry columnEntry)
		{
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.IsNullable);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.DefinedStorage);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.OmitFromInsert);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.OmitFromUpdate);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Changes);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.PersistentTypes);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ReferencedColumn);
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.SqlName);
		}

		/// <summary>
		/// Removes a constraint entry from its parent only when it is a Delete; additions and
		/// modifications stay.
		/// </summary>
		internal static void ProcessConstraintChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry constraintEntry)
		{
			if (constraintEntry == null || constraintEntry.ChangeType != Telerik.OpenAccess.Metadata.ChangeType.Delete || constraintEntry.Parent == null)
			{
				return;
			}
			constraintEntry.Parent.ChildrenChanges.Remove(constraintEntry);
		}

		/// <summary>
		/// Within the procedure-mapping attribute entry, removes the attribute changes keyed
		/// Changes, walking backward so indexes stay valid.
		/// </summary>
		internal static void ProcessProcedureMappingChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry parentEntry, Telerik.OpenAccess.Metadata.MetadataConstants attributeKey)
		{
			Telerik.OpenAccess.Metadata.ChangeSetEntry changeEntryItem = Telerik.OpenAccess.Metadata.ChangeSetWorker.FindChangeEntryByAttributeKey(parentEntry, attributeKey);
			if (changeEntryItem == null)
			{
				return;
			}
			int count = changeEntryItem.Changes.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				Telerik.OpenAccess.Metadata.IMetaItemAttribute attribute = changeEntryItem.Changes[i].Attribute;
				if (attribute != null && attribute.Key == Telerik.OpenAccess.Metadata.MetadataConstants.Changes)
				{
					changeEntryItem.Changes.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Static so it can normalize either the model or the database container; null input is
		/// ignored.
		/// </summary>
		internal static void ProcessContainer(Telerik.OpenAccess.Metadata.MetadataContainer container)
		{
			if (container == null)
			{
				return;
			}
			// Make sure to update the sql types to lower case to avoid unnecessery changes caused by differences in sql type cases (could be a case in Oracle)
			foreach (Telerik.OpenAccess.Metadata.Relational.MetaTable table in container.Tables)
			{
				// This is far too specific but it is what it takes to workaround the 'VOA_VERSION' -> 'voa_version' autogenerated change in the model (could be done due to database case sensetivity)
				Telerik.OpenAccess.Metadata.Relational.MetaColumn versionColumn = Telerik.OpenAccess.Metadata.EnumerableHelper.FirstOrDefault<Telerik.OpenAccess.Metadata.Relational.MetaColumn>(table.Columns, (Telerik.OpenAccess.Metadata.Relational.MetaColumn x) => string.Equals(x.Name, "voa_version"));
				// Only the first column in each table named exactly voa_version, compared
				// ordinally, is touched, and only when it has a SQL type.
				if (versionColumn != null && !string.IsNullOrEmpty(versionColumn.SqlType))
				{
					versionColumn.SqlType = versionColumn.SqlType.ToLowerInvariant();
				}
			}
		}

		/// <summary>
		/// Flips expansion of an entry item; any other argument is ignored.
		/// </summary>
		private void ToggleChangeSetEntryItemCollapseState(object item)
		{
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem;
			if (entryItem != null)
			{
				bool oldState = entryItem.IsExpanded;
				entryItem.IsExpanded = !oldState;
			}
		}

		/// <summary>
		/// Flips the check state of a detail item and pushes the new state up to its parents and
		/// down to its children; any other argument is ignored.
		/// </summary>
		private void ToggleChangeSetEntryItemState(object item)
		{
			Telerik.OpenAccess.Common.UI.ChangeSetDetailItem entryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetDetailItem;
			if (entryItem != null)
			{
				bool newState = !entryItem.IsChecked;
				entryItem.IsChecked = newState;
				entryItem.CheckParents(newState);
				entryItem.CheckChildren(newState);
			}
		}
	}
}
