/*
 * Builds the summary step of a database update wizard: it turns the user's change-set selection
 * into metadata, generates a create or migration DDL script from it, shows that script, and on
 * finish saves it to the project and can run it against the database. Activate must run first,
 * because it reads every input from the shared session: the change-set tree, the model settings,
 * the backend metadata container, the operation, the project and the metadata worker.
 * UpdateViewFromModel then applies the selection to MetadataContainer (PrepareMetadata) before
 * GenerateSQLScript opens a temporary Database on that container, because the script is derived
 * from it. For a migration that drops tables, ProcessDropTables first replaces MetadataContainer
 * with an aggregate holding generated types marked for dropping. Finish writes the script file and
 * passes its path back through the session. It can then run the script on a BackgroundWorker with
 * the schema handler kept from script generation.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Input;
    using System.IO;
    using TeldaTor.Relational;
    using TeldaTor.util.classhelper;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Common.UI;
    using static Telerik.OpenAccess.Common.UI.Utils;
    using Telerik.OpenAccess.Exceptions;
    using Telerik.OpenAccess.Helpers;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;
    using Telerik.OpenAccess.SPI;
    using Telerik.VS.Data.Design;
    using Telerik.Data.Dsl.Schema;

    public partial class UpdateDatabaseSummaryViewModel : PartViewModel<IUpdateDatabaseSummaryView>
    {
        private bool isTreeLoadingMessageVisible;
        private EnvDTE.Project project;
        private string treeLoadingMessage;
        /// <summary>
        /// Wired once in the constructor; its DoWork runs the script off the UI thread and its
        /// RunWorkerCompleted reports the outcome.
        /// </summary>
        private BackgroundWorker executeScriptBgWorker;
        private ICommand copyToClipboardCommand;
        /// <summary>
        /// Starts as the session's "BackendMetadataContainer" and may be swapped for an aggregate
        /// model by ProcessDropTables; Database.Get always builds on the current value.
        /// </summary>
        private MetadataContainer metadata;
        private ModelSettings modelSettings;
        /// <summary>
        /// Assigned during GenerateSQLScript and reused later by BackgroundWorkerDoWork to execute
        /// GeneratedScript.
        /// </summary>
        private ISchemaHandler schemaHandler;
        /// <summary>
        /// Created on demand by the Database getter and set back to null by DisposeDatabase, so
        /// every script generation opens its own instance.
        /// </summary>
        private Database database;
        private string generatedScript;
        private MetadataWorker worker;
        private UpdateDatabaseOperation operation;
        private UpdateDatabaseDeploymentOptionsViewModel deploymentOptionsViewModel;
        /// <summary>
        /// Kept from Activate so ProcessDropTables can read the model container and
        /// SaveGeneratedDDLScript can publish its results.
        /// </summary>
        private IStoreDataContainer session;
        private ChangeSetEntryItem changeSetModel;

        /// <summary>
        /// Uses the default view, so callers that do not supply one still get a working view model.
        /// </summary>
        public UpdateDatabaseSummaryViewModel()
            : this(new UpdateDatabaseSummaryView())
        {
        }

        /// <summary>
        /// The deployment options child is created here, so it is non-null unless something assigns
        /// null to the property later.
        /// </summary>
        public UpdateDatabaseSummaryViewModel(IUpdateDatabaseSummaryView view)
            : base(view)
        {
            this.DeploymentOptionsViewModel = new UpdateDatabaseDeploymentOptionsViewModel();
            this.executeScriptBgWorker = new BackgroundWorker();
            this.executeScriptBgWorker.RunWorkerCompleted += this.OnRunWorkerCompleted;
            this.executeScriptBgWorker.DoWork += this.BackgroundWorkerDoWork;
        }

        public override string Title
        {
            get { return "Summary"; }
        }
        public override string SubTitle
        {
            get { return "Set the deployment options. Preview and execute the generated sql script."; }
        }
        public override string ShortName
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// The page is valid only when both the base state and the deployment options are valid.
        /// </summary>
        public override bool IsDataValid
        {
            get
            {
                if (this.DeploymentOptionsViewModel != null)
                {
                    return this.DeploymentOptionsViewModel.IsDataValid && base.IsDataValid;
                }

                return base.IsDataValid;
            }

            // Only the base flag is stored, so setting true can still read back false while the
            // deployment options are invalid.
            set
            {
                base.IsDataValid = value;
            }
        }

        public ICommand CopyToClipboardCommand
        {
            get
            {
                if (this.copyToClipboardCommand == null)
                {
                    // Built on first access and cached; the command parameter is ignored and the
                    // script text is always copied.
                    this.copyToClipboardCommand = new RelayCommand(x => CopyToClipboardAction(null));
                }

                return this.copyToClipboardCommand;
            }
        }

        public string GeneratedScript
        {
            get { return this.generatedScript; }
            set
            {
                // Raises the change notification only when the text actually differs, which avoids
                // redundant view refreshes.
                if (String.Equals(this.generatedScript, value) == false)
                {
                    this.generatedScript = value;
                    OnPropertyChanged("GeneratedScript");
                }
            }
        }

        /// <summary>
        /// Has no notification of its own; UpdateViewFromModel raises "DisplayData" after the
        /// script is regenerated. Null and empty scripts both show the fallback message.
        /// </summary>
        public string DisplayData
        {
            get
            {
                if (string.IsNullOrEmpty(this.GeneratedScript) == false)
                {
                    return this.GeneratedScript;
                }

                return "No SQL script is generated, because there are no changes in the model.";
            }
        }

        public UpdateDatabaseDeploymentOptionsViewModel DeploymentOptionsViewModel
        {
            get { return this.deploymentOptionsViewModel; }
            set
            {
                if (this.deploymentOptionsViewModel != value)
                {
                    this.deploymentOptionsViewModel = value;
                    OnPropertyChanged("DeploymentOptionsViewModel");
                }
            }
        }

        /// <summary>
        /// Returns an empty string until Activate has loaded the settings; it becomes part of the
        /// saved script's file name.
        /// </summary>
        internal string ModelName
        {
            get
            {
                if (ModelSettings == null)
                {
                    return string.Empty;
                }

                return ModelSettings.ModelContextName;
            }
        }

        internal ModelSettings ModelSettings
        {
            get
            {
                return this.modelSettings;
            }
        }

        internal EnvDTE.Project Project { get { return this.project; } }
        internal MetadataContainer MetadataContainer
        {
            get
            {
                return this.metadata;
            }

            private set
            {
                this.metadata = value;
            }
        }
        internal ChangeSetEntryItem ChangeSetModel { get { return this.changeSetModel; } }
        internal MetadataWorker Worker { get { return this.worker; } }
        internal UpdateDatabaseOperation Operation { get { return this.operation; } }

        internal bool IsTreeLoadingMessageVisible
        {
            get
            {
                return this.isTreeLoadingMessageVisible;
            }

            set
            {
                if (this.isTreeLoadingMessageVisible != value)
                {
                    this.isTreeLoadingMessageVisible = value;
                    OnPropertyChanged("IsTreeLoadingMessageVisible");
                }
            }
        }

        internal string TreeLoadingMessage
        {
            get
            {
                return this.treeLoadingMessage;
            }

            set
            {
                if (this.treeLoadingMessage != value)
                {
                    this.treeLoadingMessage = value;
                    OnPropertyChanged("TreeLoadingMessage");
                }
            }
        }

        /// <summary>
        /// Opens the database lazily from the app config connection string and the current
        /// MetadataContainer. It returns null when the settings are missing or when the database
        /// cannot be opened.
        /// </summary>
        internal Database Database
        {
            get
            {
                if (database == null)
                {
                    // If the model settings are null could not connect to the database
                    if (ModelSettings == null)
                    {
                        ShowError("The model settings are not initialized.");
                        return null;
                    }

                    string conStr = ModelSettings.AppConfigConnectionString;
                    BackendConfiguration config = ModelSettings.BackendConfigurationSettings.BackendConfiguration;

                    // Force on-board metadata befor start the schema update
                    config.Runtime.OnlyMetadata = true;
                    try
                    {
                        // Any exception is swallowed; DisposeDatabase leaves the field null, so
                        // callers see null and report their own error.
                        this.database = Database.Get(conStr, config, MetadataContainer);
                    }
                    catch
                    {
                        // The db could not be initialized with the current settings
                        DisposeDatabase();
                    }
                }

                return this.database;
            }
        }

        /// <summary>
        /// Each failed check shows an error and returns, leaving fields loaded before it set and
        /// skipping script generation.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                ShowError("The dialog session is not initialized.");
                return;
            }

            this.session = session;
            // Prepare session variables
            var parentEntry = session.GetData<ChangeSetEntryItem>("ChangeSetModel");
            // The change-set tree stored under "ChangeSetModel" is the root from which tables to
            // drop and the selected model are read.
            if (parentEntry == null)
            {
                ShowError("The change set is null.");
                return;
            }

            this.modelSettings = session.GetData<ModelSettings>("ModelSettings");
            if (this.modelSettings == null)
            {
                ShowError("The model settings are not initialized.");
                return;
            }

            this.MetadataContainer = session.GetData<MetadataContainer>("BackendMetadataContainer");
            if (this.MetadataContainer == null)
            {
                ShowError("Telerik Data Access metadata is not initialized.");
                return;
            }

            this.operation = session.GetData<UpdateDatabaseOperation>("UpdateDatabaseOperation");
            bool showAllTablesFromDatabase = session.GetData<bool>("ShowAllTablesFromDatabase");

            // Runs before the Project and MetadataWorker checks, so MetadataContainer can already
            // be replaced even if a later check stops activation.
            if (this.Operation == UpdateDatabaseOperation.Migrate)
            {
                if (showAllTablesFromDatabase)
                {
                    var tablesForDrop = GetSelectedTablesForDrop(parentEntry);
                    if (tablesForDrop.Any())
                    {
                        ProcessDropTables(tablesForDrop);
                    }
                }
            }

            this.project = session.GetData<EnvDTE.Project>("Project");
            if (this.project == null)
            {
                ShowError("The project item is not initialized.");
                return;
            }

            this.worker = session.GetData<MetadataWorker>("MetadataWorker");
            if (this.worker == null)
            {
                ShowError("The metadata worker instance is null");
                return;
            }

            // Prepare UI
            if (this.DeploymentOptionsViewModel != null)
            {
                // The options page loads its own settings from the same session before the script
                // is built.
                this.DeploymentOptionsViewModel.Activate(session);
            }

            // Create the change set model
            this.changeSetModel = CreateChangeSetModel(parentEntry);

            // Update UI
            UpdateViewFromModel();
        }

        /// <summary>
        /// Collects, from the direct children of the "Tables" folder only, entries that are
        /// checked, marked Remove and whose ChangeSetEntry target is a MetaTable. For example,
        /// children that are Remove checked, Remove unchecked and Add checked yield one table.
        /// </summary>
        public IList<MetaTable> GetSelectedTablesForDrop(ChangeSetEntryItem parentEntry)
        {
            IList<MetaTable> tablesForDrop = new List<MetaTable>();
            var tablesFolder = ChangeSetEntryItem.GetEntryFromParent(parentEntry, "Tables");
            if (tablesFolder != null)
            {
                foreach (var item in tablesFolder.Children)
                {
                    if (item.Operation == ChangeType.Remove && item.IsChecked && item.ChangeSetItem != null)
                    {
                        ChangeSetEntry changeSetEntry = item.ChangeSetItem as ChangeSetEntry;
                        if (changeSetEntry != null)
                        {
                            MetaTable metaTable = changeSetEntry.ToItem as MetaTable;
                            if (metaTable != null)
                            {
                                tablesForDrop.Add(metaTable);
                            }
                        }
                    }
                }
            }

            return tablesForDrop;
        }

        /// <summary>
        /// Reads the model container under "MetadataContainer", which differs from the backend one
        /// in MetadataContainer, and default-maps the dropped tables against a clone of it. Each
        /// generated type is then marked for dropping, and the result is merged with a second
        /// clone. If cloning returns null, nothing changes.
        /// </summary>
        private void ProcessDropTables(IList<MetaTable> tablesForDrop)
        {
            var currentMetadataContainer = this.session.GetData<MetadataContainer>("MetadataContainer");
            var clonedMetadataContainer = MetadataWorker.CloneMetadataContainer(currentMetadataContainer);
            if (clonedMetadataContainer != null)
            {
                var tempMetadataContainer = CreateMetadataContainerWithTablesForDropping(this.MetadataContainer, tablesForDrop);
                DefaultMapMetadataContainer(tempMetadataContainer, clonedMetadataContainer);

                // Mapping may produce no persistent types, in which case the current
                // MetadataContainer is kept.
                if (tempMetadataContainer.PersistentTypes.Any())
                {
                    foreach (var item in tempMetadataContainer.PersistentTypes)
                    {
                        // A new Guid gives each generated type a name that differs from every
                        // other type name in the merged model.
                        item.Name = Guid.NewGuid().ToString();
                        MetadataWorker.MarkForDropping(item, true);
                    }

                    var droppingMetadataContainer = MetadataWorker.CloneMetadataContainer(clonedMetadataContainer);
                    AggregateMetadataSource ag = new AggregateMetadataSource(droppingMetadataContainer, tempMetadataContainer);
                    // From here on, Database.Get and PrepareMetadata work on this merged model
                    // instead of the backend container.
                    MetadataContainer = ag.GetModel();
                }
            }
        }
        
        /// <summary>
        /// The result holds only the given tables, with no persistent types or mapping;
        /// DefaultMapMetadataContainer supplies those.
        /// </summary>
        public MetadataContainer CreateMetadataContainerWithTablesForDropping(MetadataContainer backendMetadataContainer, IList<MetaTable> tablesForDrop)
        {
            var container = new MetadataContainer();
            foreach (var item in tablesForDrop)
            {
                container.Tables.Add(item);
            }

            return container;
        }

        /// <summary>
        /// Generates default persistent types for the tables in metadataForDropping. The backend
        /// comes from the configured backend string, with MsSql passed as the fallback value. The
        /// namespaces are taken from the actual container so the generated types match it.
        /// </summary>
        private void DefaultMapMetadataContainer(MetadataContainer metadataForDropping, MetadataContainer actualMetadataContainer)
        {
            metadataForDropping.DefaultMapping = new DefaultMapping();

            string selectedBackendString = this.modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
            var currentBackend = EnumerationHelper.GetEnumValue<Backend>(selectedBackendString, Backend.MsSql);
            IDefaultSchemaMapper schemaMapper = MappingHandler.GetDefaultSchemaMapper(currentBackend);

            var typeResolver = schemaMapper.GetTypeResolver(metadataForDropping);
            var namingStrategy = new DefaultNamingStrategy(this.ModelSettings.NamingSettings);
            var context = new MetaWorkerContext(metadataForDropping, namingStrategy, actualMetadataContainer.DefaultNamespace, actualMetadataContainer.RootNamespace, this.ModelSettings.UseSchemaAsNamespace, typeResolver);
            
            // This local worker is built only for the temporary container and is separate from the
            // session's worker held in the field.
            MetadataWorker worker = new MetadataWorker(context);
            worker.Context.DefaultMapper = new PlainDefaultMapper(worker);
            worker.Context.DefaultMapper.Map();
        }

        /// <summary>
        /// Option settings are saved back before the database is released, including when the user
        /// leaves the page without finishing.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            UpdateDeploymentOptionsSettings();

            DisposeDatabase();
        }

        /// <summary>
        /// Nothing happens when the script is empty. Otherwise the file is written before any
        /// execution, so it exists even if running the script fails.
        /// </summary>
        public override void Finish()
        {
            if (string.IsNullOrEmpty(this.GeneratedScript) == false && this.DeploymentOptionsViewModel != null)
            {
                SaveGeneratedDDLScript();

                // Execute the  script
                if (this.DeploymentOptionsViewModel.ShouldCreateFileAndExecuteScript == true)
                {
                    ExecuteScriptAction(null);
                }
            }
        }

        internal virtual void UpdateDeploymentOptionsSettings()
        {
            if (this.DeploymentOptionsViewModel != null)
            {
                this.DeploymentOptionsViewModel.Finish();
            }
        }

        /// <summary>
        /// For Create the tree is returned unchanged. Otherwise the tree is narrowed to the
        /// selection, and a ChangeSet built from it is stored in ChangeSetItem, which
        /// PrepareMetadata reads. A null result makes PrepareMetadata do nothing.
        /// </summary>
        internal ChangeSetEntryItem CreateChangeSetModel(ChangeSetEntryItem changeSetEntryItem)
        {
            // If the operation type is Create return the model as is, because it should be all checked, so there will be no changes
            if (Operation == UpdateDatabaseOperation.Create)
            {
                return changeSetEntryItem;
            }

            // Get selected model for Update operation
            var selectedModel = ChangeSetEntryItemWorker.GetSelectedChangeSetModel(changeSetEntryItem);
            if (selectedModel != null)
            {
                // Pass the selected model to the metadata worker
                selectedModel.ChangeSetItem = ChangeSetEntryItemWorker.CreateChangeSetFromModel(selectedModel);
            }

            return selectedModel;
        }

        /// <summary>
        /// The order matters: the selection must be applied to MetadataContainer before
        /// GenerateSQLScript reads it through the database.
        /// </summary>
        internal virtual void UpdateViewFromModel()
        {
            PrepareMetadata();

            GenerateSQLScript();

            // Refresh
            OnPropertyChanged("DisplayData");
        }

        /// <summary>
        /// Saves the generated SQL script into the deployment folder of the project
        /// </summary>
        internal virtual void SaveGeneratedDDLScript()
        {
            if (this.DeploymentOptionsViewModel == null)
            {
                return;
            }

            bool appendDateTimeStamp = this.DeploymentOptionsViewModel.AppendDateTimeStamp;
            // A missing folder becomes empty, so Path.Combine yields the project root; for example
            // root "Proj" and folder "Deploy" give "Proj\Deploy".
            string dalRelativeFolder = this.DeploymentOptionsViewModel.DeploymentFolder ?? string.Empty;
            string projectFolder = UpdateDatabaseUtils.GetProjectRootPath(this.Project);
            string deploymentFolder = Path.Combine(projectFolder, dalRelativeFolder);

            string prefix = this.DeploymentOptionsViewModel.Prefix;

            if (string.IsNullOrEmpty(this.GeneratedScript) == false && string.IsNullOrEmpty(deploymentFolder) == false)
            {
                string fileName = UpdateDatabaseUtils.GenerateFileName(appendDateTimeStamp, prefix, this.ModelName);
                string filePath = Path.Combine(deploymentFolder, fileName);

                this.SaveDDLScriptToFile(filePath);

                // These keys tell later steps where the file is, which project it belongs to, and
                // whether to open it; it is opened only when it will not also be executed.
                if (this.session != null)
                {
                    // Pass the created DDL file full name
                    session.SetData<string>("DDLScriptFileName", filePath);

                    // The DDL file deployment project
                    session.SetData<string>("DeploymentProjectName", this.DeploymentOptionsViewModel.DeploymentProject);

                    session.SetData<bool>("OpenDDLScriptFile", !this.DeploymentOptionsViewModel.ShouldCreateFileAndExecuteScript);
                }
            }
        }

        /// <summary>
        /// StreamWriter creates or overwrites the file but not its folder, so the deployment folder
        /// must already exist.
        /// </summary>
        internal virtual void SaveDDLScriptToFile(string path)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                string normalizedScript = this.NormalizeLineBreaks(GeneratedScript);
                sw.Write(normalizedScript);
            }
        }

        /// <summary>
        /// Does nothing until Activate has supplied the change set, the container and the worker,
        /// and until the change set's item is a ChangeSetEntry.
        /// </summary>
        internal void PrepareMetadata()
        {
            if (this.ChangeSetModel == null || this.MetadataContainer == null || this.Worker == null)
            {
                return;
            }

            var changeSetEntry = this.ChangeSetModel.ChangeSetItem as ChangeSetEntry;
            if (changeSetEntry == null)
            {
                return;
            }

            // All views are removed from the container before the selection is applied.
            this.MetadataContainer.Views.Clear();

            // Migrate the UI selection to a metadata container
            var changeSetWorker = new ChangeSetWorker();
            // Writes the user's checked changes from the change-set entry into the metadata
            // container.
            changeSetWorker.Apply(changeSetEntry, this.MetadataContainer);

            // Process container
            ProcessMetadataContainer(changeSetEntry);
        }

        /// <summary>
        /// Generates the schema update ddl script
        /// </summary>
        internal void GenerateSQLScript()
        {
            if (this.ModelSettings == null)
            {
                return;
            }

            GeneratedScript = string.Empty;
            var prevMode = ClassHelper.SetMode(ClassHelper.Mode.WizardMode);

            // Force foreign key creation
            MetadataContainer.DefaultMapping.NullForeignKey = true;
            try
            {
                if (this.Database != null)
                {
                    // Create an instance of the schema handler
                    schemaHandler = this.GetSchemaHandler();

                    if (this.Operation == UpdateDatabaseOperation.Create)
                    {
                        // Generate the ddl create script
                        GeneratedScript = schemaHandler.CreateDDLScript();
                    }
                    else if (this.Operation == UpdateDatabaseOperation.Migrate)
                    {
                        // Unsupported operations throw NotSupportedException, which the general
                        // catch below turns into an error message.
                        GeneratedScript = schemaHandler.CreateUpdateDDLScript(null);
                    }
                    else
                    {
                        throw new NotSupportedException("operation");
                    }
                }
                else
                {
                    this.ShowError("Telerik Data Access metadata is not initialized.");
                }
            }
            catch (MetadataException ex)
            {
                ShowError(ex.Message);
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
            finally
            {
                // Release the database instance
                DisposeDatabase();

                // Restore client mode
                ClassHelper.SetMode(prevMode);
            }
        }

        /// <summary>
        /// Can be called repeatedly; after the first call the field is null and later calls only
        /// reassign null.
        /// </summary>
        internal virtual void DisposeDatabase()
        {
            if (database != null)
            {
                database.Dispose();
            }

            database = null;
        }

        /// <summary>
        /// Virtual so the handler source can be replaced; returns null when the database cannot be
        /// opened.
        /// </summary>
        internal virtual ISchemaHandler GetSchemaHandler()
        {
            if (this.Database == null)
            {
                return null;
            }

            return this.Database.GetSchemaHandler();
        }

        /// <summary>
        /// Executes action for clipboard copy button
        /// </summary>
        /// <param name="parameter">Unused parameter</param>
        internal void CopyToClipboardAction(object parameter)
        {
            // The Windows Forms clipboard requires an STA thread, so this runs from the UI
            // command.
            System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.Text, this.GeneratedScript);
        }

        /// <summary>
        /// Executes action for script execute button
        /// </summary>
        /// <param name="parameter">Unused parameter</param>
        internal void ExecuteScriptAction(object parameter)
        {
            RunWorker();
        }

        /// <summary>
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if a previous execution
        /// is still running.
        /// </summary>
        internal virtual void RunWorker()
        {
            if (this.executeScriptBgWorker != null)
            {
                this.executeScriptBgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Executes the generated sql script on another thread
        /// </summary>
        /// <param name="sender">The sender instance</param>
        /// <param name="args">The worker args</param>
        internal void BackgroundWorkerDoWork(object sender, DoWorkEventArgs args)
        {
            using (WaitingHelper waitingHelper = new WaitingHelper())
            {
                this.IsTreeLoadingMessageVisible = true;
                this.TreeLoadingMessage = "Executing...";
                this.IsDataValid = false;

                var prevMode = ClassHelper.SetMode(ClassHelper.Mode.WizardMode);

                // Any exception leaves DoWork and reaches OnRunWorkerCompleted as args.Error; the
                // wizard mode is restored first.
                try
                {
                    // Execute the script with the schema handler
                    schemaHandler.ExecuteDDLScript(GeneratedScript);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Restore client mode
                    ClassHelper.SetMode(prevMode);
                }
            }
        }

        /// <summary>
        /// Handles the execution completed event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="args">Event argument</param>
        internal void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Reset loading message visibility
            this.IsTreeLoadingMessageVisible = false;
            this.IsDataValid = true;
            // Makes WPF re-evaluate the commands' CanExecute now that IsDataValid is true again.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();

            if (args.Error != null)
            {
                // For example, an error with message "timeout" becomes "Failed! Reason timeout.".
                string message = string.Format("Failed! Reason {0}.", args.Error.Message);
                ShowError(message);
                return;
            }

            ShowInformation("Script executed successfully.");
        }

        /// <summary>
        /// Converts every lone LF, lone CR and CRLF into CRLF. For example "a\rb\n\r\nc" becomes
        /// "a\r\nb\r\n\r\nc", because the LF right after a CR is skipped. Null input gives an empty
        /// string.
        /// </summary>
        internal string NormalizeLineBreaks(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            bool pendingCarriage = false;
            StringBuilder sb = new StringBuilder();

            foreach (char ch in input)
            {
                // The flag lasts for exactly one character, so only an LF immediately after a CR
                // is dropped.
                if (pendingCarriage)
                {
                    pendingCarriage = false;
                    if (ch == '\n')
                    {
                        continue;
                    }
                }

                switch (ch)
                {
                    case '\n':
                        sb.Append("\r\n");
                        continue;
                    case '\r':
                        sb.Append("\r\n");
                        pendingCarriage = true;
                        continue;

                    default:
                        sb.Append(ch);
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Clears the update flag on every persistent type, then sets it only for types whose table
        /// is selected, matching by full table name. For example, if Customer and Order exist and
        /// only the Orders table is selected, only Order keeps ShouldUpdateSchema true.
        /// </summary>
        protected virtual void ProcessMetadataContainer(ChangeSetEntry changeSetEntry)
        {
            if (changeSetEntry == null || this.ModelSettings == null)
            {
                return;
            }

            // In the beggining all persisten types should not be updated - so other not selected types wont be updated
            foreach (var item in MetadataContainer.PersistentTypes)
            {
                MetadataWorker.SetUpdateSchema(false, item);
            }

            // Pick the selected tables
            var selectedTables = ChangeSetWorker.GetSelectedItems<MetaTable>(changeSetEntry, MetaItem.TablesMetadataFolder);
            if (selectedTables != null)
            {
                foreach (var table in selectedTables)
                {
                    // Process join tables
                    if (table.IsJoinTable)
                    {
                        // Set schema update for the real join tables, i.e. the tables marked as JoinTable
                        this.SetJoinTableAssociationUpdateSchema(true, table);
                    }

                    // If there is modified table, the table corresponding persistent type should be updated
                    string tableFullName = table.FullName;
                    // Only the first type mapped to the table is flagged; types with no table are
                    // skipped.
                    var currentType = this.MetadataContainer.PersistentTypes.FirstOrDefault(x => x != null && x.Table != null && string.Equals(x.Table.FullName, tableFullName));
                    if (currentType != null)
                    {
                        MetadataWorker.SetUpdateSchema(true, currentType);
                    }
                }
            }

            // Both default mapping tables are cleared after the flags are set.
            MetadataContainer.DefaultMapping.AdoMap.Clear();
            MetadataContainer.DefaultMapping.ClrMap.Clear();
        }

        /// <summary>
        /// Scans every navigation member of every persistent type and matches m:n associations by
        /// join table full name. Each type that owns a match, and the matching association, gets
        /// the flag. For example, if Order and Product both point at OrderProduct, both types are
        /// updated.
        /// </summary>
        private void SetJoinTableAssociationUpdateSchema(bool shouldUpdateSchema, MetaTable realJoinTable)
        {
            // Set update schema for join tables for changed m:n associations and its join tables
            foreach (var persistenType in MetadataContainer.PersistentTypes)
            {
                var navigationMembers = MetadataWorker.GetNavigationMembers(persistenType);
                if (navigationMembers.Count > 0)
                {
                    foreach (var member in navigationMembers)
                    {
                        var joinTableAssociation = member.Association as MetaJoinTableAssociation;
                        if (joinTableAssociation != null && joinTableAssociation.JoinTable != null && string.Equals(joinTableAssociation.JoinTable.FullName, realJoinTable.FullName))
                        {
                            persistenType.ShouldUpdateSchema = shouldUpdateSchema;
                            joinTableAssociation.ShouldUpdateSchema = shouldUpdateSchema;
                        }
                    }
                }
            }
        }
    }
}
