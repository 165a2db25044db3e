#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;

using EnvDTE;
using Microsoft.VisualStudio.Data.Services;

using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Common.UI;
using static Telerik.OpenAccess.Common.UI.Utils;
using TelerikErrorHelper = Telerik.OpenAccess.Common.UI.ErrorHelper;

using DslErrorHelper = Telerik.OpenAccess.Common.UI.ErrorHelper;
using TelerikResources = Telerik.VS.Data.Design.Properties.Resources;
#endregion

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Choose Database Items ViewModel
    /// </summary>
    public class ChooseDatabaseItemsViewModel : PartViewModel<IChooseDatabaseItemsView>
    {
        public const string ChooseDatabaseItemsTitle = "Choose Database Items";
        public const string ChooseDatabaseItemsSubtitle = "All selected items will be included in the model";

        #region Private members

        private ModelSettings modelSettings;
        private Project project;
        MetadataContainer fullDatabaseSchema;
        MetadataContainer selectedDatabaseItems;
        private MetaTable selectedTable;
        bool runWorkerAgain = false;
        string initializedBackend = null;
        string initializedConnectionString = null;
        BackgroundWorker backgroundWorkerPopulateTree;
        Stopwatch stopwatch;
        ISchemaReader schemaReader;

        SchemaListViewModel schemaListViewModel;
        RelationalTreeViewModel relationalTreeViewModel;

        bool useSchemaAsNamespace;
        bool createDiagramPerSchema;
        bool showDiagramPerSchemaOption;
        string databaseName;

        List<string> treeViewPropertyNames;

        private MetadataContainer actualModel;

        #endregion

        #region Constructor

        public ChooseDatabaseItemsViewModel()
            : this(new ChooseDatabaseItemsView())
        {
        }
        
        private List<string> emptySchemas = new List<string>();

        public ChooseDatabaseItemsViewModel(IChooseDatabaseItemsView view)
            : base(view)
        {
            backgroundWorkerPopulateTree = new BackgroundWorker();
            backgroundWorkerPopulateTree.WorkerSupportsCancellation = true;
            backgroundWorkerPopulateTree.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerPopulateTree_RunWorkerCompleted);
            backgroundWorkerPopulateTree.DoWork += new DoWorkEventHandler(bgWorkerPopulateTree_DoWork);

            stopwatch = new Stopwatch();

            SchemaListViewModel.SelectedSchemaChangedAction = SelectedSchemaChangedAction;
            RelationalTreeViewModel.PropertyChanged += OnRelationalTreeViewModelPropertyChanged;
        }

        #endregion

        #region PartViewModel overrides

        /// <summary>
        /// Title of the page.
        /// </summary>
        /// <value></value>
        public override string Title
        {
            get
            {
                return ChooseDatabaseItemsTitle;
            }
        }

        /// <summary>
        /// String representation of page that can be used in speed access bar.
        /// </summary>
        public override string ShortName
        {
            get
            {
                return Title;
            }
        }

        /// <summary>
        /// Subtitle of the page.
        /// </summary>
        /// <value></value>
        public override string SubTitle
        {
            get
            {
                return ChooseDatabaseItemsSubtitle;
            }
        }

        /// <summary>
        ///  Returns whether page is permittet to be skipped during sequential navigation.
        /// </summary>
        public override bool IsPageSkippable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// ViewModel that contains schema list.
        /// </summary>
        public virtual SchemaListViewModel SchemaListViewModel
        {
            get
            {
                if (schemaListViewModel == null)
                {
                    schemaListViewModel = new SchemaListViewModel();
                }
                return schemaListViewModel;
            }
            set
            {
                if (schemaListViewModel != value)
                {
                    schemaListViewModel = value;
                    OnPropertyChanged("SchemaListViewModel");
                }
            }
        }

        /// <summary>
        /// RelationalTreeViewModel.
        /// </summary>
        public virtual RelationalTreeViewModel RelationalTreeViewModel
        {
            get
            {
                if (relationalTreeViewModel == null)
                {
                    relationalTreeViewModel = new RelationalTreeViewModel();
                    relationalTreeViewModel.ResourceAssemblyName = this.GetType().Assembly.GetName().Name;
                }
                return relationalTreeViewModel;
            }
            set
            {
                relationalTreeViewModel = value;
            }
        }

        /// <summary>
        /// Use Schema Name as Namespace Name
        /// </summary>
        public bool UseSchemaAsNamespace
        {
            get
            {
                return useSchemaAsNamespace;
            }
            set
            {
                if (useSchemaAsNamespace != value)
                {
                    useSchemaAsNamespace = value;
                    OnPropertyChanged("UseSchemaAsNamespace");
                }
            }
        }

        /// <summary>
        /// Indicates if different schemas of the selected items should be included in different diagrams.
        /// </summary>
        public bool CreateDiagramPerSchema
        {
            get
            {
                return createDiagramPerSchema;
            }
            set
            {
                if (createDiagramPerSchema != value)
                {
                    createDiagramPerSchema = value;
                    OnPropertyChanged("CreateDiagramPerSchema");
                }
            }
        }

        /// <summary>
        /// Indicates if CreateDiagramPerSchema option should be visible and available to the user.
        /// </summary>
        public bool ShowDiagramPerSchemaOption
        {
            get
            {
                return showDiagramPerSchemaOption;
            }
            set
            {
                if (showDiagramPerSchemaOption != value)
                {
                    showDiagramPerSchemaOption = value;
                    OnPropertyChanged("ShowDiagramPerSchemaOption");
                }
            }
        }

        /// <summary>
        /// Database Name
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                if (databaseName != value)
                {
                    databaseName = value;
                    OnPropertyChanged("DatabaseName");
                }
            }
        }

        /// <summary>
        /// Compare if the new connection is different from the old one.
        /// </summary>
        /// <param name="newBackend"></param>
        /// <param name="newConnectionString"></param>
        /// <returns></returns>
        internal bool IsConnectionChanged(string newBackend, string newConnectionString)
        {
            // An empty cached backend or connection string means no schema has been read yet, so
            // the connection counts as changed.
            if (String.IsNullOrEmpty(initializedBackend) ||
                String.IsNullOrEmpty(initializedConnectionString))
            {
                return true;
            }

            bool changedBackend = !initializedBackend.Equals(newBackend);
            bool changedConnectionString = !initializedConnectionString.Equals(newConnectionString);

            // If the backend is the same, only the connection string decides. Any backend change
            // always forces a new read.
            if (!changedBackend)
            {
                return changedConnectionString;
            }

            return true;
            }

        /// <summary>
        /// FullDatabaseSchema
        /// </summary>
        internal MetadataContainer FullDatabaseSchema
        {
            get
            {
                return fullDatabaseSchema;
            }
            set
            {
                    fullDatabaseSchema = value;
            }
        }

        /// <summary>
        /// SelectedDatabaseItems
        /// </summary>
        internal MetadataContainer SelectedDatabaseItems
        {
            get
            {
                if (selectedDatabaseItems == null)
                {
                    selectedDatabaseItems = new MetadataContainer();
                }
                return selectedDatabaseItems;
            }
            set
            {
                    selectedDatabaseItems = value;
            }
            }

        /// <summary>
        /// Schema reader
        /// </summary>
        internal ISchemaReader SchemaReader
        {
            get
            {
                if (schemaReader == null)
                {
                    schemaReader = CreateSchemaReader();
                }
                return schemaReader;
            }
            set
            {
                schemaReader = value;
            }
        }

        internal bool RunWorkerAgain
        {
            get
            {
                return runWorkerAgain;
            }
            set
            {
                runWorkerAgain = value;
            }
        }

        /// <summary>
        /// List of properties that represent a change in tree view.
        /// </summary>
        internal List<string> TreeViewPropertyNames
        {
            get
            {
                if (treeViewPropertyNames == null)
                {
                    treeViewPropertyNames = GetTreeViewPropertyNamesList();
                }
                return treeViewPropertyNames;
            }
        }

        /// <summary>
        /// The backend of the previously read schema.
        /// </summary>
        internal string InitializedBackend
        {
            get
            {
                return initializedBackend;
            }
            set
            {
                initializedBackend = value;
            }
        }

        /// <summary>
        /// The connection string of the previously read schema.
        /// </summary>
        internal string InitializedConnectionString
        {
            get
            {
                return initializedConnectionString;
            }
            set
            {
                initializedConnectionString = value;
            }
        }
        /// <summary>
        /// Determines if the model has only a single table. If set to true
        /// when Activate is invoked, will set schema selection and include only the respective table,
        /// as opposed to including all items from the schema
        /// </summary>
        internal bool UpdateSingleTable { get; set; }

        #endregion
        #region PartViewModel overrides

        /// <summary>
        /// Initialize will perform initialization of the PartViewModel.
        /// The modelSettings object is also retrieved in the initialize
        /// to have it available for further processing.
        /// </summary>
        /// <param name="session">IStoreDataContainer session</param>
        /// <returns></returns>
        public override void Initialize(IStoreDataContainer session)
        {
            // All state is reset first, because MetaEditorWindow caches and reuses this view model
            // between wizard runs.
            ResetState();

            if (session != null)
            {
                SelectedDatabaseItems = session.GetData<MetadataContainer>("MetadataContainer");
                this.project = session.GetData<Project>("Project");
                this.modelSettings = session.GetData<ModelSettings>("ModelSettings");
                this.selectedTable = session.GetData<MetaTable>("SelectedTable");
                actualModel = session.GetData<MetadataContainer>("ActualModel");
                
                // When a single table comes from the session, its schema is preselected and
                // single-table mode is turned on. Activate and the background read rely on this
                // mode.
                if (selectedTable != null)
                {
                    SchemaListViewModel.SetSelectedSchema(selectedTable.SchemaName);
                    UpdateSingleTable = true;
                }
                else
                {
                    UpdateSingleTable = false;
                }

                var wizardSettings = session.GetData<WizardSettings>("WizardSettings");

                if (wizardSettings != null)
                {
                    ShowDiagramPerSchemaOption = wizardSettings.ShowDiagramPerSchemaOption;
                    RelationalTreeViewModel.ShowStoredProcedures = wizardSettings.ShowProceduresAndFunctions;
                    RelationalTreeViewModel.IsShowStoredProceduresVisible = wizardSettings.ShowProceduresAndFunctions;
                    RelationalTreeViewModel.FilterAction();
                }
            }

            // Without a project or model settings, a schema reader cannot be created, so
            // initialisation stops after reporting the error.
            if (project == null)
            {
                ShowError("Project is null.");
                return ;
            }
            if (modelSettings == null)
            {
                ShowError("Model settings are null.");
                return ;
            }

            UpdateViewFromSettings();
        }

        /// <summary>
        /// Activate will check if the connection is changed
        /// and populate the tree in that case.
        /// The database name is set to initial catalog from the modelSettings.
        /// </summary>
        /// <param name="session">IStoreDataContainer session.</param>
        public override void Activate(IStoreDataContainer session)
        {
            // If the schema list holds invalid data, the cached connection is cleared so the check
            // below forces a fresh read.
            if (SchemaListViewModel != null && !SchemaListViewModel.IsDataValid)
            {
                InvalidateConnectionCache();
            }

            if (modelSettings == null)
            {
                return;
            }

            string databaseName = session.GetData<string>("InitialCatalog");
            DatabaseName = databaseName;
            string databaseBackend = modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
            string databaseConnectionString = modelSettings.AppConfigConnectionString;

            if (IsConnectionChanged(databaseBackend, databaseConnectionString))
            {
                    // The connection is cached before the reader is created, so a failed reader
                    // creation is not retried on the next activation unless the cache is cleared.
                    initializedBackend = databaseBackend;
                    initializedConnectionString = databaseConnectionString;

                    if (RelationalTreeViewModel != null)
                    {
                        RelationalTreeViewModel.ClearMetadata();
                    }

                    if (SchemaListViewModel != null)
                    {
                        try
                        {
                            // A new reader is created for each changed connection, so that reads
                            // do not reuse one built for the previous connection.
                            schemaReader = CreateSchemaReader();
                        }
                        catch (Exception ex)
                        {
                            HideSchemaReadingStatus();
                            SchemaListViewModel.ShowSchemaReadingStatus(TelerikErrorHelper.GetInnerExceptionMessage(ex));
                            return;
                        }

                        ShowSchemaReadingStatus("Reading schema. . .");
                        SchemaListViewModel.ReadSchemas(schemaReader);
                }
            }
        }

        /// <summary>
        ///  Saves chosen options into metadata container.
        /// </summary>
        /// <param name="session">Data store container</param>
        public override void Deactivate(IStoreDataContainer session)
        {
            if( session == null)
            {
                return;
            }

            // The backend type comes from the last connection that started a read, not from the
            // current model settings.
            SelectedDatabaseItems.BackendType = Telerik.VS.Data.Design.Utils.TranslateBackendToBackendTypeEnumeration(this.InitializedBackend);

            // The selection is rebuilt from the tree first, because the later steps add schemas,
            // constraints, defaults and types to that collection.
            ClearSelectedDatabaseItems();
            SetSelectedDatabaseItems();
            AddSchemasAndConstraints();
            SetDefaultMappingSettingsToSelectedItems(SelectedDatabaseItems);
            IncludeUserDefinedTypesInModel(SelectedDatabaseItems);

            // Small models of 20 or fewer tables and views get one file per item. Larger models do
            // not.
            bool generateMultipleFiles = ShouldGenerateMultipleFiles();
            session.SetData("GenerateMultipleFiles", generateMultipleFiles);
            session.SetData("UseSchemaAsNamespace", this.UseSchemaAsNamespace);
            session.SetData("CreateDiagramPerSchema", this.CreateDiagramPerSchema);
            session.SetData("SelectedModelTimestamp", DateTime.Now);
        }

        public override void Finish() { }

        /// <summary>
        /// Asks for confirmation before moving on when no database items are selected.
        /// </summary>
        public override bool CanNavigateForward()
        {
            string confirmationMessage = GetConfirmationMessage();
            return string.IsNullOrEmpty(confirmationMessage) || GetConfirmation(confirmationMessage);
        }
        #endregion
        
        internal void bgWorkerPopulateTree_DoWork(object sender, DoWorkEventArgs args)
        {
                // This runs on the worker thread, and it updates view-model status and reads
                // SchemaListViewModel from that thread.
                ShowSchemaReadingStatus("Reading schema. . .");
                // The flag is cleared at the start of the read so that only schema changes made
                // during this read cause a rerun.
                RunWorkerAgain = false;

                if (SchemaListViewModel == null)
                    return ;

                using (WaitingHelper helperForm = new WaitingHelper())
                {
                        // The selection is copied to an array so that later user changes do not
                        // alter the schemas this read asks for.
                        var selectedSchemas = SchemaListViewModel.SelectedSchemas.ToArray();
                        SchemaReadParameters parameters = new SchemaReadParameters(selectedSchemas);
                        if (SchemaReader != null)
                        {
                            FullDatabaseSchema = SchemaReader.GetSchema(parameters);
                            MetadataWorker.SetIsJoinTableValueForTables(FullDatabaseSchema);
                            InitializeStoredProcedureParameterClrType(SchemaReader, FullDatabaseSchema);

                            // The table is looked up again in the newly read schema so that later
                            // selection uses the fresh metadata object instead of the one taken
                            // from the session.
                            if (UpdateSingleTable)
                            {
                                MetaTable table = MetadataWorker.FindTableByName(this.FullDatabaseSchema, selectedTable.Name, selectedTable.SchemaName);
                                if (table != null)
                                {
                                    this.selectedTable = table;
                                }
                                else
                                {
                                    // if the table is not found, we are in the database.designer wizard, and the connection 
                                    // has been changed and we can show the original schema selection
                                    SchemaListViewModel.IsSchemaListEnabled = true;
                                }
                            }
                            emptySchemas.Clear();
                            // Selected non-default schemas that returned nothing are remembered
                            // here, so GetFullDatabaseSchemas still treats them as read. The
                            // default schema is recorded as the empty string when the result holds
                            // no empty-string schema.
                            foreach (var schema in selectedSchemas)
                            {
                                var defaultSchema = SchemaListViewModel.DefaultSchemaName;
                                if ( schema != defaultSchema && !FullDatabaseSchema.Schemas.Contains(schema))
                                {
                                    emptySchemas.Add(schema);
                                } else if (schema == defaultSchema && !FullDatabaseSchema.Schemas.Contains(String.Empty))
                                {
                                    emptySchemas.Add(String.Empty);
                                }
                            }
                        }
                }
            }

        private MetadataContainer CreateContainerWithSelectedTable(MetadataContainer fullDatabaseSchema, MetaTable table)
        {
            if (table != null && fullDatabaseSchema != null)
            {
                MetadataContainer container = new MetadataContainer();
                
                // Views derive from MetaTable, so they are tested first and go into the Views
                // collection.
                if (table is MetaView)
                    container.Views.Add(table as MetaView);
                else
                    container.Tables.Add(table);

                EnumerableHelper.AddRange(container.Schemas, fullDatabaseSchema.Schemas );
                IncludeUserDefinedTypesInModel(container);
                return container;
            }
            // If the table or schema is missing, the full schema is returned unchanged.
            return fullDatabaseSchema;
        }

        private void InitializeStoredProcedureParameterClrType(ISchemaReader reader, MetadataContainer container)
        {
            if (container == null || reader == null)
            {
                return;
            }

            // Parameter CLR types depend on the reader's backend type mapping, so they are set
            // right after the schema is read.
            MetaWorkerContext context = new MetaWorkerContext(reader, container);
            MetadataWorker worker = new MetadataWorker(context);
            IList<MetaStoredProcedure> procedures = container.StoredProcedures;

            foreach (var procedure in procedures)
            {
                foreach (MetaStoredProcedureParameter param in procedure.Parameters)
                {
                    worker.SetMetaStoredProcedureParameterClrType(param);
                }
            }
        }

        internal void bgWorkerPopulateTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                stopwatch.Stop();

                // Worker exceptions arrive here through args.Error. The message is shown in the
                // schema list and the tree is unlocked so the user can change the selection.
                if (args.Error != null)
                    {
                        string errorMessage = TelerikErrorHelper.GetInnerExceptionMessage(args.Error);
                        string displayErrorMessage = string.Format(TelerikResources.UnableToReadSchema, errorMessage);
                        SchemaListViewModel.ShowSchemaReadingStatus(displayErrorMessage);
                        HideSchemaReadingStatus();
                    }
                    else
                    {
                        // A selection change during the read set this flag, so the result is
                        // discarded and the read is started again with the current schema
                        // selection.
                        if (RunWorkerAgain)
                        {
                            RunBackgroundWorker();
                            return;
                        }

                        //In some cases the user can change the schema selection multiple times while the schemas are being read
                        //from the database so when we almost finish we recheck if the sets are equal and act if they are not.
                    bool setsEqual = AreSetsEqual<string>(GetFullDatabaseSchemas(), GetSelectedSchemas());
                    if (!setsEqual)
                    {
                        SelectedSchemaChangedAction();
                    }

                        // The tree is built only after any schema pruning above, so it shows the
                        // final set of schemas.
                        InitializeSchemaTree();
                        HideSchemaReadingStatus();
                    }
                }
            catch (Exception ex)
                {
                ShowSchemaReadingStatus(string.Format(System.Globalization.CultureInfo.CurrentCulture, TelerikResources.UnableToReadSchema, ex.Message));
                }
            }

        internal void InitializeSchemaTree()
        {
            // Previously selected items are updated from the new schema before the tree gets them,
            // so checked states follow the current database.
            SynchronizeSelectedItems();
            if (RelationalTreeViewModel != null)
            {
                
                // Single-table mode adds only the requested table or view to the selection, not
                // every item in its schema.
                if (UpdateSingleTable)
                {
                // this is the route for the model browser selection handling - if the user double clicks on a table in the model browser 
                // This will handle the initialization of the schema tree for this task
                if (this.selectedTable is MetaView)
                    SelectedDatabaseItems.Views.Add(this.selectedTable as MetaView);
                    else
                    SelectedDatabaseItems.Tables.Add(this.selectedTable);
                    RelationalTreeViewModel.FilterAction();
                }
                RelationalTreeViewModel.SelectedDatabaseItems = SelectedDatabaseItems;
                RelationalTreeViewModel.Metadata = FullDatabaseSchema;
                

                RelationalTreeViewModel.CreateSchemaHierarchy();
                
                // select the item matching selectedTable Name
                if (UpdateSingleTable && SchemaListViewModel.SelectedSchemas.Contains(selectedTable.SchemaName))
                {
                    string searchedRoot = (selectedTable is MetaView) ? "Views" : "Tables";

                    MetaItemTreeNode view = this.RelationalTreeViewModel.RelationalItemRoots.FirstOrDefault(r => r.Name == searchedRoot);
                    if (view != null)
                    {
                        MetaItemTreeNode item = view.Items.FirstOrDefault(i => i.Name == this.selectedTable.Name);
                        if (item != null)
                        {
                            view.IsChecked = true;
                            view.IsExpanded = true;
                            item.IsSelected = true;
                        }
                    }
                    UpdateSingleTable = false;
                }
            }
        }

        internal bool AreSetsEqual<T>(List<T> firstSet, List<T> secondSet)
        {
            // Two null lists count as equal, and one null list makes the sets differ. Duplicates
            // and order are ignored.
            if (firstSet == null && secondSet == null)
            {
                return true;
            }
            if (firstSet == null || secondSet == null)
            {
                return false;
            }

            bool setOneContainsSetTwo = firstSet.All(x => secondSet.Contains(x));
            bool setTwoContainsSetOne = secondSet.All(x => firstSet.Contains(x));

            return setTwoContainsSetOne && setOneContainsSetTwo;
        }

        /// <summary>
        /// Change the selected item properties depending on the full database schema pùlus the previously selected items.
        /// </summary>
        internal virtual void SynchronizeSelectedItems()
        {
            MetadataWorker.UpdateRelationalMetadataFromContainer(SelectedDatabaseItems, FullDatabaseSchema);
        }

        /// <summary>
        /// Called when the schema tree is modified.
        /// </summary>
        internal void SelectedSchemaChangedAction()
        {
            if (!SchemaListViewModel.IsDataValid)
            {
                HideSchemaReadingStatus();
                return ;
            }

            var selectedSchemas = GetSelectedSchemas();
            var selectedSchemasFromDatabase = GetFullDatabaseSchemas();
            List<string> schemasToRemove = null;
            if (selectedSchemasFromDatabase != null)
            {
                // Despite its name, this is true when every selected schema has already been read.
                // Together with a larger read count, that means schemas were only unchecked, so
                // their items can be removed without another database read.
                bool schemasHasChanged = selectedSchemas.All(x => selectedSchemasFromDatabase.Contains(x));
                if ((selectedSchemasFromDatabase.Count > selectedSchemas.Count) && schemasHasChanged)
                {
                    schemasToRemove =
                        selectedSchemasFromDatabase.Except(selectedSchemas).ToList();
                }
        }

            // If anything was added, or nothing was read yet, the whole schema set is read again
            // in the background.
            if (schemasToRemove != null)
            {
                RemoveSchemas(schemasToRemove);
            } else
            {
                 if (backgroundWorkerPopulateTree == null)
                 {
                     return;
                 }

                 // While a read is running, the worker cannot be started again, so the request is
                 // only flagged and handled in RunWorkerCompleted.
                 if (this.backgroundWorkerPopulateTree.IsBusy)
                 {
                     this.RunWorkerAgain = true;
                 }

                 // This is true only when a read is already pending or running, and in that case
                 // the running read will restart itself.
                 if (this.RunWorkerAgain == false)
                 {
                     RunBackgroundWorker();
                 }
             }
        }
        
        /// <summary>
        /// Remove all items from the specified schemas
        /// Schemas can be removed when the user, either unchecks a schema or removes the master schema
        /// </summary>
        /// <param name="schemasToRemove"></param>
        internal virtual void RemoveSchemas(List<string> schemasToRemove)
        {
            foreach (var schemaToRemove in schemasToRemove)
            {
                if (this.emptySchemas != null && this.emptySchemas.Contains(schemaToRemove))
                {
                    this.emptySchemas.Remove(schemaToRemove);
                }
            }
            
            // Items are removed from the tree, the full schema and the selection, so all three
            // stay consistent without a new read.
            RelationalTreeViewModel.RemoveSchemaElements(schemasToRemove);

            //Remove the schema items from full database schema.
            MetadataWorker metadataWorker = MetadataWorker.With(this.FullDatabaseSchema);
            metadataWorker.RemoveSchemaItemsFromContainer(schemasToRemove);

            MetadataWorker worker = MetadataWorker.With(SelectedDatabaseItems);
            worker.RemoveSchemaItemsFromContainer(schemasToRemove);
        }

        /// <summary>
        /// Run the background worker which reads the data in the schema list and tree views.
        /// </summary>
        protected virtual void RunBackgroundWorker()
        {
            if (backgroundWorkerPopulateTree != null)
            {
                // The selection is captured from the current tree before the read, and the read
                // later synchronises it with the new metadata.
                ClearSelectedDatabaseItems();
                SetSelectedDatabaseItems();
                backgroundWorkerPopulateTree.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Clear the previously created metadata container with selected database items.
        /// </summary>
        internal void ClearSelectedDatabaseItems()
        {
            if (SelectedDatabaseItems == null)
            {
                return ;
            }

            SelectedDatabaseItems.Schemas.Clear();
            SelectedDatabaseItems.Tables.Clear();
            SelectedDatabaseItems.Views.Clear();
            SelectedDatabaseItems.StoredProcedures.Clear();
            SelectedDatabaseItems.Constraints.Clear();
            SelectedDatabaseItems.UserDefinedTypes.Clear();
        }

        /// <summary>
        /// Store the selected database items from the tree.
        /// </summary>
        internal void SetSelectedDatabaseItems()
        {
            if (RelationalTreeViewModel == null || RelationalTreeViewModel.RelationalItemRoots == null || SelectedDatabaseItems == null)
            {
                return ;
            }

            // The tree is walked depth-first with an explicit stack. Every checked node at any
            // depth is added, and group nodes without a table, view or procedure item are skipped.
            Stack<MetaItemTreeNode> nodesToProcess = new Stack<MetaItemTreeNode>();
            foreach (MetaItemTreeNode currentNode in RelationalTreeViewModel.RelationalItemRoots)
            {
                nodesToProcess.Push(currentNode);
            }

            while (nodesToProcess.Count > 0)
            {
                MetaItemTreeNode node = nodesToProcess.Pop();
                if (node.IsChecked == true)
                {
                    MetaItem item = node.MetaItem;
                    if (item is MetaView)
                    {
                        SelectedDatabaseItems.Views.Add((MetaView)item);
                    }
                    else if (item is MetaTable)
                    {
                        SelectedDatabaseItems.Tables.Add((MetaTable)item);
                    }
                    else if (item is MetaStoredProcedure)
                    {
                        SelectedDatabaseItems.StoredProcedures.Add((MetaStoredProcedure)item);
                    }
                }

                foreach (MetaItemTreeNode childNode in node.Items)
                {
                    nodesToProcess.Push(childNode);
                }
            }
        }

        /// <summary>
        /// Set the schemas and constraints to the selected database items.
        /// </summary>
        internal void AddSchemasAndConstraints()
        {
            if (SelectedDatabaseItems == null ||
                FullDatabaseSchema == null)
            {
                return;
            }

            // Views are included so that constraints pointing at views are not dropped as broken.
            List<MetaTable> allTables = new List<MetaTable>(SelectedDatabaseItems.Tables);
            if (selectedDatabaseItems.Views != null)
            {
                allTables.AddRange(SelectedDatabaseItems.Views) ;
            }

            //add tables and views from already created entities into the list of all tables.
            if(actualModel != null)
            {
                allTables.AddRange(actualModel.Tables);
                allTables.AddRange(actualModel.Views);
            }

            // The selection takes its default schema from the full read before broken constraints
            // are removed and the collections are rebuilt.
            MetadataWorker.SetContainerDefaultSchema(SelectedDatabaseItems,
                                                     MetadataWorker.GetContainerDefaultSchema(FullDatabaseSchema));
            MetadataWorker.RemoveBrokenConstraints(SelectedDatabaseItems.Tables, allTables);
            MetadataWorker.UpdateConstraintsAndIndexesCollections(SelectedDatabaseItems);
            MetadataWorker.UpdateSchemasCollection(SelectedDatabaseItems);
        }

        /// <summary>
        /// Fill the properties defaults in the metadataContainer with the schema reader's defaults.
        /// </summary>
        /// <param name="metadataContainer">MetadataContainer</param>
        internal virtual void SetDefaultMappingSettingsToSelectedItems(MetadataContainer metadataContainer)
        {
            // This uses the reader field directly, so nothing is filled in if no reader was ever
            // created. Creation is not triggered here.
            if (this.schemaReader == null)
            {
                return;
            }

            schemaReader.FillDefaults(metadataContainer);
        }

        /// <summary>
        /// Add the types from the full database schema to the selected database items.
        /// </summary>
        /// <param name="selectedItems">MetadataContainer</param>
        internal void IncludeUserDefinedTypesInModel(MetadataContainer selectedItems)
        {
            if (FullDatabaseSchema != null && selectedItems != null)
            {
                // The types are cleared first so that repeated calls do not add the full schema's
                // user-defined types twice.
                selectedItems.UserDefinedTypes.Clear();
                EnumerableHelper.AddRange(selectedItems.UserDefinedTypes, FullDatabaseSchema.UserDefinedTypes);
            }
        }

        /// <summary>
        /// Show a message and disable the checkboxes
        /// </summary>
        /// <param name="message">string</param>
        internal void ShowSchemaReadingStatus(string message)
        {
            RelationalTreeViewModel.ShowSchemaReadingStatus(message);
            // Marking the page invalid and requerying commands disables navigation while a read is
            // running or has failed.
            this.IsDataValid = false;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Hide the message and enable the checkboxes
        /// </summary>
        internal void HideSchemaReadingStatus()
        {
            RelationalTreeViewModel.HideSchemaReadingStatus();
            this.IsDataValid = true;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// When a view or table is included/excluded, update the collection with selected items.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        internal void OnRelationalTreeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only grouping or filter changes rebuild the selection, because they change which
            // nodes the tree holds.
            if (TreeViewPropertyNames.Contains(e.PropertyName))
            {
                ClearSelectedDatabaseItems();
                SetSelectedDatabaseItems();
            }
        }

        /// <summary>
        /// The connection has changed. The metadata will need to be read again in activate.
        /// </summary>
        internal void InvalidateConnectionCache()
        {
            initializedBackend = null;
            initializedConnectionString = null;
        }

        /// <summary>
        /// The reader is null when model settings are missing. Callers that use it then do nothing.
        /// </summary>
        protected virtual ISchemaReader CreateSchemaReader()
        {
            if (this.modelSettings == null)
            { 
                return null; 
            }

            return Telerik.VS.Data.Design.CommonHelpers.SchemaReaderHelper.GetReaderFromModelSettings(this.project, this.modelSettings);
        }

        /// <summary>
        /// Set values to initial state. This is necessary because all PartViewModels
        /// are cached by MetaEditorWindow.
        /// </summary>
        internal void ResetState()
        {
            if (RelationalTreeViewModel != null)
            {
                RelationalTreeViewModel.ResetState();
            }

            if (SchemaListViewModel != null)
            {
                SchemaListViewModel.ResetState();
            }

            DatabaseName = String.Empty;
            UseSchemaAsNamespace = false;
            CreateDiagramPerSchema = false;
            ShowDiagramPerSchemaOption = false;

            initializedBackend = null;
            initializedConnectionString = null;
            FullDatabaseSchema = null;
            RunWorkerAgain = false;
            SchemaReader = null;

            modelSettings = null;
            project = null;
            selectedTable = null;
            actualModel = null;
        }

        internal void UpdateViewFromSettings()
        {
            var customSettings = modelSettings;

            if (customSettings != null)
            {
                UseSchemaAsNamespace = customSettings.UseSchemaAsNamespace;
                CreateDiagramPerSchema = customSettings.CreateDiagramPerSchema;
                DatabaseName = customSettings.InitialCatalog;
            }

            if (RelationalTreeViewModel != null)
            {
                RelationalTreeViewModel.SearchText = String.Empty;
            }
        }

        internal List<string> GetTreeViewPropertyNamesList()
        {
            return new List<string>()
            {
                "ShouldGroupBySchemas",
                "ShowTables",
                "ShowViews",
                "ShowStoredProcedures"
            };
        }

        internal long GetNumberOfSelectedPersistentObjects()
        {
            long numberOfObjects = 0;
            if(SelectedDatabaseItems != null)
            {
                numberOfObjects = SelectedDatabaseItems.Tables.Count + SelectedDatabaseItems.Views.Count;
            }
            
            return numberOfObjects;
        }

        internal bool ShouldGenerateMultipleFiles()
        {
            long numberOfObjects = GetNumberOfSelectedPersistentObjects();

            // This is the item-count limit for generating multiple files. Stored procedures are
            // not counted.
            long numberOfObjectsThreshold = 20;
            return numberOfObjects <= numberOfObjectsThreshold;
        }

        /// <summary>
        /// Check if at least one container item is selected.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        internal bool AreItemsSelected(MetadataContainer container)
        {
            if (container == null)
            {
                return false;
            }

            int tableCount = container.Tables.Count;
            int viewCount = container.Views.Count;
            int storedProceduresCount = container.StoredProcedures.Count;
            // Tables, views and stored procedures all count as selected items. Any one of them is
            // enough to avoid the confirmation prompt.
            int selectedItemsCount = tableCount + viewCount + storedProceduresCount;
            return selectedItemsCount > 0;
        }

        /// <summary>
        /// Get a confirmation message if no database items are selected.
        /// </summary>
        /// <returns>Message or null</returns>
        internal string GetConfirmationMessage()
        {
            // The selection is rebuilt from the tree so the check reflects what is checked right
            // now.
            ClearSelectedDatabaseItems();
            SetSelectedDatabaseItems();
            if (!AreItemsSelected(SelectedDatabaseItems))
            {
                return "No database items are selected. Do you want to continue?";
            }
            return null;
        }

        /// <summary>
        /// Get a list of schemas currently selected in the schema selection view. 
        /// The name of the default schema specified in the schema drop-down box is
        /// replaced with the empty string.
        /// </summary>
        /// <returns>A list of currently selected schemas.</returns>
        internal List<string> GetSelectedSchemas()
        {
            List<string> selectedSchemas = new List<string>(this.SchemaListViewModel.SelectedSchemas);
            string defaultSchemaName = this.SchemaListViewModel.DefaultSchemaName;

            // The default schema is reported as the empty string so this list can be compared with
            // GetFullDatabaseSchemas. For example, with "dbo" as the default, ["dbo", "sales"]
            // becomes ["", "sales"].
            if (selectedSchemas.Contains(defaultSchemaName))
            {
                selectedSchemas.Remove(defaultSchemaName);
                selectedSchemas.Insert(0, String.Empty);
            }

            return selectedSchemas;
        }

        /// <summary>
        /// Get a list of schemas that we read from the database. If we queried for a default
        /// schema we put in the empty string, not the name of the default schema.
        /// </summary>
        /// <returns>A list of schemas that we queried for in the database.</returns>
        internal List<string> GetFullDatabaseSchemas()
        {
            List<string> fullDatabaseSchemas = null;

            if (this.FullDatabaseSchema != null)
            {
                fullDatabaseSchemas = new List<string>();

                fullDatabaseSchemas.AddRange(this.FullDatabaseSchema.Schemas);
                // Schemas the user selected that returned no items are added back here; without
                // them the completion check would see the selection and the read result as
                // different sets and trigger another read every time.
                fullDatabaseSchemas.AddRange(this.emptySchemas);

                string defaultSchemaName = this.SchemaListViewModel.DefaultSchemaName;
                // The reader reports the default schema under the empty string, so its real name
                // is dropped here to keep both lists in the same form that GetSelectedSchemas
                // produces.
                if (!String.Empty.Equals(defaultSchemaName))
                {
                    // Default schema is not an empty string, it could have been queried for under
                    // the empty string name and returned in the full database schemas!
                    fullDatabaseSchemas.Remove(defaultSchemaName);
                }
            }

            return fullDatabaseSchemas;
        }
    }
}
