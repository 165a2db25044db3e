/*
 * Keeps a DSL designer model (a DomainModel held in a modeling Store) and an OpenAccess
 * MetadataContainer in step in both directions. Each DSL element is paired with its metadata item
 * by giving both the same Guid: whichever side creates an item copies its Id onto the other.
 * Lookups from metadata to DSL go through the Store's ElementDirectory, and lookups from DSL to
 * metadata use a linear scan backed by metaItemCache. DSL edits arrive through Store event
 * handlers registered by AddEventHandlers and are ignored while a serialization transaction is
 * open. Metadata edits arrive through OnModelChanged, which the batch operation provider holds.
 * Bulk loads and change sets detach the handlers, work inside one Store transaction, reattach the
 * handlers and then raise ModelsChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Metadata.Relational;
using System.Collections;
using System.Diagnostics;
using Telerik.Data.Dsl.Bridge;
using Telerik.OpenAccess.BatchOperationsDialog;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// One bridge serves one DomainModel, and static helpers reach it again as model.Bridge. Almost
    /// every instance member dereferences dslModel or MetaModel without checking them, so a bridge
    /// built with a null model supports only the property getters that test for null. Most
    /// DSL-to-metadata edits go through Worker, and metadata-to-DSL updates write Store properties
    /// directly.
    /// </summary>
    public class DslBridge
    {
        /// <summary>
        /// Root of the DSL side. It is set once by the constructor and can be null. The Store
        /// transactions, ElementDirectory lookups and event subscriptions all go through it.
        /// </summary>
        private DomainModel dslModel;
        /// <summary>
        /// Cached metadata worker. Read it through the Worker property rather than directly,
        /// because that property rebuilds it whenever the container or the naming settings have
        /// been replaced.
        /// </summary>
        private MetadataWorker worker;
        private IServiceProvider serviceProvider;
        private IValidationResultView resultView;
        /// <summary>
        /// Moniker repository for the model's Store. The constructor fills it from the Store when a
        /// model is supplied, and the Store property can replace it afterwards.
        /// </summary>
        private MonikerStore monikers;
        /// <summary>
        /// Used only by OnContainerChanged when the backend type changes. While it is null, a
        /// backend change in the metadata is not carried into the provider name, the default schema
        /// mapping or the type resolver.
        /// </summary>
        private IGenerateDefaultMappingAction defaultMappingInterface;
        /// <summary>
        /// Callback invoked by RefreshSchemaExplorer. A null value turns every refresh request into
        /// a no-op.
        /// </summary>
        private ActionDelegate refreshSchemaExplorerWindow;
        /// <summary>
        /// Created lazily by the BatchOperationProvider getter and then kept, so the OnModelChanged
        /// callback is registered only once per bridge.
        /// </summary>
        private IBatchOperationProvider batchOperationProvider;

        /// <summary>
        /// Shared comparers used by SortCompartmentsAscending and its two helpers to order each
        /// compartment of a DSL type.
        /// </summary>
        internal static DomainTypeMemberSortComparer<Property> DefaultPropertyComparer = new DomainTypeMemberSortComparer<Property>();
        internal static DomainTypeMemberSortComparer<ImplementedProperty> ImplementedPropertyComparer = new DomainTypeMemberSortComparer<ImplementedProperty>();
        internal static DomainTypeMemberSortComparer<NavigationalProperty> NavigationalPropertyComparer = new DomainTypeMemberSortComparer<NavigationalProperty>();

        /// <summary>
        /// ResolveType matches a type name against Type.Name in this list before trying anything
        /// else, so "Int32" or "String" resolves here. GetSupportedPrimitiveTypes returns this same
        /// list instance when the model has no user-defined types, so anything added to it by a
        /// caller becomes visible everywhere.
        /// </summary>
        public static readonly List<Type> SupportedPrimitiveTypes = new List<Type>()
        {
            typeof(Boolean),
            typeof(Byte),
            typeof(SByte),
            typeof(Int16),
            typeof(UInt16),
            typeof(Int32),
            typeof(UInt32),
            typeof(Int64),
            typeof(UInt64),
            typeof(Char),
            typeof(Double),
            typeof(Single),
            typeof(String),
            typeof(Decimal),
            typeof(DateTime),
            typeof(Guid),
            typeof(Blob),
            typeof(Object),
            typeof(byte[]),
            typeof(System.IO.Stream),
        };

        /// <summary>
        /// C#-style aliases that ResolveType consults only after the primitive list and the
        /// user-defined types fail to match by Type.Name. For example, "int" matches no Type.Name,
        /// so it falls through to this table and becomes Int32. The keys use the default
        /// case-sensitive comparer, and "Date" maps to DateTime.
        /// </summary>
        private static Dictionary<string, Type> supportedTypesShortNames = new Dictionary<string, Type>() { 
            {"byte", typeof(Byte) }, 
            {"short", typeof(Int16) },
            {"ushort", typeof(UInt16) },
            {"int", typeof(Int32) },
            {"uint", typeof(UInt32) },
            {"long", typeof(Int64) },
            {"ulong", typeof(UInt64) },
            {"float", typeof(Single) },
            {"double", typeof(Double) }, 
            {"decimal", typeof(Decimal) },
            {"string", typeof(String) },
            {"Date", typeof(DateTime) }        
        };

        /// <summary>
        /// Passes a null container, so metadata already attached to the model is kept and no
        /// ModelsChanged event is raised.
        /// </summary>
        public DslBridge(DomainModel dslModel) : this(dslModel, null)
        {
        }

        /// <summary>
        /// Maps a DSL element Id to the metadata item found for it. GetOAArtifactForModelElement
        /// fills it, and the deletion handlers prune it through RemoveFromCache. A hit is returned
        /// whatever collection the caller asked to search.
        /// </summary>
        private Dictionary<Guid, MetaItem> metaItemCache = new Dictionary<Guid, MetaItem>(20);


        /// <summary>
        /// With a non-null container, the container replaces the model's OpenAccessMetadata inside
        /// its own transaction, and listeners are then told the models changed. A null model leaves
        /// every field at its default value.
        /// </summary>
        internal DslBridge(DomainModel dslModel, MetadataContainer container)
        {
            this.dslModel = dslModel;

            if (this.dslModel != null)
            {
                // Looked up per Store, so bridges over the same Store share one moniker
                // repository.
                this.monikers = MonikerStore.GetMonikerStoreInstance(dslModel.Store);

                if (container != null)
                {
                    // Store properties can only be written inside a transaction. The commit comes
                    // before OnModelsChanged so listeners see the new container.
                    using (Transaction t = this.dslModel.Store.TransactionManager.BeginTransaction())
                    {

                        this.dslModel.OpenAccessMetadata = container;
                        t.Commit();
                        OnModelsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// When true, SynchronizeIdentityMechanismOnIdChanged returns at once, so identity edits no
        /// longer adjust the class's key-generator member.
        /// </summary>
        public bool SkipKeyGeneratorMemberValidation
        {
            get;
            set;
        }

        /// <summary>
        /// Repositary of model monikers
        /// </summary>
        public MonikerStore Store
        {
            // Seeded by the constructor from the model's Store, and replaceable by callers.
            get { return monikers; }
            set { monikers = value; }
        }

        /// <summary>
        /// The reflect errors view.
        /// </summary>
        public IValidationResultView ValidationResultView
        {
            get { return resultView; }
            set { resultView = value; }
        }

        /// <summary>
        /// Hosting DLineDesigner service provider.
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return serviceProvider; }
            set { serviceProvider = value; }
        }

        /// <summary>
        /// The DSL service locator.
        /// </summary>
        public IDslServiceLocator DslServiceLocator
        {
            // Assigned by external callers. No method shown here reads it.
            get;
            set;
        }

        /// <summary>
        /// The type resolver.
        /// </summary>
        public ITypeResolver TypeResolver
        {
            // Set by InitializeBridge from the default schema mapper and passed into every
            // MetaWorkerContext that InitializeMetadataWorker builds. Replace it before rebuilding
            // the worker, or the old resolver stays in use.
            get;
            set;
        }

        /// <summary>
        /// The model root.
        /// </summary>
        public DomainModel DslModel
        {
            get { return dslModel; }
        }

        /// <summary>
        /// The OpenAccess meta model this dsl represents.
        /// </summary>
        public MetadataContainer MetaModel
        {
            // Returns the container held by the DSL model, or null when the bridge has no model.
            // Members that call MetaModel.Something assume that a container is attached.
            get
            {
                if (dslModel != null)
                {
                    return dslModel.OpenAccessMetadata;
                }

                return null;
            }
        }

        /// <summary>
        /// Dereferences DslModel without a null check, so it needs a bridge that has a model.
        /// InitializeMetadataWorker throws if the settings themselves are null.
        /// </summary>
        public ModelSettings ModelSettings
        {
            get
            {
                return DslModel.Settings;
            }
        }

        /// <summary>
        /// The getter rebuilds the worker whenever IsWorkerValid fails, which covers the first use,
        /// a replaced container and a replaced naming settings object. A worker assigned through
        /// the setter is therefore discarded on the next read unless it matches the current
        /// container and settings.
        /// </summary>
        public MetadataWorker Worker
        {
            get
            {
                if (!IsWorkerValid())
                {
                    InitializeMetadataWorker();
                }

                return worker;
            }
            set
            {
                if (worker != value)
                {
                    worker = value;
                }
            }
        }

        /// <summary>
        /// Set by AddPersistentTypeToDiagram just before the type's class is created and reset to
        /// null right after the diagram fix-up. Elsewhere in this class it stays null unless a
        /// caller assigns it.
        /// </summary>
        public EntityDiagramsDiagram CurrentDiagram
        {
            get;
            set;
        }

        /// <summary>
        /// The DSL Default Mapping representative.
        /// </summary>
        public IGenerateDefaultMappingAction DefaultMappingInterface
        {
            get { return defaultMappingInterface; }
            set { defaultMappingInterface = value; }
        }

        public ActionDelegate RefreshSchemaExplorerWindow
        {
            get { return refreshSchemaExplorerWindow; }
            set { refreshSchemaExplorerWindow = value; }
        }

        /// <summary>
        /// Creates the default provider on first access and keeps it for the lifetime of the
        /// bridge.
        /// </summary>
        public IBatchOperationProvider BatchOperationProvider
        {
            get
            {   
                if (batchOperationProvider == null)
                {
                    batchOperationProvider = CreateBatchOperationProvider();
                }

                return batchOperationProvider;
            }
        }

        /// <summary>
        /// Stores OnModelChanged under the ModelChangedAction key, so metadata edits made through
        /// the provider are pushed back into the DSL model.
        /// </summary>
        private IBatchOperationProvider CreateBatchOperationProvider()
        {
            var defaultBatchOperationProvider = new DefaultBatchOperationProvider();
            defaultBatchOperationProvider.DataContainer.SetData<Action<ModelChangedEventArgs>>(ValidationDataKeys.ModelChangedAction, OnModelChanged);
            return defaultBatchOperationProvider;
        }

        #region Worker Methods

        /// <summary>
        /// A worker counts as stale when it is missing, when it was built over a different
        /// container than the one now on the model, or when its naming strategy holds a naming
        /// settings object other than the model's current one. The comparisons use != on the
        /// objects themselves, not on their contents.
        /// </summary>
        private bool IsWorkerValid()
        {
            if (worker == null)
            {
                return false;
            }

            if (dslModel.OpenAccessMetadata != worker.Container)
            {
                return false;
            }

            if (worker.Context.NamingStrategy.NamingSettings != dslModel.Settings.NamingSettings)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order matters: the resolver is taken from the mapper for the current container first,
        /// then the worker is rebuilt so its new context carries that resolver.
        /// </summary>
        internal void InitializeBridge(IDefaultSchemaMapper defaultSchemaMapper)
        {
            if (defaultSchemaMapper == null)
                throw new ArgumentNullException("Default Schema mapper cannot be null.");

            TypeResolver = defaultSchemaMapper.GetTypeResolver(this.MetaModel);

            InitializeMetadataWorker();
        }

        /// <summary>
        /// Every call builds a new DefaultNamingStrategy and a new context from the current
        /// container and settings, so state set on the old worker's naming strategy does not carry
        /// over. MetaModel must be non-null because its namespaces are read here.
        /// </summary>
        internal void InitializeMetadataWorker()
        {

            if (this.ModelSettings == null) throw new Exception("Model settings cannot be null.");

            INamingStrategy strategy=null;
            strategy = new DefaultNamingStrategy(this.ModelSettings.NamingSettings);

            var context = new MetaWorkerContext(MetaModel, strategy, MetaModel.DefaultNamespace, MetaModel.RootNamespace, this.ModelSettings.UseSchemaAsNamespace, TypeResolver);
            worker = new MetadataWorker(context);
        }

        #endregion

        public event EventHandler ModelsChanged;

        /// <summary>
        /// Copies the delegate into a local first, so a handler that unsubscribes between the null
        /// test and the call cannot cause a null invocation.
        /// </summary>
        public virtual void OnModelsChanged()
        {
            var evnt = ModelsChanged;
            if (evnt != null)
                evnt(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces the whole metadata side with a container read from a database and rebuilds the
        /// DSL contents from it. The handlers are detached first so the mass creation of classes
        /// and links is not echoed back into the metadata as user edits. Everything runs in one
        /// transaction. ModelsChanged is raised after the commit, and the handlers are attached
        /// again at the end.
        /// </summary>
        public void InitializeFromDatabase(MetadataContainer container, ModelSettings modelSettings)
        {
            if (dslModel != null)
            {
                // Must happen before any Store change in this method, or each new DomainClass
                // would reach OnDomainClassAdded and create a duplicate persistent type.
                RemoveEventHandlers();

                using (Transaction tx = dslModel.Store.TransactionManager.BeginTransaction())
                {
                    // The container and settings are assigned before Worker is first read, so
                    // IsWorkerValid sees the new references and builds a worker over this
                    // container.
                    dslModel.OpenAccessMetadata = container;
                    dslModel.Settings = modelSettings;
                    SetMetaModelProperties(dslModel.OpenAccessMetadata);
                    // Runs default mapping on the freshly assigned container before the import, so
                    // the persistent types and associations read below already exist.
                    Worker.Context.DefaultMapper.Map();
                    SynchronizeDefaultDiagramName();

                    // With CreateDiagramPerSchema, types are spread over one diagram per table
                    // schema. Otherwise all types go into the model without choosing a diagram.
                    if(modelSettings.CreateDiagramPerSchema)
                    {
                        ImportPersistentTypesToMultipleDiagrams(MetaModel);
                    }
                    else
                    {
                        ImportPersistentTypesToDomainModel(MetaModel);
                    }

                    tx.Commit();
                    OnModelsChanged();
                }

                AddEventHandlers();
            }
        }

        /// <summary>
        /// Gives the default diagram the model's name. AddPersistentTypeToSchemaDiagram files
        /// schema-less tables under that same name, so they land on this diagram.
        /// </summary>
        private void SynchronizeDefaultDiagramName()
        {
            EntityDiagramsDiagram diagram = EntityDiagramsSerializationHelper.GetDiagram(DslModel);
            if (diagram != null)
            {
                diagram.Name = DslModel.Name;
            }
        }
        
        /// <summary>
        /// Starts from the diagrams that already exist, keyed by name, and treats the first one the
        /// dictionary yields as the default diagram. Types are placed by their table's schema.
        /// Associations are added only after every type, because AddAssociation throws unless both
        /// end classes already exist in the DSL.
        /// </summary>
        private void ImportPersistentTypesToMultipleDiagrams(MetadataContainer container)
        {
            // Create a diagram for each schema
            Dictionary<string, EntityDiagramsDiagram> diagramsBySchema = GetDiagramsByName();
            EntityDiagramsDiagram alreadyExistingDefaultSchemaDiagram = diagramsBySchema.Values.FirstOrDefault();
            
            // Fix the name of the default diagram if it is not actually the default schema
            bool schemaNotSet = container.Tables.Any(t => String.IsNullOrEmpty(t.SchemaName)) ||
                                container.Views.Any(v => String.IsNullOrEmpty(v.SchemaName));

            // Only when every table and view carries a schema is the default diagram renamed after
            // a real schema, so that schema's types reuse it instead of getting a new diagram. For
            // example, with tables dbo.A and sales.B and one diagram named after the model, that
            // diagram becomes "dbo", and a new "sales" diagram is created for B.
            if (!schemaNotSet && alreadyExistingDefaultSchemaDiagram != null)
            {
                // If the default-diagram has a different name than the default schema -
                // find any table/view belonging to the default schema and use its schema name as the name of the diagram
                MetaTable sampleTable = container.Tables.FirstOrDefault(t => !String.IsNullOrEmpty(t.SchemaName));
                // Views are also MetaTables, so when no table has a schema name the first view
                // with one supplies the name instead.
                if (sampleTable == null)
                {
                    sampleTable = container.Views.FirstOrDefault(t => !String.IsNullOrEmpty(t.SchemaName));
                }

                if (sampleTable != null)
                {
                    string defaultSchemaName = sampleTable.SchemaName;
                    // Re-keys the dictionary under the new name. Indexer assignment overwrites any
                    // diagram already stored under that schema name.
                    diagramsBySchema.Remove(alreadyExistingDefaultSchemaDiagram.Name);
                    diagramsBySchema[defaultSchemaName] = alreadyExistingDefaultSchemaDiagram;
                    alreadyExistingDefaultSchemaDiagram.Name = defaultSchemaName;
                }
            }
            
            foreach (var persistentType in container.PersistentTypes)
            {
                AddPersistentTypeToSchemaDiagram(persistentType, diagramsBySchema);
            }

            foreach (var association in container.Associations)
            {
                AddAssociation(association);
            }
        }

        /// <summary>
        /// A type without a table is added without setting CurrentDiagram, so it is not fixed up on
        /// any particular diagram here. The first type seen for a new schema creates that schema's
        /// diagram and stores it in the dictionary, so later types from the same schema reuse it.
        /// </summary>
        internal void AddPersistentTypeToSchemaDiagram(MetaPersistentType persistentType, Dictionary<string, EntityDiagramsDiagram> diagramsPerSchema)
        {
            // If the persistent Type has no table assigned (or is lazy loaded) - it should be added to all the diagrams
            if (persistentType.Table == null)
            {
                AddPersistentType(persistentType);
                return;
            }

            // If the persistent type has a table - add it to the diagram of the schema
            string tableSchema = persistentType.Table.SchemaName;
            EntityDiagramsDiagram diagram = null;
            if (String.IsNullOrEmpty(tableSchema))
            {
                // A table with an empty schema maps to the diagram named after the model, the same
                // name SynchronizeDefaultDiagramName gives the default diagram.
                tableSchema = dslModel.Name; // The diagram of the default schema should have the name equal to the dsl model name
            }
            if (!diagramsPerSchema.TryGetValue(tableSchema, out diagram))
            {
                diagram = CreateNewDiagram(tableSchema);
                diagramsPerSchema.Add(tableSchema, diagram);
            }
            AddPersistentTypeToDiagram(persistentType, diagram);
        }

        /// <summary>
        /// Sets CurrentDiagram to the target only around creating the class and calling
        /// Diagram.FixUpDiagram, then clears it and returns the new class.
        /// </summary>
        internal DomainClass AddPersistentTypeToDiagram(MetaPersistentType persistentType, EntityDiagramsDiagram targetDiagram)
        {
            CurrentDiagram = targetDiagram;
            DomainClass domainClass = AddPersistentType(persistentType);
            Diagram.FixUpDiagram(DslModel, domainClass);
            CurrentDiagram = null;
            return domainClass;
        }

        /// <summary>
        /// Each new diagram gets its own Partition in the model's Store. The diagram presents the
        /// DomainModel and is named after the schema that needs it.
        /// </summary>
        private EntityDiagramsDiagram CreateNewDiagram(string name)
        {
            Partition diagramPartition = new Partition(DslModel.Store);
            EntityDiagramsDiagram diagram = new EntityDiagramsDiagram(diagramPartition);
            diagram.ModelElement = DslModel;
            diagram.Name = name;

            return diagram;
        }

        /// <summary>
        /// Collects every EntityDiagramsDiagram presenting the model, keyed by diagram name.
        /// Dictionary.Add throws ArgumentException if two diagrams share a name.
        /// </summary>
        internal Dictionary<string, EntityDiagramsDiagram> GetDiagramsByName()
        {
            Dictionary<string, EntityDiagramsDiagram> diagrams = new Dictionary<string, EntityDiagramsDiagram>();
            var presentations = PresentationViewsSubject.GetPresentation(DslModel).OfType<EntityDiagramsDiagram>();

            foreach (EntityDiagramsDiagram diagram in presentations)
            {
                diagrams.Add(diagram.Name, diagram);
            }

            return diagrams;
        }

        /// <summary>
        /// Copies only non-empty values, so a container with a blank name or namespace leaves the
        /// DSL model's values as they are. Both assignments write Store properties and need an open
        /// transaction, as in InitializeFromDatabase.
        /// </summary>
        public void SetMetaModelProperties(MetadataContainer selectedModel)
        {
            if (!string.IsNullOrEmpty(selectedModel.Name))
                dslModel.Name = selectedModel.Name;

            if (!string.IsNullOrEmpty(selectedModel.DefaultNamespace))
                dslModel.Namespace = selectedModel.DefaultNamespace;
        }

        /// <summary>
        /// Applies a schema change set to the metadata and then to the DSL. The added, changed and
        /// removed items are collected before the change set is applied. When tables are added or
        /// changed, the current tables are first mapped to a snapshot for MetaClassUpdateHandler to
        /// compare against. After the change set is applied, column and parameter order are
        /// restored, the schemas are recomputed, and the DSL is updated with the handlers detached.
        /// </summary>
        public void ApplyChangeSetEntry(ChangeSetEntry changeEntry, NewItemOptions newItemOptions)
        {
            ISortedChanges tableChanges = this.GetSortedChanges<MetaTable>(changeEntry);
            ISortedChanges procedureChanges = this.GetSortedChanges<MetaStoredProcedure>(changeEntry);

            List<MetaPersistentType> originalPersistentTypes = null;

            if(tableChanges != null)
            {
                if (tableChanges.AddedItems.Count > 0 || tableChanges.ChangedItems.Count > 0)
                {
                    // Must come before changeSetWorker.Apply, because it maps the tables and views
                    // as they are now. Taken afterwards, the snapshot would already contain the
                    // changes.
                    originalPersistentTypes = GetOriginalPersistentTypes(this.Worker);
                }
            }

            ChangeSetWorker changeSetWorker = new ChangeSetWorker();
            changeSetWorker.Apply(changeEntry, MetaModel);

            // The change set can leave columns and parameters in another order, so both are
            // rebuilt in the order of the incoming items.
            FixTableColumnsOrder(tableChanges, MetaModel.Tables);
            FixProcedureParameterOrder(procedureChanges, MetaModel.StoredProcedures);

            MetadataWorker.UpdateSchemasCollection(MetaModel);

            MetaClassUpdateHandler handler = new MetaClassUpdateHandler(this, originalPersistentTypes);
            handler.NewItemOptions = newItemOptions;

            // The DSL edits made by UpdateDslItems mirror metadata that is already updated. With
            // the handlers attached they would be written back through the OnMeta* methods a
            // second time.
            RemoveEventHandlers();

            try
            {
                using (var tc = dslModel.Store.TransactionManager.BeginTransaction())
                {
                    handler.UpdateDslItems(tableChanges);
                    tc.Commit();
                }
            }
            finally
            {
                // In finally, so a failure inside the DSL update still leaves the bridge listening
                // to DSL events.
                AddEventHandlers();
            }

            OnModelsChanged();

            RefreshSchemaExplorer();
        }

        /// <summary>
        /// The visitor walks the whole change-set tree, keeps only entries whose item is a T, and
        /// is itself the sorted result. It is never null.
        /// </summary>
        public ISortedChanges GetSortedChanges<T>(ChangeSetEntry changeEntry) where T : MetaItem
        {
            FindChangesForTypeVisitor<T> visitor = new FindChangesForTypeVisitor<T>();
            ChangeSetWorker.TraverseChangeSetEntry(changeEntry, visitor);

            return visitor;
        }

        /// <summary>
        /// For each added table that has a same-named counterpart in the container, rebuilds the
        /// container's column list in the order of the incoming table. Join keeps the outer
        /// (incoming) order and yields the inner (container) objects. For example, incoming (Id,
        /// Name, Age) and container (Age, Id, Name) give (Id, Name, Age) as the container's own
        /// objects. Only added tables are reordered.
        /// </summary>
        private void FixTableColumnsOrder(ISortedChanges tableChanges, IList<MetaTable> containerTables)
        {
            foreach (var addedTableChange in tableChanges.AddedItems)
            {
                MetaTable originalTable = addedTableChange.FromItem as MetaTable;
                if (originalTable != null)
                {
                    MetaTable containerTable = containerTables.FirstOrDefault(x => string.Equals(x.FullName, originalTable.FullName));
                    if (containerTable != null)
                    {
                        IList<MetaColumn> orderedColumns = originalTable.Columns.Join(
                            containerTable.Columns,
                            c => c.Name,
                            f => f.Name,
                            (c, f) => f).ToList();

                        // A container column whose name has no match in the incoming table makes
                        // the joined list shorter, so nothing is reordered and the whole apply
                        // stops with an exception listing both sets of names.
                        if (containerTable.Columns.Count != orderedColumns.Count)
                        {
                            string message = String.Format(
                                "The changes in the table '{0}' cannot be applied because its columns are: ({1}) but only the following are found: ({2})",
                                containerTable.Name,
                                string.Join(", ", containerTable.Columns.Select(c => c.Name)),
                                string.Join(", ", orderedColumns.Select(c => c.Name)));
                            throw new Exception(message);
                        }

                        // The same column objects are put back, only in the new order, so no
                        // references elsewhere to those columns are broken.
                        containerTable.Columns.Clear();
                        containerTable.Columns.AddRange(orderedColumns);

                        // Constraints are matched by name, and each constraint's source columns
                        // are reordered with the same join-and-count rule used for the table's
                        // columns.
                        if (containerTable.Constraints != null && originalTable.Constraints != null)
                        {
                            foreach (var constraint in containerTable.Constraints)
                            {
                                var originalKeyAndTableKeyMatch = originalTable.Constraints.FirstOrDefault(c => c.Name == constraint.Name);
                                if (originalKeyAndTableKeyMatch != null)
                                {
                                    IList<MetaColumn> orderedSourceColumns = originalKeyAndTableKeyMatch.SourceColumns.Join(
                                        constraint.SourceColumns,
                                        osc => osc.Name,
                                        sc => sc.Name,
                                        (osc, sc) => sc).ToList();

                                    if (orderedSourceColumns.Count != constraint.SourceColumns.Count)
                                    {
                                        string message = String.Format(
                                            "The changes in the constraint '{0}' cannot be applied because its source columns are: ({1}) but only the following are found: ({2})",
                                            constraint.Name,
                                            string.Join(", ", constraint.SourceColumns.Select(c => c.Name)),
                                            string.Join(", ", orderedSourceColumns.Select(c => c.Name)));
                                        throw new Exception(message);
                                    }

                                    constraint.SourceColumns.Clear();
                                    constraint.SourceColumns.AddRange(orderedSourceColumns);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike tables, both added and changed procedures get their parameter order restored.
        /// </summary>
        private void FixProcedureParameterOrder(ISortedChanges procedureChanges, IList<MetaStoredProcedure> containerTables)
        {
            foreach (var procedureAddedChange in procedureChanges.AddedItems)
            {
                MetaStoredProcedure originalProcedure = procedureAddedChange.FromItem as MetaStoredProcedure;

                if (originalProcedure != null)
                {
                    FindAndFixProcedureParametersOrder(originalProcedure, containerTables);
                }
            }

            foreach (var procedureAddedChange in procedureChanges.ChangedItems)
            {
                MetaStoredProcedure originalProcedure = procedureAddedChange.FromItem as MetaStoredProcedure;

                if (originalProcedure != null)
                {
                    FindAndFixProcedureParametersOrder(originalProcedure, containerTables);
                }
            }
        }

        /// <summary>
        /// Finds the container procedure with the same full name and rebuilds its parameter list in
        /// the incoming order. Parameters are kept only where a name match exists in the incoming
        /// procedure. A procedure with no counterpart is left alone.
        /// </summary>
        private void FindAndFixProcedureParametersOrder(MetaStoredProcedure originalProcedure, IList<MetaStoredProcedure> containerProcedures)
        {
            MetaStoredProcedure containerProcedure = containerProcedures.FirstOrDefault(x => string.Equals(x.FullName, originalProcedure.FullName));

            if (containerProcedure != null)
            {
                IList<MetaStoredProcedureParameter> orderedParameters = originalProcedure.Parameters.Join(
                    containerProcedure.Parameters,
                    c => c.Name,
                    f => f.Name,
                    (c, f) => f).ToList();

                containerProcedure.Parameters.Clear();
                containerProcedure.Parameters.AddRange(orderedParameters);
            }
        }

        /// <summary>
        /// Convenience overload that applies the change set with NewItemOptions.AddNewMembersOnly.
        /// </summary>
        public void ApplyChangeSetEntry(ChangeSetEntry changeEntry)
        {
            ApplyChangeSetEntry(changeEntry, NewItemOptions.AddNewMembersOnly);
        }

        /// <summary>
        /// Builds detached persistent types, one per table and view, each holding one primitive
        /// member per column, mapped by the given worker's current naming strategy.
        /// ApplyChangeSetEntry hands them to MetaClassUpdateHandler as the picture before the
        /// change.
        /// </summary>
        internal List<MetaPersistentType> GetOriginalPersistentTypes(MetadataWorker worker)
        {
            List<MetaPersistentType> types = new List<MetaPersistentType>();

            // Unique-name generation is off only while mapping. The finally block always sets it
            // back to true, whatever it was before, even if a mapping call throws.
            worker.Context.NamingStrategy.GenerateUniqueNames = false;

            try
            {
                // Copies the table list and appends the views, so both are mapped by the same loop
                // without changing the container's Tables collection.
                List<MetaTable> initialTables = new List<MetaTable>(MetaModel.Tables);
                foreach (var view in MetaModel.Views)
                {
                    initialTables.Add(view);
                }

                foreach (var table in initialTables)
                {
                    MetaPersistentType type = worker.MapTableToPersistentType(table);
                    foreach (var column in table.Columns)
                    {
                        MetaPrimitiveMember member = worker.MapPrimitiveMember(column);
                        type.Members.Add(member);
                    }

                    types.Add(type);
                }
            }
            finally
            {
                worker.Context.NamingStrategy.GenerateUniqueNames = true;
            }

            return types;
        }

        /// <summary>
        /// Classes are created for all types before any association, because AddAssociation needs
        /// both end classes to exist already.
        /// </summary>
        public void ImportPersistentTypesToDomainModel(MetadataContainer container)
        {
            foreach (var persistentType in container.PersistentTypes)
            {
                AddPersistentType(persistentType);
            }

            foreach (var association in container.Associations)
            {
                AddAssociation(association);
            }
        }

        /// <summary>
        /// Two passes: every interface is created first, so inheritance and implementation links
        /// can find both ends in the second pass.
        /// </summary>
        public void ImportPersistentInterfacesToDomainModel(MetadataContainer container)
        {
            foreach (var persistentInterface in container.Interfaces)
            {
                AddInterface(persistentInterface);
            }

            foreach (var persistentInterface in container.Interfaces)
            {
                AddRelationsForInterface(persistentInterface);
            }
        }

        /// <summary>
        /// Requires the classes for both the type and its base to exist already.
        /// AddInheritanceRelation returns quietly when either is missing.
        /// </summary>
        public void ImportInheritanceRelationsToDomainModel(MetadataContainer container)
        {
            foreach (var persistentType in container.PersistentTypes)
            {
                if (persistentType.BaseType != null)
                {
                    AddInheritanceRelation(persistentType);
                }
            }
        }

        /// <summary>
        /// Creates the DSL interface, then copies its Id onto the metadata interface so later Id
        /// lookups pair them. Only primitive members become DSL properties; navigation members of
        /// an interface are not mirrored here.
        /// </summary>
        private void AddInterface(MetaInterface metaInterface)
        {
            Interface dslInterface = new Interface(dslModel.Store);
            dslInterface.Name = metaInterface.Name;
            dslInterface.Namespace = metaInterface.Namespace;
            dslModel.Types.Add(dslInterface);

            metaInterface.Id = dslInterface.Id;

            foreach (Telerik.OpenAccess.Metadata.MetaMember member in metaInterface.Members)
            {
                MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
                if (primitiveMember != null)
                {
                    Property property = GetPropertyForPrimitiveMember(primitiveMember, dslModel.Store);
                    dslInterface.Properties.Add(property);
                }
            }
        }

        internal void AddRelationsForInterface(MetaInterface metaInterface)
        {
            AddInheritanceRelation(metaInterface);
            AddImplementationRelations(metaInterface);
        }

        /// <summary>
        /// Creates one Implementation link per implementing type that already has a DSL class. An
        /// interface that has no DSL counterpart creates nothing.
        /// </summary>
        private void AddImplementationRelations(MetaInterface metaInterface)
        {
            Interface dslInterface = GetInterfaceForMetaInterface(metaInterface);
            if (dslInterface == null)
                return;

            foreach (MetaPersistentType implementation in metaInterface.Implementations)
            {
                DomainClass dslClass = GetClassForPersistentType(implementation);

                if (dslClass != null)
                {
                    // Constructing the link with both role players adds it to the Store, so the
                    // result does not need to be kept.
                    new Implementation(dslInterface, dslClass);
                }
            }
        }

        /// <summary>
        /// Links each inherited interface as the base of this one; inherited interfaces without a
        /// DSL counterpart are skipped.
        /// </summary>
        private void AddInheritanceRelation(MetaInterface metaInterface)
        {
            Interface dslInterface = GetInterfaceForMetaInterface(metaInterface);
            if (dslInterface == null)
                return;

            foreach (MetaInterface inheritedInterface in metaInterface.Interfaces)
            {
                Interface inheritedDslInterface = GetInterfaceForMetaInterface(inheritedInterface);

                if (inheritedDslInterface != null)
                    new Inheritance(inheritedDslInterface, dslInterface);
            }
        }

        internal void AddRelationsForPersistentType(MetaPersistentType persistentType)
        {
            AddInheritanceRelation(persistentType);
            AddAssociationRelations(persistentType);
        }

        /// <summary>
        /// Creates the Inheritance link with the base class first and the derived class second, the
        /// same order used for interfaces. A missing base type or a missing DSL class on either
        /// side adds nothing.
        /// </summary>
        internal void AddInheritanceRelation(MetaPersistentType persistentType)
        {
            MetaPersistentType baseType = persistentType.BaseType;
            if (baseType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(baseType);

            if (dslClass == null)
                return;

            DomainClass inheritedDslClass = GetClassForPersistentType(persistentType);

            if (inheritedDslClass == null)
                return;

            new Inheritance(dslClass, inheritedDslClass);
        }

        /// <summary>
        /// Only master ends trigger AddAssociation, so each association is created from one side.
        /// AddAssociation also skips associations whose Id already matches a link in the Store.
        /// </summary>
        internal void AddAssociationRelations(MetaPersistentType persistentType)
        {
            foreach (Telerik.OpenAccess.Metadata.MetaMember member in persistentType.Members)
            {
                MetaNavigationMember navigationMember = member as MetaNavigationMember;

                if (navigationMember != null && navigationMember.Master)
                {
                    AddAssociation(navigationMember.Association);
                }
            }
        }

        /// <summary>
        /// Returns quietly for null or already linked associations. Both ends must be persistent
        /// types with DSL classes; an end that is an interface or unlinked fails the as-cast or
        /// lookup and raises ArgumentException. A missing metadata end gets no navigational
        /// property, and its multiplicity is derived from the association kind instead.
        /// </summary>
        public void AddAssociation(MetaAssociation metaAssociation)
        {
            if (metaAssociation == null || IsMetaItemAlreadyPartOfDslModel(metaAssociation))
                return;
            
            MetaNavigationMember source = metaAssociation.SourceEnd;
            MetaNavigationMember target = metaAssociation.TargetEnd;
            MetaPersistentType primarySideType = metaAssociation.Source as MetaPersistentType;
            MetaPersistentType secondarySideType = metaAssociation.Target as MetaPersistentType;
            DomainClass primaryDslClass = GetClassForPersistentType(primarySideType);
            DomainClass secondaryDslClass = GetClassForPersistentType(secondarySideType);

            if (primaryDslClass == null || secondaryDslClass == null)
                throw new ArgumentException("Association can not be created without source and target domain classes.");

            Association dslAssociation = new Association(primaryDslClass, secondaryDslClass);
            dslAssociation.Name = metaAssociation.Name;
            // Copies the new link's Id onto the metadata association.
            // IsMetaItemAlreadyPartOfDslModel and GetAssociationForMetaAssociation find the link
            // through this Id.
            SetIdForMetaItem(dslAssociation, metaAssociation);

            if (source != null)
            {
                dslAssociation.SourceNavigationalProperty = AddNavigationalProperty(primaryDslClass.NavigationalProperties, source);
                dslAssociation.SourceMultiplicity = ConvertOAToDslMultiplicity(source.Multiplicity);
            }
            else
            {
                // For example, a foreign-key association with no source end gets ZeroOne on the
                // source side, and a join-table association gets ZeroMany on both sides (see
                // CalculateMultiplicityBasedOnAssociationType).
                dslAssociation.SourceMultiplicity = CalculateMultiplicityBasedOnAssociationType(metaAssociation, true);
            }

            if (target != null)
            {
                dslAssociation.TargetNavigationalProperty = AddNavigationalProperty(secondaryDslClass.NavigationalProperties, target);
                dslAssociation.TargetMultiplicity = ConvertOAToDslMultiplicity(target.Multiplicity);
            }
            else
            {
                dslAssociation.TargetMultiplicity = CalculateMultiplicityBasedOnAssociationType(metaAssociation, false);
            }
        }

        /// <summary>
        /// An association is present when a link with its Id exists in the Store. An empty Id means
        /// it was never paired, so the result is false.
        /// </summary>
        internal bool IsMetaItemAlreadyPartOfDslModel(MetaAssociation association)
        {
            if (association == null) return false;

            Guid guid = GetIdValueForMetaItem(association);

            if (guid == Guid.Empty) return false;

            ElementLink link = dslModel.Store.ElementDirectory.FindElementLink(guid);
            return link != null;
        }

        /// <summary>
        /// Types are ordinary elements, not links, so this overload and the member overload use
        /// FindElement instead of FindElementLink.
        /// </summary>
        internal bool IsMetaItemAlreadyPartOfDslModel(MetaPersistentType persistnetType)
        {
            if (persistnetType == null) return false;

            Guid guid = GetIdValueForMetaItem(persistnetType);

            if (guid == Guid.Empty) return false;

            ModelElement domainClass = dslModel.Store.ElementDirectory.FindElement(guid);
            return domainClass != null;
        }

        internal bool IsMetaItemAlreadyPartOfDslModel(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            if (member == null) return false;

            Guid guid = GetIdValueForMetaItem(member);

            if (guid == Guid.Empty) return false;

            ModelElement domainClass = dslModel.Store.ElementDirectory.FindElement(guid);
            return domainClass != null;
        }

        /// <summary>
        /// Compares the property's Id with each member's Id and returns true on the first match. A
        /// null type or unpaired members give false.
        /// </summary>
        internal bool IsPropertyAlreadyMemberOfPersistentType(MetaType declaringType, Property property)
        {
            Guid propertyGuid = property.Id;

            if (declaringType != null)
            {
                foreach (var m in declaringType.Members)
                {
                    Guid memberGuid = GetIdValueForMetaItem(m);

                    if (memberGuid == propertyGuid)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only detaches the property from the class's collection. Mirroring the removal into
        /// metadata is left to the Store event handlers, if they are attached.
        /// </summary>
        internal void RemovePropertyFromMetaClass(DomainClass ownerClass, Property property)
        {
            ownerClass.Properties.Remove(property);
        }

        internal void RemoveNavigationalPropertyFromMetaClass(DomainClass ownerClass, NavigationalProperty property)
        {
            ownerClass.NavigationalProperties.Remove(property);
        }

        /// <summary>
        /// ZeroOne maps to ZeroOne, ExactlyOne to One, and Many (or any other value) to ZeroMany.
        /// The DSL value OneMany is never produced here.
        /// </summary>
        internal Multiplicity ConvertOAToDslMultiplicity(Telerik.OpenAccess.Metadata.Multiplicity multiplicity)
        {
            switch (multiplicity)
            {
                case Telerik.OpenAccess.Metadata.Multiplicity.ZeroOne:
                    return Multiplicity.ZeroOne;
                case Telerik.OpenAccess.Metadata.Multiplicity.ExactlyOne:
                    return Multiplicity.One;
                case Telerik.OpenAccess.Metadata.Multiplicity.Many:
                    return Multiplicity.ZeroMany;
                default:
                    return Multiplicity.ZeroMany;
            }
        }

        /// <summary>
        /// Builds the DSL class for a persistent type: each entry of the class property map copies
        /// one aspect, the type takes the class's Id, and each primitive member becomes a Property.
        /// Navigation members are skipped because AddAssociation creates them with their links. The
        /// class is added to the model only after its compartments are sorted. There is no check
        /// for an existing class, so a second call creates another class and re-points the type's
        /// Id to it.
        /// </summary>
        internal DomainClass AddPersistentType(MetaPersistentType persistentType)
        {
            var classPropertyMap = MetaClassUpdateHandler.GetClassPropertyMap();
            DomainClass dslClass = new DomainClass(dslModel.Store);

            foreach (var map in classPropertyMap)
            {
                map.UpdateDslItem(dslClass, persistentType);
            }

            persistentType.Id = dslClass.Id;

            foreach (Telerik.OpenAccess.Metadata.MetaMember member in persistentType.Members)
            {
                if (member is MetaPrimitiveMember)
                    AddPropertyForMetaMember(dslClass, member);
            }

            SortCompartmentsAscending(dslClass);
            dslModel.Types.Add(dslClass);
            return dslClass;
        }

        /// <summary>
        /// Every DomainType has its Properties sorted. Only classes also have implemented and
        /// navigational compartments, so those are sorted only when the type is a DomainClass.
        /// </summary>
        internal static void SortCompartmentsAscending(DomainType type)
        {
            type.Properties.Sort(DefaultPropertyComparer);
            DomainClass dslClass = type as DomainClass;

            if (dslClass != null)
            {
                SortImplementedCompartmentAscending(dslClass);
                SortNavigationCompartmentAscending(dslClass);
            }
        }

        internal static void SortImplementedCompartmentAscending(DomainClass @class)
        {
            @class.ImplementedProperties.Sort(ImplementedPropertyComparer);
        }

        internal static void SortNavigationCompartmentAscending(DomainClass @class)
        {
            @class.NavigationalProperties.Sort(NavigationalPropertyComparer);
        }

        /// <summary>
        /// Adds metadata only, with no DSL class and no Id pairing. OnMetaClassAdded pairs the
        /// returned type with the class that triggered it.
        /// </summary>
        public MetaPersistentType AddNewPersistentType(MetadataContainer container, string name, string @namespace)
        {
            MetaPersistentType persistentType = new MetaPersistentType(name, @namespace);
            persistentType.MetaDataContainer = container;
            container.PersistentTypes.Add(persistentType);

            return persistentType;
        }

        /// <summary>
        /// Creates a class from scratch in both models: a free DomainClassN name, an int identity
        /// member with field name "id" and property name "ID", and sequential identity. The type is
        /// added to the container before its DSL class is built.
        /// </summary>
        public void AddNewPersistentType(MetadataContainer container)
        {
            string className = GenerateClassName(container);
            MetaPersistentType persistentType = new MetaPersistentType(className, container.DefaultNamespace);
            persistentType.MetaDataContainer = container;

            MetaPrimitiveType primitiveType = new MetaPrimitiveType(typeof(int));
            MetaPrimitiveMember idMember = new MetaPrimitiveMember("id", "ID", primitiveType);
            idMember.IsIdentity = true;
            idMember.DeclaringType = persistentType;

            persistentType.IdentityType = IdentityType.Sequential;

            persistentType.Members.Add(idMember);
            container.PersistentTypes.Add(persistentType);

            AddPersistentType(persistentType);
        }

        /// <summary>
        /// Creates a Property in the given Store, copies the member's identity flag and common
        /// attributes, then writes the property's Id onto the member. Any Id the member held before
        /// is overwritten.
        /// </summary>
        public static Property GetPropertyForPrimitiveMember(MetaPrimitiveMember member, Store store)
        {
            if (member == null)
                throw new ArgumentNullException("member");

            Property metaProperty = new Property(store);
            metaProperty.Identity = member.IsIdentity;
            UpdateMemberProperties(member, metaProperty);
            member.Id = metaProperty.Id;

            return metaProperty;
        }

        /// <summary>
        /// Same pairing as for primitive members, but also carries IsDependent and IsManaged
        /// through UpdateNavigationalProperty.
        /// </summary>
        private static NavigationalProperty GetPropertyForNavigationMember(MetaNavigationMember member, Store store)
        {
            if (member == null)
                throw new ArgumentNullException("member");

            NavigationalProperty navigationalProperty = new NavigationalProperty(store);
            UpdateNavigationalProperty(member, navigationalProperty);
            member.Id = navigationalProperty.Id;

            return navigationalProperty;
        }

        /// <summary>
        /// The metadata member's PropertyName becomes the DSL Name, and the metadata Name becomes
        /// the DSL FieldName. The remaining attributes are derived by MetaPropertyUpdateHandler
        /// from the member.
        /// </summary>
        private static void UpdateMemberProperties(Telerik.OpenAccess.Metadata.MetaMember member, PropertyBase metaProperty)
        {
            metaProperty.Name = member.PropertyName;
            metaProperty.FieldName = member.Name;
            metaProperty.Description = member.Description;
            metaProperty.LoadBehavior = MetaPropertyUpdateHandler.GetLoadBehaviour(member);
            metaProperty.Nullable = MetaPropertyUpdateHandler.MemberIsNullable(member);
            metaProperty.Type = MetaPropertyUpdateHandler.GetMemberTypeName(member);
            metaProperty.AccessModifier = MetaPropertyUpdateHandler.GetMemberAccessModifier(member);
            metaProperty.InheritanceModifier = MetaPropertyUpdateHandler.GetInheritanceModifier(member);
            metaProperty.Kind = MetaPropertyUpdateHandler.GetPropertyKind(member);
            metaProperty.HasGetter = MetaPropertyUpdateHandler.MetaMemberHasGetter(member);
            metaProperty.HasSetter = MetaPropertyUpdateHandler.MetaMemberHasSetter(member);
        }

        /// <summary>
        /// Primitive members go to Properties and navigation members to NavigationalProperties. Any
        /// other member kind throws ArgumentException.
        /// </summary>
        public static void AddPropertyForMetaMember(DomainClass metaClass, Telerik.OpenAccess.Metadata.MetaMember member)
        {
            MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
            if (primitiveMember != null)
            {
                Property metaProperty = GetPropertyForPrimitiveMember(primitiveMember, metaClass.Store);
                metaClass.Properties.Add(metaProperty);
                return;
            }

            MetaNavigationMember navigationMember = member as MetaNavigationMember;
            if (navigationMember != null)
            {
                NavigationalProperty metaProperty = GetPropertyForNavigationMember(navigationMember, metaClass.Store);
                metaClass.NavigationalProperties.Add(metaProperty);
                return;
            }

            throw new ArgumentException("member");
        }

        /// <summary>
        /// Returns Guid.Empty for null. Callers treat Guid.Empty as not paired with any DSL
        /// element.
        /// </summary>
        internal static Guid GetIdValueForMetaItem(MetaItem metaItem)
        {
            if (metaItem == null)
                return Guid.Empty;

            return metaItem.Id;
        }

        /// <summary>
        /// Tries DomainClass1, DomainClass2 and so on, and returns the first name no persistent
        /// type uses, compared exactly and case-sensitively. For example, with DomainClass1 and
        /// DomainClass3 taken, the result is DomainClass2. Each attempt scans every type, and the
        /// loop ends because the list is finite.
        /// </summary>
        internal string GenerateClassName(MetadataContainer container)
        {
            const string defaultClassName = "DomainClass";
            string newClassName = "MetaClass1";

            for (int i = 1; true; i++)
            {
                newClassName = defaultClassName + i;

                if (!container.PersistentTypes.Any(x => x.Name.Equals(newClassName)))
                {
                    break;
                }
            }

            return newClassName;
        }

        /// <summary>
        /// Returns null for a null element or an empty Id. A cache hit returns the stored item even
        /// if it is not in the collection passed in, and typed callers then get null from their
        /// as-cast when it is the wrong kind. Otherwise the collection is scanned, the first item
        /// with the element's Id is cached and returned, and misses are not cached. Every item in
        /// the collection must be a MetaItem, or the loop's cast throws.
        /// </summary>
        public MetaItem GetOAArtifactForModelElement(ModelElement element, IEnumerable metadata)
        {
            if (element == null || element.Id == Guid.Empty)
                return null;

            MetaItem item = null;
            if(metaItemCache.TryGetValue(element.Id, out item))
            {
                return item;
            }

            foreach (MetaItem itm in metadata)
            {
                Guid guidValue = GetIdValueForMetaItem(itm);
                if (guidValue == element.Id)
                {
                    metaItemCache.Add(guidValue, itm);
                    return itm;
                }
            }

            return null;
        }

        public MetaPersistentType GetPersistentTypeForClass(DomainType type)
        {
            return GetOAArtifactForModelElement(type, MetaModel.PersistentTypes) as MetaPersistentType;
        }

        public MetaInterface GetPersistentInterfaceForInterface(Interface @interface)
        {
            return GetOAArtifactForModelElement(@interface, MetaModel.Interfaces) as MetaInterface;
        }

        /// <summary>
        /// Searches persistent types first and falls back to interfaces, so one call resolves both
        /// kinds of DomainType.
        /// </summary>
        public MetaType GetMetaTypeForDomainType(DomainType type)
        {
            MetaItem persistentType = GetOAArtifactForModelElement(type, MetaModel.PersistentTypes);

            if (persistentType == null)
            {
                persistentType = GetOAArtifactForModelElement(type, MetaModel.Interfaces);
            }

            return persistentType as MetaType;
        }

        public MetaAssociation GetMetaAssociationForAssociation(Association association)
        {
            return GetOAArtifactForModelElement(association, MetaModel.Associations) as MetaAssociation;
        }

        /// <summary>
        /// Resolves the owner's metadata type first, then searches only that type's members for the
        /// property's Id.
        /// </summary>
        internal Telerik.OpenAccess.Metadata.MetaMember GetMetaMemberForProperty(Property property, DomainType type)
        {
            if (property == null || type == null)
                return null;

            MetaType metaType = GetMetaTypeForDomainType(type);

            if (metaType == null)
                return null;

            return GetOAArtifactForModelElement(property, metaType.Members) as Telerik.OpenAccess.Metadata.MetaMember;
        }

        /// <summary>
        /// Uses the type the property is currently attached to. OnMetaPropertyDeleted passes the
        /// type taken from the deleted link to the two-argument overload instead.
        /// </summary>
        internal Telerik.OpenAccess.Metadata.MetaMember GetMetaMemberForProperty(Property property)
        {
            if (property == null)
                return null;

            return GetMetaMemberForProperty(property, property.DomainType);
        }

        /// <summary>
        /// The member is looked up among the members of the implementing class's persistent type,
        /// where the implemented copy of the base member lives.
        /// </summary>
        internal Telerik.OpenAccess.Metadata.MetaMember GetMetaMemberForImplementedProperty(ImplementedProperty property)
        {
            if (property == null)
                return null;

            MetaPersistentType metaType = GetPersistentTypeForClass(property.Implementor);
            return GetOAArtifactForModelElement(property, metaType.Members) as Telerik.OpenAccess.Metadata.MetaMember;
        }

        internal MetaNavigationMember GetMetaMemberForNavigationalProperty(NavigationalProperty property)
        {
            if (property == null)
                return null;

            return GetMetaMemberForNavigationalProperty(property, property.DomainClass);
        }

        /// <summary>
        /// Returns null when the property, the class or the class's persistent type is missing.
        /// </summary>
        internal MetaNavigationMember GetMetaMemberForNavigationalProperty(NavigationalProperty property, DomainClass @class)
        {
            if (property == null || @class == null)
                return null;

            MetaPersistentType metaType = GetPersistentTypeForClass(@class);

            if (metaType == null)
                return null;

            return GetOAArtifactForModelElement(property, metaType.Members) as MetaNavigationMember;
        }

        public DomainClass GetClassForPersistentType(MetaPersistentType persistentType)
        {
            return GetClassForPersistentType(persistentType, DslModel);
        }

        /// <summary>
        /// The static form serves callers that hold a model but no bridge. The as-cast gives null
        /// when the Id belongs to an element that is not a DomainClass.
        /// </summary>
        internal static DomainClass GetClassForPersistentType(MetaPersistentType persistentType, DomainModel dslModel)
        {
            Guid guidValue = GetIdValueForMetaItem(persistentType);

            if (guidValue == Guid.Empty)
                return null;

            return dslModel.Store.ElementDirectory.FindElement(guidValue) as DomainClass;
        }

        public Interface GetInterfaceForMetaInterface(MetaInterface @interface)
        {
            return GetInterfaceForMetaInterface(@interface, DslModel);
        }

        internal static Interface GetInterfaceForMetaInterface(MetaInterface @interface, DomainModel dslModel)
        {
            Guid guidValue = GetIdValueForMetaItem(@interface);

            if (guidValue == Guid.Empty)
                return null;

            return dslModel.Store.ElementDirectory.FindElement(guidValue) as Interface;
        }

        public Property GetPropertyForMetaMember(Telerik.OpenAccess.Metadata.MetaMember memberToMatch)
        {
            if (memberToMatch == null)
                return null;

            Guid guidValue = GetIdValueForMetaItem(memberToMatch);
            if (guidValue == Guid.Empty)
                return null;

            // Returns null for an unpaired member or an element of another kind, such as a
            // navigational property.
            return dslModel.Store.ElementDirectory.FindElement(guidValue) as Property;
        }

        public NavigationalProperty GetNavigationalPropertyForMetaMember(Telerik.OpenAccess.Metadata.MetaMember memberToMatch)
        {
            if (memberToMatch == null)
                return null;

            Guid guidValue = GetIdValueForMetaItem(memberToMatch);
            if (guidValue == Guid.Empty)
                return null;

            return dslModel.Store.ElementDirectory.FindElement(guidValue) as NavigationalProperty;
        }

        public PropertyBase GetPropertyBaseForMetaMember(Telerik.OpenAccess.Metadata.MetaMember memberToMatch)
        {
            if (memberToMatch == null)
                return null;

            Guid guidValue = GetIdValueForMetaItem(memberToMatch);
            if (guidValue == Guid.Empty)
                return null;

            return dslModel.Store.ElementDirectory.FindElement(guidValue) as PropertyBase;
        }

        public Association GetAssociationForMetaAssociation(MetaAssociation association)
        {
            if (association == null)
                return null;

            Guid guidValue = GetIdValueForMetaItem(association);
            if (guidValue == Guid.Empty)
                return null;

            // Associations are links in the Store, so they are found with FindElementLink.
            return dslModel.Store.ElementDirectory.FindElementLink(guidValue) as Association;
        }

        #region OnDslElement*** event hookup functions

        /// <summary>
        /// Raised by OnPersistentTypeAdded, both after a DSL class creates its persistent type and
        /// after a table import.
        /// </summary>
        public event EventHandler<MetaClassEventArgs> MetaClassAdded;

        public void OnPersistentTypeAdded(MetaPersistentType persistentType)
        {
            var evnt = MetaClassAdded;
            if (evnt != null)
                evnt(this, new MetaClassEventArgs(persistentType));
        }

        public void OnPersistentTypeRemoved(MetaPersistentType persistentType)
        {
            var evnt = MetaClassDeleted;
            if (evnt!=null)
                evnt(this, new MetaClassEventArgs(persistentType));
        }

        /// <summary>
        /// A class that is already paired, such as one built from metadata by AddPersistentType,
        /// returns here. This is what stops metadata-driven creation from producing a second
        /// persistent type. A new type is named after the class, placed in the container's default
        /// namespace, given the class's Id and announced.
        /// </summary>
        public void OnMetaClassAdded(DomainClass @class)
        {
            MetaPersistentType persistentType = GetPersistentTypeForClass(@class);

            if (persistentType != null)
                return;

            persistentType = AddNewPersistentType(MetaModel, @class.Name, MetaModel.DefaultNamespace);
            SetIdForMetaItem(@class, persistentType);
            OnPersistentTypeAdded(persistentType);
        }

        public event EventHandler<MetaClassEventArgs> MetaClassDeleted;

        /// <summary>
        /// Removes the persistent type through the worker. Its table is removed too, but only when
        /// both the type and the table use default mapping. The class's cache entry is dropped
        /// before listeners are told.
        /// </summary>
        public void OnMetaClassDeleted(DomainClass deletedClass)
        {
            MetaPersistentType persistentType = GetPersistentTypeForClass(deletedClass);

            if (persistentType == null)
                return;

            Worker.RemovePersistentType(persistentType);

            if (persistentType.UseDefaultMapping && persistentType.Table != null && persistentType.Table.UseDefaultMapping)
            {
                Worker.RemoveTable(persistentType.Table);
            }

            RemoveFromCache(deletedClass.Id);
            OnPersistentTypeRemoved(persistentType);
        }

        /// <summary>
        /// Dispatches on the changed DSL property's Id and copies the new value into the paired
        /// persistent type. The enum casts convert by underlying value, so the DSL and metadata
        /// enums must keep matching numbers.
        /// </summary>
        public void OnMetaClassPropertyChanged(DomainClass changedClass, DomainPropertyInfo domainPropertyInfo, object newValue, object oldValue)
        {
            MetaPersistentType persistentType = GetPersistentTypeForClass(changedClass);

            if (persistentType == null)
                return;

            if (domainPropertyInfo.Id == NamedElement.NameDomainPropertyId)
            {
                Worker.SetName(persistentType, newValue as string);
                // A result shape is located by the old name and namespace, so this must run after
                // the rename but with oldValue, or the shape is not found.
                RefreshResultShape(oldValue as string, persistentType.Namespace, newValue as string, persistentType.Namespace);

                if (persistentType.InheritanceStrategy == Telerik.OpenAccess.InheritanceStrategy.Horizontal)
                {
                    // Under horizontal inheritance, inheritors hold implemented properties that
                    // record the provider by name, so those recorded names must follow the rename.
                    ApplyRenamingOfProviderType(changedClass, changedClass.Inheritors, oldValue as string);
                }

                RefreshSchemaExplorer();
            }
            else if (domainPropertyInfo.Id == DomainElement.NamespaceDomainPropertyId)
            {
                Worker.SetNamespace(persistentType, newValue as string);
                RefreshResultShape(persistentType.Name, oldValue as string, persistentType.Name, newValue as string);
            }
            else if (domainPropertyInfo.Id == DomainClass.KindDomainPropertyId)
            {
                if (newValue is ClassBehaviourKind)
                {
                    persistentType.DataAccessKind = (DataAccessKind)((ClassBehaviourKind)newValue);
                }
            }
            else if (domainPropertyInfo.Id == DomainType.InheritanceModifierDomainPropertyId)
            {
                if (newValue is TypeInheritanceModifier)
                    persistentType.TypeInheritanceModifier = (Telerik.OpenAccess.Metadata.TypeInheritanceModifier)((TypeInheritanceModifier)newValue);
            }
            else if (domainPropertyInfo.Id == DomainType.AccessModifierDomainPropertyId)
            {
                if (newValue is TypeAccessModifier)
                    persistentType.TypeAccessModifier = (Telerik.OpenAccess.Metadata.TypeAccessModifier)((TypeAccessModifier)newValue);
            }
            else if (domainPropertyInfo.Id == DomainElement.DescriptionDomainPropertyId)
            {
                persistentType.Description = newValue as string;
            }
            else if (domainPropertyInfo.Id == DomainClass.CachePolicyDomainPropertyId)
            {
                persistentType.CacheStrategy = (CacheStrategy)newValue;
            }
            else if (domainPropertyInfo.Id == DomainClass.ConcurrencyModeDomainPropertyId)
            {
                // The worker changes the strategy first. For None, Changed and All the DSL
                // concurrency member is then reset to "(AUTO)".
                ConcurrencyMode mode = (ConcurrencyMode)newValue;
                Worker.ChangeConcurrencyControl(persistentType, mode);
                SetVersionmemberBasedOnConcurrencyControlStrategy(changedClass, mode);
            }
            else if (domainPropertyInfo.Id == DomainClass.ConcurrencyMemberDomainPropertyId)
            {
                // The name is resolved through the class's properties to its metadata member. An
                // unknown name yields a null property and a null member, and that null is what the
                // worker receives.
                string memberName = newValue as string;
                Property property = GetMetaPropertyByName(changedClass, memberName);
                MetaPrimitiveMember member = GetMetaMemberForProperty(property) as MetaPrimitiveMember;
                Worker.SetVersionMemberForClass(member, persistentType);
            }
            else if (domainPropertyInfo.Id == DomainClass.IdentityMechanismDomainPropertyId)
            {
                SynchronizeMetaTypeIdentity(changedClass, persistentType, (IdentityMechanism)newValue);
            }
            else if (domainPropertyInfo.Id == DomainClass.IdentityMechanismMemberDomainPropertyId)
            {
                SynchronizeMetaTypeIdentityMember(changedClass, persistentType, newValue as string);
            }
            else if (domainPropertyInfo.Id == DomainClass.UpdateSchemaDomainPropertyId)
            {
                MetadataWorker.SetUpdateSchema((bool)newValue, persistentType);
            }
            else if (domainPropertyInfo.Id == DomainClass.UseCascadeDeleteDomainPropertyId)
            {
                persistentType.UseCascadeDelete = (CascadeDeleteOption)newValue;
            }
        }

        /// <summary>
        /// Returns the first property whose name matches exactly, or null.
        /// </summary>
        private static Property GetMetaPropertyByName(DomainClass changedClass, string versionMemberName)
        {
            foreach (Property property in changedClass.Properties)
            {
                if (property.Name == versionMemberName)
                    return property;
            }

            return null;
        }

        /// <summary>
        /// Takes oldValue before newValue, the reverse of OnMetaClassPropertyChanged. The event
        /// handler passes its arguments in that order.
        /// </summary>
        public void OnInterfacePropertyChanged(Interface changedInterface, DomainPropertyInfo domainPropertyInfo, object oldValue, object newValue)
        {
            MetaInterface metaInterface = GetPersistentInterfaceForInterface(changedInterface);

            if (metaInterface == null)
                return;

            Guid guid = domainPropertyInfo.Id;

            if (guid == NamedElement.NameDomainPropertyId)
            {
                Worker.SetName(metaInterface, newValue as string);
            }
            else if (guid == DomainElement.NamespaceDomainPropertyId)
            {
                Worker.SetNamespace(metaInterface, newValue as string);
            }
            else if (guid == DomainType.AccessModifierDomainPropertyId)
            {
                if (newValue is TypeAccessModifier)
                {
                    metaInterface.TypeAccessModifier = (Telerik.OpenAccess.Metadata.TypeAccessModifier)((TypeAccessModifier)newValue);
                }
            }
            else if (guid == DomainElement.DescriptionDomainPropertyId)
            {
                metaInterface.Description = newValue as string;
            }
        }

        /// <summary>
        /// Returns quietly unless the property is attached to a type and paired with a metadata
        /// member. Most branches read the new setting back from changedProperty through
        /// MetaPropertyUpdateHandler after checking the value's type, rather than converting
        /// newValue themselves.
        /// </summary>
        public void OnMetaPropertyChanged(Property changedProperty, DomainPropertyInfo domainPropertyInfo, object oldValue, object newValue)
        {
            if (changedProperty == null)
                return;

            DomainType domainType = changedProperty.DomainType;
            if (domainType == null)
                return;

            Telerik.OpenAccess.Metadata.MetaMember member = GetMetaMemberForProperty(changedProperty);
            if (member == null)
                return;

            MetaType metaType = GetMetaTypeForDomainType(domainType);

            if (domainPropertyInfo.Id == MetaMember.InheritanceModifierDomainPropertyId)
            {
                if (newValue is MemberInheritanceModifier)
                    member.MemberInheritanceModifier = MetaPropertyUpdateHandler.GetOAMemberInheritanceMember(changedProperty);
            }
            else if (domainPropertyInfo.Id == MetaMember.AccessModifierDomainPropertyId)
            {
                if (newValue is MemberAccessModifier)
                    member.MemberAccessModifier = MetaPropertyUpdateHandler.GetOAMemberAccessModifier(changedProperty);
            }
            else if (domainPropertyInfo.Id == DomainElement.DescriptionDomainPropertyId)
            {
                member.Description = newValue as string;
            }
            else if (domainPropertyInfo.Id == DomainElement.TypeDomainPropertyId)
            {
                // The current Nullable flag is applied, so "Int32" on a nullable property becomes
                // Nullable<Int32>. An unknown name becomes a ComposableType rather than null.
                Type memberType = ResolveType(newValue as string, changedProperty.Nullable);
                Worker.SetPropertyType(member, memberType);
            }
            else if (domainPropertyInfo.Id == PropertyBase.FieldNameDomainPropertyId)
            {
                // The DSL FieldName maps to the metadata member's Name, matching
                // UpdateMemberProperties.
                member.Name = newValue as string;
            }
            else if (domainPropertyInfo.Id == PropertyBase.IdentityDomainPropertyId)
            {
                SetIdentityForMember(newValue, member, metaType);
            }
            else if (domainPropertyInfo.Id == PropertyBase.KindDomainPropertyId)
            {
                if (newValue is Telerik.Data.Dsl.PropertyKind)
                    member.DataAccessKind = MetaPropertyUpdateHandler.GetOAPropertyKind(changedProperty);
            }
            else if (domainPropertyInfo.Id == NamedElement.NameDomainPropertyId)
            {
                string tempName = newValue as string;
                member.PropertyName = tempName;

                DomainClass domainClass = domainType as DomainClass;
                if (domainClass != null)
                {
                    // Renaming a property that is the key-generator member must also rename the
                    // class's IdentityMechanismMember, which refers to it by name.
                    SyncIfKeyGenMemberIsRenamed(member, domainClass);
                }

                RefreshSchemaExplorer();
            }
            else if (domainPropertyInfo.Id == PropertyBase.NullableDomainPropertyId)
            {
                if (newValue is bool)
                {
                    Worker.SetNullabilityToMetaMember(member, (bool)newValue);
                }
            }
            else if (domainPropertyInfo.Id == PropertyBase.LoadBehaviorDomainPropertyId)
            {
                member.LoadingBehavior = MetaPropertyUpdateHandler.GetOALoadBehaviour(changedProperty);
            }
        }

        /// <summary>
        /// Acts only when the renamed member is the same object as the type's key-generator member.
        /// The DSL write runs in its own transaction.
        /// </summary>
        void SyncIfKeyGenMemberIsRenamed(Telerik.OpenAccess.Metadata.MetaMember member, DomainClass domainClass)
        {
            MetaPersistentType pType = GetPersistentTypeForClass(domainClass);

            if (pType != null)
            {
                if (pType.KeyGeneratorMember == member)
                {
                    using (Transaction t = domainClass.DomainModel.Store.TransactionManager.BeginTransaction())
                    {
                        domainClass.IdentityMechanismMember = member.PropertyName;
                        t.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a field name that was customised and follows renames only for derived ones: when
        /// the naming strategy turns the old property name into exactly the current field name, the
        /// field name is derived again from the new property name. The first lookup reads the
        /// worker field directly, so a worker must already exist.
        /// </summary>
        internal string GetFieldNameForPropertyName(string originalPropertyName, string newPropertyName, string currentFieldName, MetaType ownerType)
        {
            string candidateFieldName = worker.Context.NamingStrategy.GetScalarFieldName(originalPropertyName, string.Empty, ownerType);
            if (string.Equals(candidateFieldName, currentFieldName))
            {
                return Worker.Context.NamingStrategy.GetScalarFieldName(newPropertyName, string.Empty, ownerType);
            }

            return currentFieldName;
        }

        /// <summary>
        /// Navigational counterpart of OnMetaPropertyChanged. Each branch checks the type of
        /// newValue first, so a value of the wrong type changes nothing.
        /// </summary>
        public void OnMetaNavigationalPropertyChanged(NavigationalProperty changedProperty, DomainPropertyInfo domainPropertyInfo, object oldValue, object newValue)
        {
            if (changedProperty == null)
                return;

            DomainClass domainClass = changedProperty.DomainClass;
            if (domainClass == null)
                return;

            MetaNavigationMember member = GetMetaMemberForNavigationalProperty(changedProperty);
            if (member == null)
                return;

            MetaType metaType = GetMetaTypeForDomainType(domainClass);

            if (domainPropertyInfo.Id == MetaMember.AccessModifierDomainPropertyId)
            {
                if (newValue is MemberAccessModifier)
                    member.MemberAccessModifier = MetaPropertyUpdateHandler.GetOAMemberAccessModifier(changedProperty);
            }
            else if (domainPropertyInfo.Id == DomainElement.DescriptionDomainPropertyId)
            {
                if (newValue is String)
                    member.Description = newValue as string;
            }
            else if (domainPropertyInfo.Id == PropertyBase.FieldNameDomainPropertyId)
            {
                if (newValue is String)
                    member.Name = newValue as string;
            }
            else if (domainPropertyInfo.Id == MetaMember.InheritanceModifierDomainPropertyId)
            {
                if (newValue is MemberInheritanceModifier)
                    member.MemberInheritanceModifier = MetaPropertyUpdateHandler.GetOAMemberInheritanceMember(changedProperty);
            }
            else if (domainPropertyInfo.Id == NavigationalProperty.IsDependentDomainPropertyId)
            {
                if (newValue is bool)
                    member.IsDependent = (bool)newValue;
            }
            else if (domainPropertyInfo.Id == NavigationalProperty.IsManagedDomainPropertyId)
            {
                if (newValue is bool)
                {
                    // IsManaged must agree on both ends of an association, so this goes through
                    // ChangeIsManagedValue instead of setting only this member.
                    ChangeIsManagedValue(changedProperty, member, (bool)newValue);
                }
            }
            else if (domainPropertyInfo.Id == PropertyBase.KindDomainPropertyId)
            {
                if (newValue is Telerik.Data.Dsl.PropertyKind)
                    member.DataAccessKind = MetaPropertyUpdateHandler.GetOAPropertyKind(changedProperty);
            }
            else if (domainPropertyInfo.Id == PropertyBase.LoadBehaviorDomainPropertyId)
            {
                if (newValue is LoadBehavior)
                    member.LoadingBehavior = MetaPropertyUpdateHandler.GetOALoadBehaviour(changedProperty);
            }
            else if (domainPropertyInfo.Id == NamedElement.NameDomainPropertyId)
            {
                if (newValue is String)
                    member.PropertyName = newValue as string;
            }
        }

        /// <summary>
        /// Sets the metadata member, then sets the opposite DSL navigational property in its own
        /// transaction so the other end matches. An association with only one navigable end updates
        /// only this member.
        /// </summary>
        internal void ChangeIsManagedValue(NavigationalProperty changedProperty, MetaNavigationMember member, bool newValue)
        {
            member.IsManaged = newValue;
            NavigationalProperty pairProperty = changedProperty.GetOppositeNavigationalProperty();

            if (pairProperty != null)
            {
                using (Transaction t = this.DslModel.Store.TransactionManager.BeginTransaction())
                {
                    pairProperty.IsManaged = newValue;
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Only drops the cache entry. The metadata member belongs to the implementing type and is
        /// not removed here.
        /// </summary>
        private void OnMetaImplementedPropertyDeleted(ImplementedProperty property, DomainClass domainClass)
        {
            RemoveFromCache(property.Id);
        }

        /// <summary>
        /// Mirrors modifier, description, kind, load behaviour, nullability and identity changes of
        /// an implemented property. Field name, name and type changes are accepted without touching
        /// metadata.
        /// </summary>
        public void OnMetaImplementedPropertyChanged(ImplementedProperty changedProperty, DomainPropertyInfo domainPropertyInfo, object oldValue, object newValue)
        {
            if (changedProperty == null)
                return;

            DomainType domainType = changedProperty.Implementor;
            if (domainType == null)
                return;

            Telerik.OpenAccess.Metadata.MetaMember member = GetMetaMemberForImplementedProperty(changedProperty);
            if (member == null)
                return;

            MetaType metaType = GetMetaTypeForDomainType(domainType);

            if (domainPropertyInfo.Id == MetaMember.AccessModifierDomainPropertyId)
            {
                if (newValue is MemberAccessModifier)
                    member.MemberAccessModifier = MetaPropertyUpdateHandler.GetOAMemberAccessModifier(changedProperty);
            }
            else if (domainPropertyInfo.Id == DomainElement.DescriptionDomainPropertyId)
            {
                if (newValue is String)
                    member.Description = newValue as string;
            }
            else if (domainPropertyInfo.Id == MetaMember.InheritanceModifierDomainPropertyId)
            {
                if (newValue is MemberInheritanceModifier)
                    member.MemberInheritanceModifier = MetaPropertyUpdateHandler.GetOAMemberInheritanceMember(changedProperty);
            }
            else if (domainPropertyInfo.Id == PropertyBase.KindDomainPropertyId)
            {
                if (newValue is Telerik.Data.Dsl.PropertyKind)
                    member.DataAccessKind = MetaPropertyUpdateHandler.GetOAPropertyKind(changedProperty);
            }
            else if (domainPropertyInfo.Id == PropertyBase.LoadBehaviorDomainPropertyId)
            {
                if (newValue is  LoadBehavior)
                    member.LoadingBehavior = MetaPropertyUpdateHandler.GetOALoadBehaviour(changedProperty);
            }
            else if (domainPropertyInfo.Id == PropertyBase.NullableDomainPropertyId)
            {
                if (newValue is bool)
                {
                    Worker.SetNullabilityToMetaMember(member, (bool)newValue);
                }
            }
            else if (domainPropertyInfo.Id == PropertyBase.IdentityDomainPropertyId)
            {
                SetIdentityForMember(newValue, member, metaType);
            }
            else if (domainPropertyInfo.Id == PropertyBase.FieldNameDomainPropertyId)
            {
                //do nothing
            }
            else if (domainPropertyInfo.Id == NamedElement.NameDomainPropertyId)
            {
                //do nothing
            }
            else if (domainPropertyInfo.Id == DomainElement.TypeDomainPropertyId)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Mirrors the model's name and namespace into the container. The (string) casts throw on a
        /// non-string value. Parameters come as newValue then oldValue.
        /// </summary>
        public void OnMetaModelPropertyChanged(DomainModel domainModel, DomainPropertyInfo domainPropertyInfo, object newValue, object oldValue)
        {
            if (domainModel == null)
                return;

            if (domainPropertyInfo == null)
                return;

            if (object.Equals(domainPropertyInfo.Id, NamedElement.NameDomainPropertyId))
            {
                this.MetaModel.Name = (string)newValue;
                RefreshSchemaExplorer();
            }
            else if (object.Equals(domainPropertyInfo.Id, DomainElement.NamespaceDomainPropertyId))
            {
                this.MetaModel.DefaultNamespace = (string)newValue;
            }
        }

        /// <summary>
        /// A value that is not a bool makes the as-cast null, so nothing changes. Members of
        /// interfaces are ignored because only persistent types carry an identity. Under horizontal
        /// inheritance the identity type is pushed to the inheritors.
        /// </summary>
        private void SetIdentityForMember(object newValue, Telerik.OpenAccess.Metadata.MetaMember member, MetaType ownerType)
        {
            Nullable<bool> isIdValue = newValue as Nullable<bool>;
            MetaPersistentType persistentType = ownerType as MetaPersistentType;

            if (persistentType == null)
                return;

            if (isIdValue.HasValue)
            {
                MetadataWorker.SetIdPropertyToMetaMember(member, isIdValue.Value);
                SynchronizeIdentityMechanismOnIdChanged(member, isIdValue.Value, persistentType);

                if (persistentType.InheritanceStrategy == InheritanceStrategy.Horizontal)
                {
                    Worker.SetIdentityTypeForIhneritors(persistentType);
                }
            }
        }

        /// <summary>
        /// Rules: with exactly one identity member and a key generator other than None, that member
        /// becomes the key-generator member on both sides. The member is cleared when no identity
        /// members remain, when an addition makes exactly two, or when the removed member was the
        /// key generator. For example, ids {Id} plus added Code gives two members and clears it. A
        /// third id added later matches neither rule and leaves it unchanged.
        /// </summary>
        internal void SynchronizeIdentityMechanismOnIdChanged(Telerik.OpenAccess.Metadata.MetaMember idMember, bool isMemberAdded, MetaPersistentType persistentType)
        {
            if (SkipKeyGeneratorMemberValidation)
                return;

            if (persistentType == null)
                return;

            DomainClass domainClass = GetClassForPersistentType(persistentType);

            if (domainClass == null)
                return;

            List<MetaPrimitiveMember> idMembers = MetadataWorker.GetIdentityMembers(persistentType);

            if (idMembers.Count == 1 && persistentType.KeyGeneratorName != KeyGenerator.None)
            {
                using (Transaction t = domainClass.DomainModel.Store.TransactionManager.BeginTransaction())
                {
                    // Set the new identity mechanism
                    domainClass.IdentityMechanismMember = idMembers[0].PropertyName;
                    t.Commit();
                }

                persistentType.KeyGeneratorMember = idMembers[0];
            }
            else if (idMembers.Count == 0 || ((idMembers.Count == 2 && isMemberAdded) || (!isMemberAdded && persistentType.KeyGeneratorMember == idMember)))
            {
                using (Transaction t = domainClass.DomainModel.Store.TransactionManager.BeginTransaction())
                {
                    // Unset the new identity mechanism
                    domainClass.IdentityMechanismMember = string.Empty;
                    t.Commit();
                }

                persistentType.KeyGeneratorMember = null;
            }
        }

        /// <summary>
        /// Creates metadata for an association drawn in the DSL. A ZeroMany source produces a
        /// join-table association, and any other source multiplicity a foreign-key one. The
        /// navigational property names are copied onto the created ends, with an empty name for a
        /// missing DSL end. The link's Id is written onto the association before the worker
        /// registers it.
        /// </summary>
        public void AddMetaAssociation(Association association)
        {
            MetaPersistentType primarySide = GetPersistentTypeForClass(association.Source);
            MetaPersistentType otherSide = GetPersistentTypeForClass(association.Target);
            NavigationalProperty primaryProperty = association.SourceNavigationalProperty;
            NavigationalProperty otherProperty = association.TargetNavigationalProperty;
            string primaryNavigationPropertyName = primaryProperty != null ? primaryProperty.Name : string.Empty;
            string otherNavigationalPropertyName = otherProperty != null ? otherProperty.Name : string.Empty;

            AssociationType type = GetMetaAssociationType(association);

            MetaAssociation newAssociation = null;
            if (association.SourceMultiplicity == Multiplicity.ZeroMany)
            {
                newAssociation = Worker.CreateMetaJoinTableAssociation(primarySide, otherSide, null, null, type);
            }
            else
            {
                newAssociation = Worker.CreateMetaForeignKeyAssociation(primarySide, otherSide, null, null, type);
            }

            if (newAssociation.SourceEnd != null)
            {
                newAssociation.SourceEnd.PropertyName = primaryNavigationPropertyName;
            }

            if (newAssociation.TargetEnd != null)
            {
                newAssociation.TargetEnd.PropertyName = otherNavigationalPropertyName;
            }
            

            SetIdForMetaItem(association, newAssociation);

            Worker.AddAssociation(newAssociation);
        }

        /// <summary>
        /// Decision order: a many-valued source gives OneToMany. Otherwise, both navigational ends
        /// give ManyOneSource, only a source end gives OneToOneSource, and only a target end gives
        /// OneToOneTarget. An association with no navigational ends keeps the ManyOneSource
        /// default.
        /// </summary>
        private AssociationType GetMetaAssociationType(Association association)
        {
            AssociationType associationType = AssociationType.ManyOneSource;

            if (association.SourceMultiplicity == Multiplicity.ZeroMany || association.SourceMultiplicity == Multiplicity.OneMany)
            {
                associationType = AssociationType.OneToMany;
            }
            else if (association.SourceNavigationalProperty != null && association.TargetNavigationalProperty != null)
            {
                associationType = AssociationType.ManyOneSource;
            }
            else if (association.SourceNavigationalProperty != null)
            {
                associationType = AssociationType.OneToOneSource;
            }
            else if (association.TargetNavigationalProperty != null)
            {
                associationType = AssociationType.OneToOneTarget;
            }

            return associationType;
        }

        /// <summary>
        /// Associations created from metadata by AddAssociation are already paired and return here,
        /// so only links drawn in the designer get new metadata.
        /// </summary>
        public void OnAssociationAdded(Association association)
        {
            MetaAssociation metaAssociation = GetMetaAssociationForAssociation(association);

            if (metaAssociation != null)
                return;

            AddMetaAssociation(association);
        }

        /// <summary>
        /// Unpaired links are ignored. Otherwise the worker removes the association and its cache
        /// entry is dropped.
        /// </summary>
        public void OnAssociationDeleted(Association association)
        {
            MetaAssociation metaAssociation = GetMetaAssociationForAssociation(association);

            if (metaAssociation == null)
                return;

            Worker.RemoveAssociation(metaAssociation);
            RemoveFromCache(association.Id);
        }

        /// <summary>
        /// Only a name change is carried into metadata.
        /// </summary>
        public void OnAssociationPropertyChanged(Association changedAssociation, DomainPropertyInfo domainPropertyInfo, object newValue, object oldValue)
        {
            MetaAssociation metaAssociation = GetMetaAssociationForAssociation(changedAssociation);

            if (metaAssociation == null)
                return;

            if (domainPropertyInfo.Id == Association.NameDomainPropertyId)
            {
                metaAssociation.Name = newValue as string;
            }
        }

        /// <summary>
        /// Breaks the hierarchy at the derived type's level. An inheritor without a persistent type
        /// is ignored.
        /// </summary>
        public void OnInheritanceDeleted(Inheritance inheritance)
        {
            MetaPersistentType derivation = GetPersistentTypeForClass(inheritance.Inheritor);

            if (derivation == null)
                return;

            var inheritanceWorker = new Telerik.OpenAccess.InheritanceWorker(Worker, derivation);
            inheritanceWorker.BreakHierarchyAtCurrentLevel();
        }

        /// <summary>
        /// Throws when either end has no metadata. Class-to-class links join the persistent
        /// hierarchy and then pair the new implemented properties with their metadata members.
        /// Interface-to-interface links add the base interface to the derived one. Mixed pairs
        /// change nothing after the check.
        /// </summary>
        public void OnInheritanceAdded(Inheritance inheritance)
        {
            MetaType baseType = GetMetaTypeForDomainType(inheritance.BaseType);
            MetaType derivation = GetMetaTypeForDomainType(inheritance.Inheritor);

            if (baseType == null || derivation == null)
                throw new ArgumentException("Inheritor or inherited type has no match in the OpenAccess Metadata.");

            if (inheritance.BaseType is DomainClass && inheritance.Inheritor is DomainClass)
            {
                CreateInheritanceBetweenPersistentTypes(inheritance);
                SynchronizeGuidsForNewImplementedMembers(inheritance.BaseType, new List<DomainType>() { inheritance.Inheritor });
            }
            else if (inheritance.BaseType is Interface && inheritance.Inheritor is Interface)
            {
                CreateInheritanceBetweenInterfaces(inheritance);
            }
        }

        private void CreateInheritanceBetweenInterfaces(Inheritance inheritance)
        {
            MetaInterface baseType = GetPersistentInterfaceForInterface(inheritance.BaseType as Interface);
            MetaInterface derivation = GetPersistentInterfaceForInterface(inheritance.Inheritor as Interface);

            if (baseType == null || derivation == null)
                return;

            derivation.Interfaces.Add(baseType);
        }

        /// <summary>
        /// The base is added only when it is not already in the hierarchy, so a repeated link does
        /// not add it twice.
        /// </summary>
        private void CreateInheritanceBetweenPersistentTypes(Inheritance inheritance)
        {
            var baseTypeClass = GetPersistentTypeForClass(inheritance.BaseType);
            var inheritedClass = GetPersistentTypeForClass(inheritance.Inheritor);
            var inheritanceWorker = new Telerik.OpenAccess.InheritanceWorker(Worker, inheritedClass);

            if (!inheritanceWorker.IsBaseInHierarchy(baseTypeClass))
            {
                inheritanceWorker.AddBaseClassToHierarchy(baseTypeClass);
            }
        }

        /// <summary>
        /// A property created from metadata is already paired and returns early. Otherwise a new
        /// primitive member carrying the property's Id is added through the worker.
        /// </summary>
        public void OnMetaPropertyAdded(Property property, DomainType type)
        {
            if (property == null || property.DomainType == null)
                return;

            MetaType metaType = GetMetaTypeForDomainType(type);

            if (metaType == null)
                return;

            Telerik.OpenAccess.Metadata.MetaMember member = GetMetaMemberForProperty(property);
            if (member != null)
                return;

            MetaPrimitiveMember newMember = CreateMetaMemberForMetaProperty(property);
            Worker.AddPrimitiveMember(metaType, newMember);
            RefreshSchemaExplorer();
        }

        /// <summary>
        /// Uses the property's own field name when set and derives one from the property name
        /// otherwise. The type comes from ResolveType with the property's nullability.
        /// DeclaringType is set only for persistent types; for an interface the as-cast leaves it
        /// null.
        /// </summary>
        private MetaPrimitiveMember CreateMetaMemberForMetaProperty(Property property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            MetaType declaringType = GetMetaTypeForDomainType(property.DomainType);

            if (declaringType == null)
                throw new Exception("The PersistentType or Interface for the new property can not be resolved.");

            string propertyName = property.Name;
            string fieldName = property.FieldName;

            if (string.IsNullOrEmpty(fieldName))
            {
                fieldName = Worker.Context.NamingStrategy.GetScalarFieldName(propertyName, null, declaringType);
            }

            Type memberType = ResolveType(property.Type, property.Nullable);
            MetaPrimitiveType primitiveType = new MetaPrimitiveType(memberType);
            MetaPrimitiveMember newMember = new MetaPrimitiveMember(fieldName, propertyName, primitiveType);
            newMember.DeclaringType = declaringType as MetaPersistentType;
            newMember.IsIdentity = property.Identity;
            SetIdForMetaItem(property, newMember);

            return newMember;
        }

        /// <summary>
        /// The member's column is removed when the property asks for it. Otherwise only the table's
        /// default-mapping flag is cleared. After the member is removed, identity is resynchronised
        /// when the member was the key generator or the type uses sequential identity.
        /// </summary>
        public void OnMetaPropertyDeleted(Property property, DomainType @class)
        {
            if (property == null || @class == null)
                return;
            
            Telerik.OpenAccess.Metadata.MetaMember member = GetMetaMemberForProperty(property, @class);

            MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;

            if (primitiveMember != null && primitiveMember.Column != null)
            {
                if (property.ShouldDeleteColumnAlongWithTheProperty)
                    Worker.RemoveColumn(primitiveMember.Column);
                else
                    Worker.RemoveDefaultMappingFlag(primitiveMember.Column.Table);
            }
            
            MetaPersistentType metaClass = GetPersistentTypeForClass(@class);

            if (metaClass == null)
                return;

            Worker.RemoveMember(metaClass, member);
            RemoveFromCache(property.Id);
            RefreshSchemaExplorer();

            if (metaClass.KeyGeneratorMember == member || metaClass.IdentityType == IdentityType.Sequential)
            {
                SynchronizeIdentityMechanismOnIdChanged(member, false, metaClass);
            }
        }

        /// <summary>
        /// Already paired interfaces return early. The new metadata interface takes its name,
        /// access modifier and description from the DSL interface and the container's default
        /// namespace, and it is paired by Id before the worker adds it.
        /// </summary>
        public void OnInterfaceAdded(Interface addedInterface)
        {
            MetaInterface metaInterface = GetPersistentInterfaceForInterface(addedInterface);

            if (metaInterface != null)
                return;

            string interfaceName = addedInterface.Name;
            string interfaceNamespace = MetaModel.DefaultNamespace;

            if (!string.IsNullOrEmpty(interfaceNamespace))
                string.Concat(interfaceNamespace, '.', interfaceName);

            metaInterface = new MetaInterface(interfaceName, interfaceNamespace, MetaModel, addedInterface.AccessModifier, addedInterface.Description);
            SetIdForMetaItem(addedInterface, metaInterface);
            Worker.AddMetaInterface(metaInterface);
            RefreshSchemaExplorer();
        }

        /// <summary>
        /// Unpaired interfaces are ignored. Otherwise the metadata interface and its cache entry
        /// are removed.
        /// </summary>
        public void OnInterfaceDeleted(Interface deletedInterface)
        {
            MetaInterface metaInterface = GetPersistentInterfaceForInterface(deletedInterface);

            if (metaInterface == null)
                return;

            Worker.RemoveMetaInterface(metaInterface);
            RemoveFromCache(deletedInterface.Id);
        }

        /// <summary>
        /// Besides removing the implementation, members copied from the interface into the
        /// implementor are taken out. An end without metadata makes this a no-op, whereas
        /// OnImplementationAdded throws in that case.
        /// </summary>
        public void OnImplementationDeleted(Implementation implementation)
        {
            DomainType dslClass = implementation.Implementor;
            MetaPersistentType implementor = GetPersistentTypeForClass(dslClass);
            Interface dslInterface = implementation.Implement;
            MetaInterface implement = GetPersistentInterfaceForInterface(dslInterface);

            if (implement == null || implementor == null)
                return;

            Worker.RemoveInterfaceImplmenetation(implementor, implement);
            InheritanceWorker.RemoveHorizontalBaseClassMembersFromDerivations(implement, new List<MetaPersistentType>() { implementor }, Worker);
        }

        /// <summary>
        /// After the implementation is recorded, the interface's members are copied into the
        /// implementing persistent type.
        /// </summary>
        public void OnImplementationAdded(Implementation implementation)
        {
            DomainType dslClass = implementation.Implementor;
            MetaPersistentType implementor = GetPersistentTypeForClass(dslClass);
            Interface dslInterface = implementation.Implement;
            MetaInterface implement = GetPersistentInterfaceForInterface(dslInterface);

            if (implement == null || implementor == null)
                throw new ArgumentException("Implementation endpoints have no match in the OpenAccess Metadata.");

            Worker.AddInterfaceImplmenetation(implementor, implement);
            InheritanceWorker.ImplementMembersFromInterface(implement, implementor, Worker);
        }

        #endregion

        #region Supported primitive types(properties only) methods

        /// <summary>
        /// Returns the shared SupportedPrimitiveTypes instance when there are no user-defined
        /// types. Otherwise it returns a new list with the primitives first and user-defined types
        /// added without duplicates.
        /// </summary>
        public List<Type> GetSupportedPrimitiveTypes()
        {
            if (MetaModel.UserDefinedTypes.Count == 0)
                return SupportedPrimitiveTypes;

            IList<Type> udtTypes = GetUserDefinedTypes();
            return SupportedPrimitiveTypes.Union(udtTypes).ToList();
        }

        /// <summary>
        /// Each user-defined type is loaded by assembly-qualified name. Entries with a blank name,
        /// or names Type.GetType cannot resolve, are left out. ResolveType calls this on every
        /// primitive miss, so the loading is retried each time.
        /// </summary>
        private IList<Type> GetUserDefinedTypes()
        {
            List<Type> types = new List<Type>();

            if (MetaModel.UserDefinedTypes.Count > 0)
            {
                foreach (var metaUdtType in MetaModel.UserDefinedTypes)
                {
                    if (!string.IsNullOrEmpty(metaUdtType.AssemblyQualifiedName))
                    {
                        Type udtType = Type.GetType(metaUdtType.AssemblyQualifiedName);

                        if (udtType != null)
                        {
                            types.Add(udtType);
                        }
                    }
                }
            }

            return types;
        }

        #endregion

        #region Identity methods

        /// <summary>
        /// Sets the key generator by enum cast. None also clears the key-generator member on both
        /// sides. For sequential identity with one id member, only DatabaseServerCalculated marks
        /// its column as backend-calculated, and any mechanism except None makes that member the
        /// key generator. Compound identity recomputes the backend flags around the current
        /// key-generator member.
        /// </summary>
        internal void SynchronizeMetaTypeIdentity(DomainClass changedClass, MetaPersistentType persistentType, IdentityMechanism identityMechanism)
        {
            if (changedClass == null || persistentType == null)
                return;

            persistentType.KeyGeneratorName = (KeyGenerator)identityMechanism;

            if(identityMechanism == IdentityMechanism.None)
            {
                using (Transaction t = changedClass.DomainModel.Store.TransactionManager.BeginTransaction())
                {
                    changedClass.IdentityMechanismMember = string.Empty;
                    t.Commit();
                }

                persistentType.KeyGeneratorMember = null;
            }

            if (persistentType.IdentityType == IdentityType.Sequential)
            {
                List<MetaPrimitiveMember> idMembers = MetadataWorker.GetIdentityMembers(persistentType);
                if (idMembers.Count == 1)
                {
                    if (idMembers[0].Column != null)
                    {
                        if (identityMechanism == IdentityMechanism.DatabaseServerCalculated)
                            idMembers[0].Column.IsBackendCalculated = true;
                        else
                            idMembers[0].Column.IsBackendCalculated = false;
                    }
                    
                    if (identityMechanism != IdentityMechanism.None)
                    {
                        using (Transaction t = changedClass.DomainModel.Store.TransactionManager.BeginTransaction())
                        {
                            // Set the new identity mechanism
                            changedClass.IdentityMechanismMember = idMembers[0].PropertyName;
                            t.Commit();
                        }

                        persistentType.KeyGeneratorMember = idMembers[0];
                    }
                }
            }
            else if (persistentType.IdentityType == IdentityType.Compound)
            {
                SynchronizeTableBackendCalculatedIds(persistentType, persistentType.KeyGeneratorMember);
            }
        }

        /// <summary>
        /// Looks for an identity member with the given property name. If there is none and exactly
        /// one identity member remains, that one is used and written back to the class. Otherwise
        /// the class's member name is blanked. The metadata key-generator member, possibly null,
        /// and the column flags follow.
        /// </summary>
        internal void SynchronizeMetaTypeIdentityMember(DomainClass changedClass, MetaPersistentType persistentType, string identityMechanismMemberName)
        {
            if (changedClass == null || persistentType == null)
                return;

            List<MetaPrimitiveMember> idMembers = MetadataWorker.GetIdentityMembers(persistentType);
            MetaPrimitiveMember keyGeneratorMember = idMembers.FirstOrDefault(m => m.PropertyName == identityMechanismMemberName);
            
            // The id member has been removed - unset the new identity mechanism
            if (keyGeneratorMember == null)
            {
                string newIdentityMechanismMember = string.Empty;
                if (idMembers.Count == 1)
                {
                    // If only one field remains part of the identity - automatically update the identity mechanism in the diagram
                    keyGeneratorMember = idMembers[0];
                    newIdentityMechanismMember = keyGeneratorMember.PropertyName;
                }

                using (Transaction t = changedClass.DomainModel.Store.TransactionManager.BeginTransaction())
                {
                    changedClass.IdentityMechanismMember = newIdentityMechanismMember;
                    t.Commit();
                }
            }

            persistentType.KeyGeneratorMember = keyGeneratorMember;
            SynchronizeTableBackendCalculatedIds(persistentType, keyGeneratorMember);
        }

        /// <summary>
        /// Clears the backend-calculated flag on every identity column, then sets it only on
        /// idMember and only for DatabaseServerCalculated. For example, ids A and B with idMember B
        /// give A false and B true.
        /// </summary>
        internal void SynchronizeTableBackendCalculatedIds(MetaPersistentType persistentType, MetaPrimitiveMember idMember)
        {
            if (persistentType == null)
                return;

            IdentityMechanism identityMechanism = (IdentityMechanism)persistentType.KeyGeneratorName;

            List<MetaPrimitiveMember> idMembers = MetadataWorker.GetIdentityMembers(persistentType);
            foreach (var member in idMembers)
            {
                if (member.Column != null)
                    member.Column.IsBackendCalculated = false;
            }

            if (identityMechanism == IdentityMechanism.DatabaseServerCalculated && idMember != null && idMember.Column != null)
            {
                idMember.Column.IsBackendCalculated = true;
            }
        }

        /// <summary>
        /// None, Changed and All reset the class's concurrency member to "(AUTO)" in a transaction.
        /// Backend and any other value leave it unchanged.
        /// </summary>
        internal void SetVersionmemberBasedOnConcurrencyControlStrategy(DomainClass changedClass, ConcurrencyMode concurrency)
        {
            switch (concurrency)
            {
                case ConcurrencyMode.None:
                case ConcurrencyMode.Changed:
                case ConcurrencyMode.All:
                    using (Transaction t = this.DslModel.Store.TransactionManager.BeginTransaction())
                    {
                        changedClass.ConcurrencyMember = "(AUTO)";
                        t.Commit();
                    }
                    break;
                case ConcurrencyMode.Backend:
                    break;
                default:
                    break;
            }
        }

        internal Type ResolveType(string typeName)
        {
            return ResolveType(typeName, false);
        }

        /// <summary>
        /// Resolution order: Type.Name among the primitives, then among user-defined types, then
        /// the alias table, then Type.GetType, and finally a ComposableType built from the name. A
        /// blank name gives null. Only value types are wrapped when nullable: "int" with nullable
        /// true gives Nullable&lt;Int32&gt;, while "String" stays String.
        /// </summary>
        internal Type ResolveType(string typeName, bool nullable)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;

            Type type = SupportedPrimitiveTypes.FirstOrDefault(t => t.Name == typeName);

            if (type == null)
            {
                IList<Type> userDefinedTypes = GetUserDefinedTypes();
                type = userDefinedTypes.FirstOrDefault(t => t.Name == typeName);
            }

            if (type == null)
            {
                if (supportedTypesShortNames.ContainsKey(typeName))
                {
                    type = supportedTypesShortNames[typeName];
                }
                else
                {
                    type = Type.GetType(typeName);

                    if (type == null)
                        return new ComposableType(typeName);
                }
            }

            if (nullable && type.IsValueType)
            {
                type = typeof(Nullable<>).MakeGenericType(type);
            }

            return type;
        }

        #endregion

        /// <summary>
        /// Pairs the two sides by copying the DSL element's Id onto the metadata item. Does nothing
        /// if either is null.
        /// </summary>
        internal void SetIdForMetaItem(ModelElement dslElement, MetaItem item)
        {
            if (dslElement == null || item == null)
                return;

            item.Id = dslElement.Id;
        }

        /// <summary>
        /// Sets only the DSL source multiplicity, from the association's source end, in its own
        /// transaction, using the same mapping as ConvertOAToDslMultiplicity. The association must
        /// have a source end.
        /// </summary>
        internal void SetMultiplicityForAssociation(MetaAssociation newAssociation, Association addedAssociation)
        {
            MetaNavigationMember masterMember = newAssociation.SourceEnd;
            using (Transaction t = dslModel.Store.TransactionManager.BeginTransaction())
            {
                Multiplicity multiplicity = Multiplicity.ZeroMany;
                switch (masterMember.Multiplicity)
                {
                    case Telerik.OpenAccess.Metadata.Multiplicity.ZeroOne:
                        multiplicity = Multiplicity.ZeroOne;
                        break;
                    case Telerik.OpenAccess.Metadata.Multiplicity.ExactlyOne:
                        multiplicity = Multiplicity.One;
                        break;
                    case Telerik.OpenAccess.Metadata.Multiplicity.Many:
                    default:
                        multiplicity = Multiplicity.ZeroMany;
                        break;
                }

                addedAssociation.SourceMultiplicity = multiplicity;
                t.Commit();
            }
        }

        #region Inheritance

        /// <summary>
        /// For each derived class not yet implementing every property of the interface, adds
        /// implemented copies of all of them. Under horizontal inheritance the same is done for
        /// that class's inheritors. Each element of derivations is cast to DomainClass, so a
        /// non-class element throws InvalidCastException. The schema explorer is refreshed at every
        /// recursion level.
        /// </summary>
        public void ImplementPropertiesFromInterface(Interface @interface, IList<DomainType> derivations)
        {
            if (@interface == null || derivations == null)
                return;

            foreach (DomainClass derivation in derivations)
            {
                if (!IsInterfaceImplemented(@interface, derivation))
                {
                    foreach (var property in @interface.Properties)
                    {
                        ImplementDslProperty(property, derivation);
                    }
                }

                MetaPersistentType derivationType = GetPersistentTypeForClass(derivation);
                if (derivationType != null && derivationType.InheritanceStrategy == InheritanceStrategy.Horizontal)
                {
                    ImplementPropertiesFromInterface(@interface, derivation.Inheritors);
                }
            }

            RefreshSchemaExplorer();
        }

        /// <summary>
        /// Copies the base class's properties into each derivation that lacks them, and recurses
        /// into inheritors under horizontal inheritance. The base's interfaces are then applied to
        /// the same derivations, and the method recurses upward to the base's own base class. That
        /// step ends at the null check once BaseType is not a DomainClass, so grandparent
        /// properties reach the derivations too.
        /// </summary>
        public void ImplementPropertiesFromMetaClass(DomainClass baseClass, IList<DomainType> derivations)
        {
            if (baseClass == null || derivations == null)
                return;

            foreach (DomainClass derivation in derivations)
            {
                if (!IsBaseTypeImplemented(baseClass, derivation))
                {
                    foreach (var property in baseClass.Properties)
                    {
                        ImplementDslProperty(property, derivation);
                    }

                    // Recursively implement any base class properties.
                    MetaPersistentType derivationType = GetPersistentTypeForClass(derivation);
                    if (derivationType != null && derivationType.InheritanceStrategy == InheritanceStrategy.Horizontal)
                    {
                        ImplementPropertiesFromMetaClass(baseClass, derivation.Inheritors);
                    }
                }
            }

            // And do the same for each implemented interface.
            foreach (Interface @interface in baseClass.Implements)
            {
                ImplementPropertiesFromInterface(@interface, derivations);
            }

            ImplementPropertiesFromMetaClass(baseClass.BaseType as DomainClass, derivations);
        }

        /// <summary>
        /// Counts the derivation's implemented properties whose provider name equals the base's
        /// name. The base counts as implemented when that count equals its property count. For
        /// example, 3 base properties and 3 matching entries give true. A base with no properties
        /// is always implemented, and a non-class derivation never is.
        /// </summary>
        internal bool IsBaseTypeImplemented(DomainType baseType, DomainType derivation)
        {
            int properties = baseType.Properties.Count;
            int found = 0;

            DomainClass derivationClass = derivation as DomainClass;
            if (derivationClass == null)
                return false;

            foreach (ImplementedProperty implementedProperty in derivationClass.ImplementedProperties)
            {
                if (implementedProperty.ProvidingTypeName == baseType.Name)
                    found++;
            }

            return properties == found;
        }

        /// <summary>
        /// Same name-count rule as IsBaseTypeImplemented, applied to an interface's properties.
        /// </summary>
        internal bool IsInterfaceImplemented(Interface baseType, DomainType domainType)
        {
            DomainClass derivation = domainType as DomainClass;
            if (derivation == null)
                return false;

            int properties = baseType.Properties.Count;
            int found = 0;

            foreach (ImplementedProperty implementedProperty in derivation.ImplementedProperties)
            {
                if (implementedProperty.ProvidingTypeName == baseType.Name)
                    found++;
            }

            return properties == found;
        }

        private void ImplementDslProperty(Property property, DomainClass implementor)
        {
            ImplementedProperty dshImplProperty = ImplementProperty(property);
            implementor.ImplementedProperties.Add(dshImplProperty);
        }

        /// <summary>
        /// Pairs each implemented property provided by baseType with the derivation's metadata
        /// member that has the same property name and whose definition type is the base's full
        /// name. This repeats down the inheritors and up the base chain until BaseType is null.
        /// Derivations must have persistent types, because their members are read without a null
        /// check.
        /// </summary>
        public void SynchronizeGuidsForNewImplementedMembers(DomainType baseType, IList<DomainType> derivations)
        {
            if (baseType == null || derivations == null)
                return;

            MetaPersistentType baseTypeMetaClass = GetPersistentTypeForClass(baseType);

            foreach (DomainClass derivation in derivations)
            {
                MetaPersistentType derivationMetaClass = GetPersistentTypeForClass(derivation);

                foreach (ImplementedProperty implementedProperty in derivation.ImplementedProperties)
                {
                    if (implementedProperty.ProvidingTypeName == baseType.Name)
                    {
                        foreach (var memeber in derivationMetaClass.Members)
                        {
                            if (memeber.MemberDefinitionType == baseTypeMetaClass.FullName && memeber.PropertyName == implementedProperty.Name)
                            {
                                SetIdForMetaItem(implementedProperty, memeber);
                            }
                        }
                    }
                }

                SynchronizeGuidsForNewImplementedMembers(baseType, derivation.Inheritors);
            }

            SynchronizeGuidsForNewImplementedMembers(baseType.BaseType, derivations);
        }

        /// <summary>
        /// Walks each derivation's implemented properties backwards, so RemoveAt never shifts an
        /// index still to be visited. For example, with 4 entries, removing index 2 leaves 0 and 1
        /// in place. Then inheritors, the base's interfaces and the base's own base are handled the
        /// same way.
        /// </summary>
        public void RemoveImplementedPropertiesFromBaseClass(DomainClass baseClass, IList<DomainType> derivations)
        {
            if (baseClass == null)
                return;

            foreach (DomainClass derivation in derivations)
            {
                int count = derivation.ImplementedProperties.Count;
                for (int i = count - 1; i > -1; i--)
                {
                    ImplementedProperty current = derivation.ImplementedProperties[i];
                    if (current.ProvidingTypeName == baseClass.Name)
                    {
                        derivation.ImplementedProperties.RemoveAt(i);
                    }
                }

                RemoveImplementedPropertiesFromBaseClass(baseClass, derivation.Inheritors);
            }

            foreach (Interface @interface in baseClass.Implements)
            {
                RemoveImplementedPropertiesFromInterface(@interface, derivations);
            }

            RemoveImplementedPropertiesFromBaseClass(baseClass.BaseType as DomainClass, derivations);
        }

        /// <summary>
        /// Removes the implemented properties whose provider name matches the interface, throughout
        /// the inheritor tree.
        /// </summary>
        public void RemoveImplementedPropertiesFromInterface(Interface baseType, IList<DomainType> derivations)
        {
            if (baseType == null)
                return;

            foreach (DomainClass derivation in derivations)
            {
                int count = derivation.ImplementedProperties.Count;
                for (int i = count - 1; i > -1; i--)
                {
                    ImplementedProperty current = derivation.ImplementedProperties[i];
                    if (current.ProvidingTypeName == baseType.Name)
                    {
                        derivation.ImplementedProperties.RemoveAt(i);
                    }
                }

                RemoveImplementedPropertiesFromInterface(baseType, derivation.Inheritors);
            }

            RefreshSchemaExplorer();
        }

        /// <summary>
        /// Creates the implemented copy with the name, type, identity and provider name, but does
        /// not attach it. The caller adds it to a class.
        /// </summary>
        internal ImplementedProperty ImplementProperty(Property property)
        {
            ImplementedProperty implementedProperty = new ImplementedProperty(dslModel.Store);
            implementedProperty.Name = property.Name;
            implementedProperty.Type = property.Type;
            implementedProperty.Identity = property.Identity;

            if (property.DomainType != null)
                implementedProperty.ProvidingTypeName = property.DomainType.Name;

            return implementedProperty;
        }

        /// <summary>
        /// Converts the inheritor list to DomainTypes and rewrites every ProvidingTypeName equal to
        /// oldValue throughout the inheritor tree.
        /// </summary>
        internal void ApplyRenamingOfProviderType(DomainType changedType, IList<DomainClass> derivations, string oldValue)
        {
            IList<DomainType> derivationsSubset = derivations.OfType<DomainType>().ToList();
            ApplyRenamingOfProviderType(changedType, derivationsSubset, oldValue);
        }

        private void ApplyRenamingOfProviderType(DomainType changedType, IList<DomainType> derivations, string oldValue)
        {
            foreach (DomainClass derivation in derivations)
            {
                foreach (ImplementedProperty property in derivation.ImplementedProperties)
                {
                    if (property.ProvidingTypeName == oldValue)
                        property.ProvidingTypeName = changedType.Name;
                }

                ApplyRenamingOfProviderType(changedType, derivation.Inheritors, oldValue);
            }
        }

        #endregion

        #region Import specific methods

        /// <summary>
        /// Import path for one table: join tables are skipped. The persistent type is created with
        /// the constraints of and toward the table, plus join-table associations. Only then is the
        /// DSL class added, because the relations and incoming navigation members look classes up
        /// by Id. Listeners are told last.
        /// </summary>
        public static void AddNewPersistentTypeForTable(MetaTable table, DomainModel model)
        {
            if (table == null || model == null || table.IsJoinTable)
                return;

            DslBridge bridge = model.Bridge;
            MetaPersistentType persistentType = MetaClassUpdateHandler.AddNewPersistentType(table, bridge);
            MetaClassUpdateHandler.AddConstraintsForNewTable(table, bridge);
            MetaClassUpdateHandler.AddConstraintsPointingToTheNewTable(table, bridge);
            MetaClassUpdateHandler.AddJoinTableAssociationsPointingToAClass(persistentType, bridge, model.Store);
            bridge.AddPersistentType(persistentType);
            bridge.AddRelationsForPersistentType(persistentType);
            bridge.AddMetaPropertiesForNavigationMembersPointingToAClass(persistentType);
            bridge.OnPersistentTypeAdded(persistentType);
        }

        /// <summary>
        /// For each navigation member with an association, takes the opposite end and keeps it when
        /// another type declares it. Self-referencing associations are therefore excluded. A null
        /// type gives an empty list.
        /// </summary>
        internal static IList<MetaNavigationMember> NavigationMembersPointingToAClass(MetaPersistentType persistentType)
        {
            IList<MetaNavigationMember> navigationMembersList = new List<MetaNavigationMember>();

            if (persistentType == null)
                return navigationMembersList;

            foreach (var member in persistentType.Members)
            {
                MetaNavigationMember navigationMember = member as MetaNavigationMember;

                if (navigationMember != null && navigationMember.Association != null)
                {
                    MetaNavigationMember oppositeMember = navigationMember.GetOppositeMember();

                    if (oppositeMember.DeclaringType != persistentType)
                    {
                        navigationMembersList.Add(oppositeMember);
                    }
                }
            }

            return navigationMembersList;
        }

        /// <summary>
        /// Adds a DSL navigational property to the class that declares the member. It does nothing
        /// when the member, its declaring type or that type's class is missing.
        /// </summary>
        internal static void AddMetaPropertyForNavigationMember(MetaNavigationMember navigationMember, DomainModel model)
        {
            if (navigationMember == null || navigationMember.DeclaringType == null)
                return;

            DomainClass domainClass = GetClassForPersistentType(navigationMember.DeclaringType, model);

            if (domainClass == null)
                return;

            AddPropertyForMetaMember(domainClass, navigationMember);
        }

        /// <summary>
        /// Adds, in one transaction, the associations whose master end sits on another class and
        /// points at this one. AddAssociation skips any that are already in the DSL.
        /// </summary>
        internal void AddMetaPropertiesForNavigationMembersPointingToAClass(MetaPersistentType persistentType)
        {
            IList<MetaNavigationMember> navigationMembersList = NavigationMembersPointingToAClass(persistentType);

            if (navigationMembersList == null || navigationMembersList.Count == 0)
                return;

            using (Transaction t = DslModel.Store.TransactionManager.BeginTransaction())
            {
                foreach (MetaNavigationMember navigationMember in navigationMembersList)
                {
                    if (navigationMember.Master)
                    {
                        AddAssociation(navigationMember.Association);
                    }
                }

                t.Commit();
            }
        }

        #endregion

        #region Update methods
        /// <summary>
        /// Refreshes the DSL type name of each association end that is paired with a Property. A
        /// missing end yields a null lookup and is skipped.
        /// </summary>
        public void UpdateDSLMemberTypes(MetaAssociation association)
        {
            if (association == null)
                return;

            Property sourceProperty = GetPropertyForMetaMember(association.SourceEnd);

            if (sourceProperty != null)
            {
                sourceProperty.Type = MetaPropertyUpdateHandler.GetMemberTypeName(association.SourceEnd);
            }

            Property targetProperty = GetPropertyForMetaMember(association.TargetEnd);

            if (targetProperty != null)
            {
                targetProperty.Type = MetaPropertyUpdateHandler.GetMemberTypeName(association.TargetEnd);
            }
        }

        /// <summary>
        /// Brings an existing link in line with its metadata: both endpoints, then the name, then
        /// both multiplicities. The multiplicities use the same fallback as AddAssociation for
        /// missing ends, so the ZeroOne initial values are always overwritten.
        /// </summary>
        public void UpdateAssociation(Association dslAssociation, MetaAssociation metaAssociation)
        {
            if (metaAssociation == null || dslAssociation == null)
                return;

            MetaNavigationMember sourceEnd = metaAssociation.SourceEnd;
            MetaNavigationMember targetEnd = metaAssociation.TargetEnd;

            SynchronizeAssociationEndpoint(sourceEnd, dslAssociation, true);
            SynchronizeAssociationEndpoint(targetEnd, dslAssociation, false);

            dslAssociation.Name = metaAssociation.Name;

            Multiplicity sourceMultiplicity = Multiplicity.ZeroOne;
            Multiplicity targetMultiplicity = Multiplicity.ZeroOne;

            if (sourceEnd != null)
            {
                sourceMultiplicity = ConvertOAToDslMultiplicity(sourceEnd.Multiplicity);
            }
            else
            {
                sourceMultiplicity = CalculateMultiplicityBasedOnAssociationType(metaAssociation, true);
            }

            if (targetEnd != null)
            {
                targetMultiplicity = ConvertOAToDslMultiplicity(targetEnd.Multiplicity);
            }
            else
            {
                targetMultiplicity = CalculateMultiplicityBasedOnAssociationType(metaAssociation, false);
            }

            dslAssociation.SourceMultiplicity = sourceMultiplicity;
            dslAssociation.TargetMultiplicity = targetMultiplicity;
        }

        /// <summary>
        /// Foreign-key associations give ZeroOne on the source side, and on the target side ZeroOne
        /// for OneToOne or ZeroMany otherwise. Every other association kind, such as a join table,
        /// gives ZeroMany.
        /// </summary>
        private Multiplicity CalculateMultiplicityBasedOnAssociationType(MetaAssociation metaAssociation, bool source)
        {
            if (metaAssociation is MetaForeignKeyAssociation)
            {
                if (source || metaAssociation.AssociationType == AssociationType.OneToOne)
                {
                    return Multiplicity.ZeroOne;
                }
                else
                {
                    return Multiplicity.ZeroMany;
                }
            }
            else
            {
                return Multiplicity.ZeroMany;
            }
        }

        /// <summary>
        /// A missing metadata end removes the DSL end. A missing DSL property is created on the
        /// owning class for that side. Otherwise the existing property is refreshed in place.
        /// </summary>
        private void SynchronizeAssociationEndpoint(MetaNavigationMember metaNavigationMember, Association dslAssociation, bool sourceEndpoint)
        {
            if (dslAssociation == null)
                return;

            if (metaNavigationMember == null)
            {
                RemoveAssociationEndPoint(dslAssociation, sourceEndpoint);
                return;
            }

            NavigationalProperty dslProperty = sourceEndpoint ? dslAssociation.SourceNavigationalProperty : dslAssociation.TargetNavigationalProperty;

            if (dslProperty == null)
            {
                if (sourceEndpoint)
                    dslAssociation.SourceNavigationalProperty = AddNavigationalProperty(dslAssociation.Source.NavigationalProperties, metaNavigationMember);
                else
                    dslAssociation.TargetNavigationalProperty = AddNavigationalProperty(dslAssociation.Target.NavigationalProperties, metaNavigationMember);
            }
            else
            {
                UpdateNavigationalProperty(metaNavigationMember, dslProperty);
            }
        }

        /// <summary>
        /// The new property is paired with the metadata member by Id inside
        /// GetPropertyForNavigationMember before it joins the class's collection.
        /// </summary>
        private NavigationalProperty AddNavigationalProperty(LinkedElementCollection<NavigationalProperty> navigationalProperties, MetaNavigationMember metaNavigationMember)
        {
            NavigationalProperty dslProperty = GetPropertyForNavigationMember(metaNavigationMember, dslModel.Store);
            navigationalProperties.Add(dslProperty);
            return dslProperty;
        }

        /// <summary>
        /// Clears the association's reference before detaching the property from its class. An end
        /// that has no property is left alone.
        /// </summary>
        private void RemoveAssociationEndPoint(Association dslAssociation, bool sourceEndpoint)
        {
            NavigationalProperty navProperty = sourceEndpoint ? dslAssociation.SourceNavigationalProperty : dslAssociation.TargetNavigationalProperty;

            if (navProperty == null)
                return;

            if (sourceEndpoint)
            {
                dslAssociation.SourceNavigationalProperty = null;
                dslAssociation.Source.NavigationalProperties.Remove(navProperty);
            }
            else
            {
                dslAssociation.TargetNavigationalProperty = null;
                dslAssociation.Target.NavigationalProperties.Remove(navProperty);
            }
        }

        /// <summary>
        /// Refreshes the navigation-specific flags and then the attributes common to all members.
        /// </summary>
        private static void UpdateNavigationalProperty(MetaNavigationMember metaNavigationMember, NavigationalProperty dslProperty)
        {
            if (dslProperty == null || metaNavigationMember == null)
                return;

            dslProperty.IsDependent = metaNavigationMember.IsDependent;
            dslProperty.IsManaged = metaNavigationMember.IsManaged;

            UpdateMemberProperties(metaNavigationMember, dslProperty);
        }

        #endregion

        #region Proxy side specific methods

        /// <summary>
        /// Registers every type's moniker and records each type, property, navigational property,
        /// implemented property and association in the Store's lookup tables. Keys combine the
        /// element's name, an empty string and its Id. Every type that is not an Interface is cast
        /// to DomainClass.
        /// </summary>
        private void InitializeModelProxyMetadataSide(DomainModel modelRoot)
        {
            LookupTable<MetaPersistentType> metaTypesTable = modelRoot.Bridge.Store.GetLookupTable<MetaPersistentType>();
            LookupTable<MetaInterface> metaInterfaceTable = modelRoot.Bridge.Store.GetLookupTable<MetaInterface>();
            LookupTable<MetaPrimitiveMember> metaPrimitiveMemberTable = modelRoot.Bridge.Store.GetLookupTable<MetaPrimitiveMember>();
            LookupTable<MetaNavigationMember> metaNavigationMemberTable = modelRoot.Bridge.Store.GetLookupTable<MetaNavigationMember>();
            LookupTable<MetaPrimitiveMember> metaImplementedMemberTable = modelRoot.Bridge.Store.GetLookupTable<MetaPrimitiveMember>();
            LookupTable<MetaAssociation> metaAssociationTable = modelRoot.Bridge.Store.GetLookupTable<MetaAssociation>();

            foreach (var domainType in modelRoot.Types)
            {
                var key = new MonikerKey(domainType.Name, string.Empty, domainType.Id);

                if (domainType is Interface)
                {
                    Interface i = (Interface)domainType;
                    i.DomainMoniker.Register();
                    MetaInterface persistentInterface = GetPersistentInterfaceForInterface(i);

                    if (persistentInterface != null)
                    {
                        metaInterfaceTable.Add(key, persistentInterface);

                        InitializeTypeProperties(metaPrimitiveMemberTable, domainType.Properties, persistentInterface);
                    }
                }
                else
                {
                    DomainClass domainClass = (DomainClass)domainType;
                    domainClass.DomainMoniker.Register();
                    MetaPersistentType metaType = GetPersistentTypeForClass(domainClass);

                    if (metaType != null)
                    {

                        metaTypesTable.Add(key, metaType);

                        InitializeTypeProperties(metaPrimitiveMemberTable, domainType.Properties, metaType);
                        InitializeTypeNavigation(metaNavigationMemberTable, ((DomainClass)domainType).NavigationalProperties, metaType);
                        InitializeImplementations(metaImplementedMemberTable, ((DomainClass)domainType).ImplementedProperties, metaType);
                        InitializeAssociations(metaAssociationTable, (DomainClass)domainType, metaType);
                    }
                } 
            }
        }

        /// <summary>
        /// Collects the links where the class is either end, so an association between two classes
        /// is reached from both its source and its target class.
        /// </summary>
        private void InitializeAssociations(LookupTable<MetaAssociation> metaAssociationTable, DomainClass domainClass, MetaPersistentType persistentType)
        {
            List<Association> associations = new List<Association>();

            associations.AddRange(Association.GetLinksToSources(domainClass));
            associations.AddRange(Association.GetLinksToTargets(domainClass));

            foreach (var assoc in associations)
            {
                var key = new MonikerKey(assoc.Name, string.Empty, assoc.Id);
                var metaAssoc = this.GetMetaAssociationForAssociation(assoc);
                metaAssociationTable.Add(key, metaAssoc);
            }
        }

        /// <summary>
        /// Each implemented property is stored with the primitive member found among the
        /// implementing type's members, or null when it has no pair.
        /// </summary>
        private void InitializeImplementations(LookupTable<MetaPrimitiveMember> metaImplementedMemberTable, LinkedElementCollection<ImplementedProperty> linkedElementCollection, MetaPersistentType metaType)
        {
            foreach (ImplementedProperty property in linkedElementCollection)
            {
                var key = new MonikerKey(property.Name, string.Empty, property.Id);
                var metaPrimitive = this.GetMetaMemberForImplementedProperty(property) as MetaPrimitiveMember;
                metaImplementedMemberTable.Add(key, metaPrimitive);
            }
        }

        /// <summary>
        /// Navigational properties are resolved through their own DomainClass, not through the
        /// metaType argument.
        /// </summary>
        private void InitializeTypeNavigation(
            LookupTable<MetaNavigationMember> metaNavigationMemberTable, LinkedElementCollection<NavigationalProperty> linkedElementCollection, MetaPersistentType metaType)
        {
            foreach (NavigationalProperty property in linkedElementCollection)
            {
                var key = new MonikerKey(property.Name, string.Empty, property.Id);
                var metaNavigation = this.GetMetaMemberForNavigationalProperty(property);
                metaNavigationMemberTable.Add(key, metaNavigation);
            }
        }

        /// <summary>
        /// Each property is stored with the primitive member found for it, or null when it is
        /// unpaired or not primitive.
        /// </summary>
        private void InitializeTypeProperties(LookupTable<MetaPrimitiveMember> metaPrimitiveMemberTable, LinkedElementCollection<Property> linkedElementCollection, MetaType metaType)
        {
            foreach (Property prop in linkedElementCollection)
            {
                var key = new MonikerKey(prop.Name, string.Empty, prop.Id);
                var metaPrimitive = GetMetaMemberForProperty(prop) as MetaPrimitiveMember;
                metaPrimitiveMemberTable.Add(key, metaPrimitive);
            }
        }

        #endregion

        /// <summary>
        /// Are we in a top-level serialization transaction?  We take this to mean either Load (doc data) or Merge (e.g. external project file changed).
        /// This is provided as a convenience for use in other, non-serialization, code.
        /// </summary>
        public bool InSerializationTransaction
        {
            [DebuggerStepThrough]
            get
            {
                // Returns false when there is no model or no open transaction. Otherwise a
                // serializing transaction anywhere up the parent chain counts.
                Transaction current = null;

                if (this.DslModel != null)
                {
                    current = DslModel.Store.TransactionManager.CurrentTransaction;
                    while (current != null)
                    {
                        if (current.IsSerializing)
                            return true;
                        current = current.Parent;
                    }
                }

                return false;
            }
        }

        #region Event handlers (DomainClass, Interface, Association, Property, DomainModel)

        /// <summary>
        /// Lets ChangeEventHandlers run the same subscription list for both adding and removing, so
        /// the two stay symmetric.
        /// </summary>
        private delegate void EventSubscriptionDelegate(ElementEventManager eventManager, DomainClassInfo classInfo, Delegate handler);

        /// <summary>
        /// Every subscription is made against DslModel.Store, so a model is required. Calling this
        /// twice without RemoveEventHandlers in between subscribes each handler twice.
        /// </summary>
        public void AddEventHandlers()
        {
            ChangeEventHandlers(new EventSubscriptionDelegate(AddEventHandler), DslModel.Store);
        }

        public void RemoveEventHandlers()
        {
            ChangeEventHandlers(new EventSubscriptionDelegate(RemoveEventHandler), DslModel.Store);
        }

        /// <summary>
        /// Add or remove event handlers for defined elements.
        /// </summary>
        private void ChangeEventHandlers(EventSubscriptionDelegate eventSubscriptionHandler, Store store)
        {
            DomainDataDirectory domainDataDirectory = store.DomainDataDirectory;
            EventManagerDirectory eventManagerDirectory = store.EventManagerDirectory;

            // Attach to the changes in DomainClasses (MetaPersistentType).
            DomainClassInfo domainClass = domainDataDirectory.FindDomainClass(typeof(DomainClass));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, domainClass, new EventHandler<ElementAddedEventArgs>(OnDomainClassAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, domainClass, new EventHandler<ElementPropertyChangedEventArgs>(OnDomainClassPropertyChanged));

            // Attach to Associations.
            DomainClassInfo association = domainDataDirectory.FindDomainClass(typeof(Association));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, association, new EventHandler<ElementAddedEventArgs>(OnAssociationAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, association, new EventHandler<ElementDeletedEventArgs>(OnAssociationDeleted));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, association, new EventHandler<ElementPropertyChangedEventArgs>(OnAssociationPropertyChanged));

            // Attach to Interfaces.
            DomainClassInfo interfaceClassInfo = domainDataDirectory.FindDomainClass(typeof(Interface));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, interfaceClassInfo, new EventHandler<ElementAddedEventArgs>(OnInterfaceAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, interfaceClassInfo, new EventHandler<ElementPropertyChangedEventArgs>(OnInterfacePropertyChanged));

            // Should be called for both deleted DomainClass and Interface.
            DomainClassInfo domainModelPropertyInfo = domainDataDirectory.FindDomainRelationship(typeof(DomainModelHasTypes));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, domainModelPropertyInfo, new EventHandler<ElementDeletedEventArgs>(OnDomainTypeDeleted));

            // Attach to inheritances.
            DomainClassInfo inheritance = domainDataDirectory.FindDomainClass(typeof(Inheritance));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, inheritance, new EventHandler<ElementAddedEventArgs>(OnInheritanceAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, inheritance, new EventHandler<ElementDeletedEventArgs>(OnInheritanceDeleted));

            // Attach to Implementations.
            DomainClassInfo implementation = domainDataDirectory.FindDomainClass(typeof(Implementation));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, implementation, new EventHandler<ElementAddedEventArgs>(OnImplementationAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, implementation, new EventHandler<ElementDeletedEventArgs>(OnImplementationDeleted));

            DomainClassInfo propertyInfo = domainDataDirectory.FindDomainClass(typeof(Property));
            DomainClassInfo domainTypeHasProperty = domainDataDirectory.FindDomainRelationship(typeof(DomainTypeHasProperties));
            eventSubscriptionHandler(eventManagerDirectory.ElementAdded, domainTypeHasProperty, new EventHandler<ElementAddedEventArgs>(OnPropertyAdded));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, domainTypeHasProperty, new EventHandler<ElementDeletedEventArgs>(OnPropertyDeleted));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, propertyInfo, new EventHandler<ElementPropertyChangedEventArgs>(OnPropertyChanged));

            DomainClassInfo navigation = domainDataDirectory.FindDomainClass(typeof(NavigationalProperty));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, navigation, new EventHandler<ElementPropertyChangedEventArgs>(OnNavigationalPropertyChanged));

            DomainClassInfo implementedPropertyInfo = domainDataDirectory.FindDomainClass(typeof(ImplementedProperty));
            eventSubscriptionHandler(eventManagerDirectory.ElementDeleted, implementedPropertyInfo, new EventHandler<ElementDeletedEventArgs>(OnImplementedPropertyDeleted));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, implementedPropertyInfo, new EventHandler<ElementPropertyChangedEventArgs>(OnImplementedPropertyChanged));

            DomainClassInfo domainModelClass = domainDataDirectory.FindDomainClass(typeof(DomainModel));
            eventSubscriptionHandler(eventManagerDirectory.ElementPropertyChanged, domainModelClass, new EventHandler<ElementPropertyChangedEventArgs>(OnDomainModelPropertyChanged));
        }

        private void AddEventHandler(ElementEventManager eventManager, DomainClassInfo classInfo, Delegate handler)
        {
            eventManager.Add(classInfo, handler);
        }

        private void RemoveEventHandler(ElementEventManager eventManager, DomainClassInfo classInfo, Delegate handler)
        {
            eventManager.Remove(classInfo, handler);
        }

        private void LogElementAdded(ElementAddedEventArgs e)
        {
            NamedElement dslElement = e.ModelElement as NamedElement;
            string elementName = dslElement != null ? dslElement.Name : string.Empty;
        }

        private void LogElementDeleted(ElementDeletedEventArgs e)
        {
            NamedElement dslElement = e.ModelElement as NamedElement;
            string elementName = dslElement != null ? dslElement.Name : string.Empty;
        }

        private void LogElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            NamedElement dslElement = e.ModelElement as NamedElement;
            string elementName = dslElement != null ? dslElement.Name : string.Empty;
        }

        #region DomainClass event handlers

        /// <summary>
        /// DomainClass added event (MetaPersistentType).
        /// </summary>
        private void OnDomainClassAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaClassAdded(e.ModelElement as DomainClass);
            RefreshSchemaExplorer();
        }

        /// <summary>
        /// DomainClass property changed event (MetaPersistentType).
        /// </summary>
        private void OnDomainClassPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaClassPropertyChanged(e.ModelElement as DomainClass, e.DomainProperty, e.NewValue, e.OldValue);
        }

        #endregion

        #region Interface event handlers

        private void OnInterfaceAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnInterfaceAdded(e.ModelElement as Interface);
        }

        #endregion

        #region DomainModel -> DomainType

        /// <summary>
        /// The deleted element is the link, whose Type still names the class or interface. The
        /// interface lookup runs for both kinds: for a class the as-cast yields null, the lookup
        /// returns null, and nothing is removed.
        /// </summary>
        private void OnDomainTypeDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            DomainModelHasTypes domainModelHasType = e.ModelElement as DomainModelHasTypes;
            if (domainModelHasType.Type is DomainClass)
                OnMetaClassDeleted(domainModelHasType.Type as DomainClass);

            OnInterfaceDeleted(domainModelHasType.Type as Interface);
            RefreshSchemaExplorer();
        }

        private void OnInterfacePropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnInterfacePropertyChanged(e.ModelElement as Interface, e.DomainProperty, e.OldValue, e.NewValue);
        }

        #endregion

        #region Association event handlers

        /// <summary>
        /// Association added event.
        /// </summary>
        private void OnAssociationAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnAssociationAdded(e.ModelElement as Association);
        }

        /// <summary>
        /// Association deleted event.
        /// </summary>
        private void OnAssociationDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnAssociationDeleted(e.ModelElement as Association);
        }

        /// <summary>
        /// Association property changed event.
        /// </summary>
        private void OnAssociationPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnAssociationPropertyChanged(e.ModelElement as Association, e.DomainProperty, e.NewValue, e.OldValue);
        }

        #endregion

        #region Inheritance event handlers

        /// <summary>
        /// Inheritance deleted event.
        /// </summary>
        private void OnInheritanceDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnInheritanceDeleted(e.ModelElement as Inheritance);
        }

        /// <summary>
        /// Inheritance added event.
        /// </summary>
        private void OnInheritanceAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnInheritanceAdded(e.ModelElement as Inheritance);
        }
        #endregion

        #region Implementation event handlers

        /// <summary>
        /// Implementation deleted event.
        /// </summary>
        private void OnImplementationDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnImplementationDeleted(e.ModelElement as Implementation);
        }

        /// <summary>
        /// Implementation added event.
        /// </summary>
        private void OnImplementationAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnImplementationAdded(e.ModelElement as Implementation);
        }

        #endregion

        #region Property event handlers

        /// <summary>
        /// Property added event.
        /// </summary>
        private void OnPropertyAdded(object sender, ElementAddedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            bool inUndoRedoOrRollback = DslModel.Store.InUndoRedoOrRollback;

            // The deleted or added link carries both the property and its owning type, and both
            // are handed on.
            DomainTypeHasProperties typeHasProperty = e.ModelElement as DomainTypeHasProperties;
            OnMetaPropertyAdded(typeHasProperty.Property, typeHasProperty.DomainType);
        }

        /// <summary>
        /// Property deleted event.
        /// </summary>
        private void OnPropertyDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            bool inUndoRedoOrRollback = DslModel.Store.InUndoRedoOrRollback;
            DomainTypeHasProperties typeHasProperty = e.ModelElement as DomainTypeHasProperties;
            OnMetaPropertyDeleted(typeHasProperty.Property, typeHasProperty.DomainType);
        }

        /// <summary>
        /// Property property changed event.
        /// </summary>
        private void OnPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaPropertyChanged(e.ModelElement as Property, e.DomainProperty, e.OldValue, e.NewValue);
        }
        #endregion

        #region ImplementedProperty event handlers
        private void OnImplementedPropertyDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            bool inUndoRedoOrRollback = DslModel.Store.InUndoRedoOrRollback;
            // The Implementor is still readable from the deleted element and is passed along,
            // though only the Id is used.
            ImplementedProperty changedProperty = e.ModelElement as ImplementedProperty;
            OnMetaImplementedPropertyDeleted(changedProperty, changedProperty.Implementor);
        }

        /// <summary>
        /// ImplementedProperty Property changed event.
        /// </summary>
        private void OnImplementedPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaImplementedPropertyChanged(e.ModelElement as ImplementedProperty, e.DomainProperty, e.OldValue, e.NewValue);
        }
        #endregion ImplementedProperty event handlers

        #region Navigation mapping
        /// <summary>
        /// NavigationalProperty Property changed event.
        /// </summary>
        private void OnNavigationalPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaNavigationalPropertyChanged(e.ModelElement as NavigationalProperty, e.DomainProperty, e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Navigational deleted event.
        /// </summary>
        private void OnNavigationalPropertyDeleted(object sender, ElementDeletedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            ClassHasNavigationalProperties typeHasProperty = e.ModelElement as ClassHasNavigationalProperties;
            NavigationalProperty property = typeHasProperty.NavigationalProperty;
            DomainClass domainClass = typeHasProperty.DomainClass;
            MetaPersistentType persistentType = GetPersistentTypeForClass(domainClass);
            Telerik.OpenAccess.Metadata.MetaMember member = GetMetaMemberForNavigationalProperty(property, domainClass);
            Worker.RemoveMember(persistentType, member);
            RemoveFromCache(property.Id);
        }
        #endregion Navigation mapping

        #region DomainModel event handlers

        private void OnDomainModelPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
        {
            if (InSerializationTransaction)
            {
                return;
            }

            OnMetaModelPropertyChanged(e.ModelElement as DomainModel, e.DomainProperty, e.NewValue, e.OldValue);
        }
        #endregion
        #endregion

        #region OnMeta*** event hookup functions
        /// <summary>
        /// Drops the cache entry for a DSL Id. Call it whenever the DSL element or its metadata is
        /// deleted, or a later lookup can return a detached item.
        /// </summary>
        public void RemoveFromCache(Guid guid)
        {
            if (metaItemCache != null)
                metaItemCache.Remove(guid);
        }

        public void RemoveFromCache(MetaItem item)
        {
            if (item != null)
            {
                RemoveFromCache(item.Id);
            }
        }

        /// <summary>
        /// Returns true, meaning no loop, when either node is null or the target is not a
        /// DomainType. Otherwise it walks the target's base chain looking for the source.
        /// </summary>
        internal static bool CheckNoGeneralizationLoops(ModelElement sourceNode, ModelElement targetNode)
        {
            HashSet<Guid> nodesChecked = new HashSet<Guid>();
            nodesChecked.Add(sourceNode.Id);
            
            return sourceNode == null || targetNode == null || !(targetNode is DomainType) || CheckNoGeneralizationLoops((DomainType)targetNode, nodesChecked);
        }

        /// <summary>
        /// Fails when a node repeats, that is when the source or an earlier node is reached again.
        /// For example, source A and target B with B.BaseType = A: B is not in {A}, so B is added,
        /// then A is found and the result is false. A chain that ends with a null BaseType gives
        /// true.
        /// </summary>
        private static bool CheckNoGeneralizationLoops(DomainType targetNode, HashSet<Guid> nodesChecked)
        {
            if (nodesChecked.Contains(targetNode.Id))
                return false;

            if (targetNode.BaseType != null)
            {
                nodesChecked.Add(targetNode.Id);
                return CheckNoGeneralizationLoops(targetNode.BaseType, nodesChecked);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Entry point for metadata edits made through the batch operation provider. Null events,
        /// null items and changes whose old and new values compare equal with == are ignored.
        /// </summary>
        internal void OnModelChanged(ModelChangedEventArgs e)
        {
            if (e == null || e.MetaItem == null)
                return;

            if (e.OldValue == e.NewValue)
                return;

            if (e.MetaItem is MetaPersistentType)
            {
                OnPersistentTypeChanged(e);
            }
            else if (e.MetaItem is MetaInterface)
            {
                OnInterfaceChanged(e);
            }
            else if (e.MetaItem is MetaPrimitiveMember)
            {
                OnPrimitiveMemberChanged(e);
            }
            // This starts a second if chain rather than continuing the first, so a primitive
            // member change is handled by both OnPrimitiveMemberChanged and OnMemberChanged.
            if (e.MetaItem is Telerik.OpenAccess.Metadata.MetaMember)
            {
                OnMemberChanged(e);
            }
            else if (e.MetaItem is MetadataContainer)
            {
                OnContainerChanged(e);
            }
            else if (e.MetaItem is MetaTable)
            {
                OnMetaTableChanged(e);
            }
            else if (e.MetaItem is MetaColumn)
            {
                OnMetaColumnChanged(e);
            }
        }

        /// <summary>
        /// Routes a persistent type change to the matching DSL updater by attribute key. A Members
        /// change handles only a newly added primitive member. Keys without a case are ignored.
        /// </summary>
        internal void OnPersistentTypeChanged(ModelChangedEventArgs e)
        {
            MetaPersistentType persistentType = e.MetaItem as MetaPersistentType;
            if (persistentType == null)
                return;

            switch (e.MetaItemAttributeKey)
            {
                case MetadataConstants.MetaTypeName:
                    OnPersistentTypeNameChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeNamespace:
                    OnPersistentTypeNamespaceChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeKeyGenerator:
                    OnPersistentTypeKeyGeneratorChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeCacheStrategy:
                    OnPersistentTypeCacheStrategyChanged(persistentType);
                    break;
                case MetadataConstants.MetaPersistentTypeDataAccessKind:
                    OnPersistentTypeDataAccessKindChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeConcurrencyControl:
                    OnPersistentTypeConcurrencyControlChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeAccessModifier:
                    OnPersistentTypeAccessModifierChanged(persistentType);
                    break;
                case MetadataConstants.MetaPersistentTypeShouldUpdateSchema:
                    OnPersistentTypeShouldUpdateSchemaChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeIdentityType:
                    OnPersistentTypeIdentityTypeChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeIdentityMechanismMember:
                    OnPersistentTypeIdentityMechanismMemberChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeMembers:
                    OnPersistentTypeMemberAdded(persistentType, e.NewValue as MetaPrimitiveMember);
                    break;
                case MetadataConstants.MetaTypeUseCascadeDelete:
                    OnPersistentUseCascadeDeleteChanged(persistentType);
                    break;
                case MetadataConstants.MetaTypeCustomAttributes:
                    OnPersistentTypeCustomAttributesChanged(persistentType);
                    break;
            };
        }

        /// <summary>
        /// Rebuilds the class's custom attributes from scratch. The clear comes first, so
        /// attributes removed in metadata disappear from the DSL.
        /// </summary>
        internal void OnPersistentTypeCustomAttributesChanged(MetaPersistentType persistentType)
        {
            DomainClass dslClass = GetClassForPersistentType(persistentType);
            if (dslClass != null)
            {
                dslClass.DomainCustomAttributes.Clear();
                IEnumerable<DomainCustomAttribute> customAttributes = ConvertMetaCustomAttributeToDomainAttribute(persistentType.CustomAttributes);
                foreach (DomainCustomAttribute attribute in customAttributes)
                {
                    dslClass.DomainCustomAttributes.Add(attribute);
                }
            }
        }

        internal void OnMetaMemberCustomAttributesChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            PropertyBase property = GetPropertyBaseForMetaMember(member);
            if (property != null)
            {
                property.DomainCustomAttributes.Clear();
                IEnumerable<DomainCustomAttribute> customAttributes = ConvertMetaCustomAttributeToDomainAttribute(member.CustomAttributes);
                foreach (DomainCustomAttribute attribute in customAttributes)
                {
                    property.DomainCustomAttributes.Add(attribute);
                }
            }
        }

        /// <summary>
        /// An iterator: each DSL attribute and its parameters are created in the Store only as the
        /// caller enumerates, so enumerating twice creates a second set.
        /// </summary>
        private IEnumerable<DomainCustomAttribute> ConvertMetaCustomAttributeToDomainAttribute(IEnumerable<MetaCustomAttribute> metaCustomAttributes)
        {
            foreach (MetaCustomAttribute metaAttribute in metaCustomAttributes)
            {
                DomainCustomAttribute domainAttribute = new DomainCustomAttribute(dslModel.Store);
                domainAttribute.Name = metaAttribute.Name;
                domainAttribute.Namespace = metaAttribute.Namespace;

                foreach (MetaCustomAttributeParameter metaParameter in metaAttribute.Parameters)
                {
                    DomainCustomAttributeParameter parameter = new DomainCustomAttributeParameter(dslModel.Store);
                    parameter.Name = metaParameter.Name;
                    parameter.Value = metaParameter.Value;
                    parameter.IsConstructor = metaParameter.IsConstructorParameter;
                    domainAttribute.DomainCustomAttributeParameters.Add(parameter);
                }

                yield return domainAttribute;
            }
        }

        /// <summary>
        /// Only name and namespace changes of an interface are mirrored. A rename also refreshes
        /// the schema explorer.
        /// </summary>
        internal void OnInterfaceChanged(ModelChangedEventArgs e)
        {
            MetaInterface metaInterface = e.MetaItem as MetaInterface;
            if (metaInterface == null)
                return;

            switch (e.MetaItemAttributeKey)
            {
                case MetadataConstants.MetaTypeName:
                    OnInterfaceNameChanged(metaInterface);
                    RefreshSchemaExplorer();
                    break;
                case MetadataConstants.MetaTypeNamespace:
                    OnInterfaceNamespaceChanged(metaInterface);
                    break;
            }
        }

        /// <summary>
        /// Type, access kind, nullability, identity, version flag, access modifier and custom
        /// attributes each have an updater. Custom attributes are then rebuilt a second time by
        /// OnMemberChanged.
        /// </summary>
        internal void OnPrimitiveMemberChanged(ModelChangedEventArgs e)
        {
            MetaPrimitiveMember primitiveMember = e.MetaItem as MetaPrimitiveMember;
            if (primitiveMember == null)
                return;

            switch (e.MetaItemAttributeKey)
            {
                case MetadataConstants.MetaTypeMemberType:
                    OnPrimitiveMemberTypeChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaMemberDataAccessKind:
                    OnPrimitiveMemberDataAccessKindChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaPrimitiveMemberIsNullable:
                    OnPrimitiveMemberMemberNullabillityChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaPrimitiveMemberIdField:
                    OnPrimitiveMemberIdentityChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaPrimitiveMemberIsVersion:
                    OnPrimitiveMemberIsVersionChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaMemberMemberAccessModifier:
                    OnPrimitiveMemberMemberAccessModifierChanged(primitiveMember);
                    break;
                case MetadataConstants.MetaTypeCustomAttributes:
                    OnMetaMemberCustomAttributesChanged(primitiveMember);
                    break;
            }
        }

        /// <summary>
        /// Name changes go to the DSL field name and property-name changes to the DSL name,
        /// matching UpdateMemberProperties.
        /// </summary>
        internal void OnMemberChanged(ModelChangedEventArgs e)
        {
            Telerik.OpenAccess.Metadata.MetaMember metaMember = e.MetaItem as Telerik.OpenAccess.Metadata.MetaMember;
            if (metaMember == null)
                return;

            switch (e.MetaItemAttributeKey)
            {
                case MetadataConstants.MetaTypeMemberName:
                    OnMetaMemberFieldNameChanged(metaMember);
                    break;
                case MetadataConstants.MetaMemberPropertyName:
                    OnMetaMemberPropertyNameChanged(metaMember);
                    break;
                case MetadataConstants.MetaMemberLoadingBehavior:
                    OnMetaMemberLoadingBehaviorChanged(metaMember);
                    break;
                case MetadataConstants.MetaMemberMemberAccessModifier:
                    OnMetaMemberAccessModifierChanged(metaMember);
                    break;
                case MetadataConstants.MetaMemberIsManaged:
                    OnMetaMemberIsManagedChanged(metaMember);
                    break;
                case MetadataConstants.MetaTypeCustomAttributes:
                    OnMetaMemberCustomAttributesChanged(metaMember);
                    break;
                case MetadataConstants.MetaChangedMetaMemberType:
                    break;
            }
        }

        /// <summary>
        /// Copies the flag to the DSL navigational property and to the opposite metadata end. It
        /// stops early when there is no DSL property, so the opposite end is then left untouched.
        /// </summary>
        private void OnMetaMemberIsManagedChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            MetaNavigationMember md = member as MetaNavigationMember;
            if (md == null) return;
            NavigationalProperty np = GetNavigationalPropertyForMetaMember(md);
            if (np == null) return;
            np.IsManaged = md.IsManaged;
            MetaNavigationMember opp = md.GetOppositeMember();
            if (opp == null) return;
            opp.IsManaged = md.IsManaged;
        }

        /// <summary>
        /// Tries a plain Property first, then a navigational one, and copies the modifier by enum
        /// cast. The load-behaviour handler below follows the same order.
        /// </summary>
        private void OnMetaMemberAccessModifierChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            if (member == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(member);
            if (dslProperty != null)
            {
                dslProperty.AccessModifier = (MemberAccessModifier)member.MemberAccessModifier;
                return;
            }

            NavigationalProperty dslNavProperty = GetNavigationalPropertyForMetaMember(member);
            if (dslNavProperty == null)
                return;

            dslNavProperty.AccessModifier = (MemberAccessModifier)member.MemberAccessModifier;
        }

        private void OnMetaMemberLoadingBehaviorChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            if (member == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(member);
            if (dslProperty != null)
            {
                dslProperty.LoadBehavior = (LoadBehavior)member.LoadingBehavior;
                return;
            }

            NavigationalProperty dslNavProperty = GetNavigationalPropertyForMetaMember(member);
            if (dslNavProperty == null)
                return;

            dslNavProperty.LoadBehavior = (LoadBehavior)member.LoadingBehavior;
        }

        /// <summary>
        /// A backend change sets the provider name, fills the backend's schema defaults and
        /// reinitialises the bridge, which gets a new resolver and a rebuilt worker. Without
        /// DefaultMappingInterface nothing happens. Table and view changes only refresh the
        /// explorer.
        /// </summary>
        internal void OnContainerChanged(ModelChangedEventArgs e)
        {
            MetadataContainer metadata = e.MetaItem as MetadataContainer;
            if (metadata == null)
                return;

            switch (e.MetaItemAttributeKey)
            {
                case MetadataConstants.MetaModelBackendType:
                    {
                        IGenerateDefaultMappingAction defaultMapperInterface = DefaultMappingInterface;
                        if (defaultMapperInterface != null)
                        {
                            Backend selectedBackend = metadata.BackendType;
                            this.DslModel.Settings.BackendConfigurationSettings.BackendConfiguration.ProviderName = defaultMapperInterface.GetProviderNameFor(selectedBackend);
                            IDefaultSchemaMapper defaultSchemaMapper = defaultMapperInterface.GetDefaultSchemaMapperFor(selectedBackend);
                            defaultSchemaMapper.FillDefaults(metadata);
                            this.InitializeBridge(defaultSchemaMapper);
                        }
                    }

                    break;
                case MetadataConstants.MetaModelTables:
                case MetadataConstants.MetaModelViews:
                    RefreshSchemaExplorer();
                    break;
                case MetadataConstants.MetaModelStoredProcedures:
                    // Nothing to do here.
                    break;
            }
        }

        /// <summary>
        /// Any edit to a table clears the table's default-mapping flag.
        /// </summary>
        internal void OnMetaTableChanged(ModelChangedEventArgs e)
        {
            MetaTable table = e.MetaItem as MetaTable;
            Worker.RemoveDefaultMappingFlag(table);
        }

        /// <summary>
        /// A column edit clears the default-mapping flag of the table that owns the column.
        /// </summary>
        internal void OnMetaColumnChanged(ModelChangedEventArgs e)
        {
            MetaColumn column = e.MetaItem as MetaColumn;
            if (column == null)
                return;

            Worker.RemoveDefaultMappingFlag(column.Table);
        }

        /// <summary>
        /// This and the updaters that follow for a persistent type all return quietly when the type
        /// is null or has no paired class.
        /// </summary>
        internal void OnPersistentTypeNameChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.Name = persistentType.Name;
        }

        internal void OnPersistentTypeNamespaceChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.Namespace = persistentType.Namespace;
        }

        /// <summary>
        /// After the identity mechanism is copied, the backend-calculated flags are recomputed for
        /// the current key-generator member.
        /// </summary>
        internal void OnPersistentTypeKeyGeneratorChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.IdentityMechanism = (IdentityMechanism)persistentType.KeyGeneratorName;
            SynchronizeTableBackendCalculatedIds(persistentType, persistentType.KeyGeneratorMember);
        }

        internal void OnPersistentTypeCacheStrategyChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.CachePolicy = (CachePolicy)persistentType.CacheStrategy;
        }

        internal void OnPersistentTypeDataAccessKindChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.Kind = (ClassBehaviourKind)persistentType.DataAccessKind;
        }

        /// <summary>
        /// Copies the strategy by enum cast, so the DSL ConcurrencyMode and the metadata strategy
        /// must keep matching values.
        /// </summary>
        internal void OnPersistentTypeConcurrencyControlChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.ConcurrencyMode = (ConcurrencyMode)persistentType.OptimisticConcurrencyControlStrategy;
        }

        internal void OnPersistentTypeAccessModifierChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.AccessModifier = (TypeAccessModifier)persistentType.TypeAccessModifier;
        }

        internal void OnPersistentTypeShouldUpdateSchemaChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.UpdateSchema = persistentType.ShouldUpdateSchema;
        }

        internal void OnPersistentTypeIdentityTypeChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            // The cast relies on KeyGenerator and IdentityMechanism sharing underlying values.
            dslClass.IdentityMechanism = (IdentityMechanism)persistentType.KeyGeneratorName;
        }

        /// <summary>
        /// A null key-generator member blanks the DSL member name. The column flags are recomputed
        /// either way.
        /// </summary>
        internal void OnPersistentTypeIdentityMechanismMemberChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            string identityMember = string.Empty;
            MetaPrimitiveMember idMember = persistentType.KeyGeneratorMember;

            if (idMember != null)
            {
                identityMember = idMember.PropertyName;
            }

            dslClass.IdentityMechanismMember = identityMember;
            SynchronizeTableBackendCalculatedIds(persistentType, persistentType.KeyGeneratorMember);
        }

        internal void OnPersistentUseCascadeDeleteChanged(MetaPersistentType persistentType)
        {
            if (persistentType == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;

            dslClass.UseCascadeDelete = persistentType.UseCascadeDelete;
        }

        /// <summary>
        /// Adds the DSL property for a member added to the persistent type.
        /// AddPropertyForMetaMember pairs the two by Id.
        /// </summary>
        internal void OnPersistentTypeMemberAdded(MetaPersistentType persistentType, MetaPrimitiveMember primitiveMember)
        {
            if (persistentType == null || primitiveMember == null)
                return;

            DomainClass dslClass = GetClassForPersistentType(persistentType);

            if (dslClass == null)
                return;
            
            AddPropertyForMetaMember(dslClass, primitiveMember);
        }

        /// <summary>
        /// The interface updaters return quietly when the interface is null or has no DSL
        /// counterpart.
        /// </summary>
        internal void OnInterfaceNameChanged(MetaInterface metaInterface)
        {
            if (metaInterface == null)
                return;

            Interface dslInterface = GetInterfaceForMetaInterface(metaInterface);

            if (dslInterface == null)
                return;

            dslInterface.Name = metaInterface.Name; ;
        }

        internal void OnInterfaceNamespaceChanged(MetaInterface metaInterface)
        {
            if (metaInterface == null)
                return;

            Interface dslInterface = GetInterfaceForMetaInterface(metaInterface);

            if (dslInterface == null)
                return;

            dslInterface.Namespace = metaInterface.Namespace; ;
        }

        internal void OnPrimitiveMemberIdentityChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(primitiveMember);

            if (dslProperty == null)
                return;

            dslProperty.Identity = primitiveMember.IsIdentity;
        }

        /// <summary>
        /// Type.Name of Nullable&lt;int&gt; is "Nullable`1", so nullable types are unwrapped. For
        /// example, Nullable&lt;Int32&gt; gives "Int32" with Nullable set, and String gives
        /// "String" with Nullable cleared. Non-primitive member types are ignored.
        /// </summary>
        internal void OnPrimitiveMemberTypeChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null)
                return;

            MetaPrimitiveType primitiveType = primitiveMember.MemberType as MetaPrimitiveType;

            if (primitiveType == null || primitiveType.ClrType == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(primitiveMember);

            if (dslProperty == null)
                return;

            Type type = primitiveType.ClrType;

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                Type underlyingType = Nullable.GetUnderlyingType(type);

                if (underlyingType != null)
                {
                    dslProperty.Type = underlyingType.Name;
                    dslProperty.Nullable = true;
                }
            }
            else
            {
                dslProperty.Type = type.Name;
                dslProperty.Nullable = false;
            }
        }

        /// <summary>
        /// A member marked as version becomes the class's concurrency member by property name.
        /// Clearing the flag on any member resets the class to "(AUTO)".
        /// </summary>
        internal void OnPrimitiveMemberIsVersionChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null)
                return;

            MetaPersistentType declaringType = primitiveMember.DeclaringType;

            if (declaringType == null)
                return;

            DomainClass domainClass = GetClassForPersistentType(declaringType);

            if (domainClass == null)
                return;

            string versionMember = "(AUTO)";

            if (primitiveMember.IsVersion)
            {
                versionMember = primitiveMember.PropertyName;
            }

            domainClass.ConcurrencyMember = versionMember;
        }

        /// <summary>
        /// Accessor flags and kind are all derived from the member's access kind, so all three are
        /// refreshed together.
        /// </summary>
        internal void OnPrimitiveMemberDataAccessKindChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(primitiveMember);

            if (dslProperty == null)
                return;

            dslProperty.HasSetter = MetaPropertyUpdateHandler.MetaMemberHasSetter(primitiveMember);
            dslProperty.HasGetter = MetaPropertyUpdateHandler.MetaMemberHasGetter(primitiveMember);
            dslProperty.Kind = MetaPropertyUpdateHandler.GetPropertyKind(primitiveMember);
        }

        internal void OnPrimitiveMemberMemberAccessModifierChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null) return;
            Property dslProperty = GetPropertyForMetaMember(primitiveMember);
            if (dslProperty == null)
                return;
            dslProperty.AccessModifier = MetaPropertyUpdateHandler.GetMemberAccessModifier(primitiveMember);
        }

        /// <summary>
        /// Looks for the DSL counterpart as a PropertyBase first and then as a navigational
        /// property, then copies the metadata Name into FieldName.
        /// </summary>
        internal void OnMetaMemberFieldNameChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            if (member == null)
                return;

            PropertyBase dslProperty = GetPropertyBaseForMetaMember(member);
            if (dslProperty == null)
            {
                dslProperty = GetNavigationalPropertyForMetaMember(member);

                if (dslProperty == null)
                    return;
            }

            dslProperty.FieldName = member.Name;
        }

        /// <summary>
        /// Copies the metadata PropertyName into the DSL Name, the reverse of the FieldName mapping
        /// above.
        /// </summary>
        internal void OnMetaMemberPropertyNameChanged(Telerik.OpenAccess.Metadata.MetaMember member)
        {
            if (member == null)
                return;

            PropertyBase dslProperty = GetPropertyBaseForMetaMember(member);
            if (dslProperty == null)
            {
                dslProperty = GetNavigationalPropertyForMetaMember(member);
            }

            if (dslProperty == null)
                return;

            dslProperty.Name = member.PropertyName;
        }

        internal void OnPrimitiveMemberMemberNullabillityChanged(MetaPrimitiveMember primitiveMember)
        {
            if (primitiveMember == null)
                return;

            Property dslProperty = GetPropertyForMetaMember(primitiveMember);

            if (dslProperty == null)
                return;

            dslProperty.Nullable = MetaPropertyUpdateHandler.MemberIsNullable(primitiveMember);
        }

        /// <summary>
        /// Creates an element of the requested domain class. A new DomainClass also gets an
        /// identity property named after the class plus "Id", or just "Id" if the class has no name
        /// yet. Its type string is "System.Int32", which matches no Type.Name or alias and so
        /// resolves in ResolveType through Type.GetType.
        /// </summary>
        public static NamedElement AddDefaultDomainElement(Store store, Guid domainClassId)
        {
            ModelElement modelElement = store.ElementFactory.CreateElement(domainClassId);

            if (domainClassId == DomainClass.DomainClassId)
            {
                DomainClass domainClass = modelElement as DomainClass;
                Property newProperty = store.ElementFactory.CreateElement(Property.DomainClassId) as Property;
                domainClass.Properties.Add(newProperty);
                newProperty.Name = domainClass.Name + "Id";
                newProperty.Identity = true;
                newProperty.Type = typeof(Int32).ToString();
            }

            return modelElement as NamedElement;
        }

        /// <summary>
        /// Finds the persistent-type result shape with the old name and namespace and renames it in
        /// its own transaction. No matching shape means nothing changes.
        /// </summary>
        private void RefreshResultShape(string oldName, string oldNamespace, string newName, string newNamespace)
        {
            if (DslModel == null)
                return;

            DomainMethodReturnShape resultShape = GetResultShape(oldName, oldNamespace);

            if (resultShape == null)
                return;

            using (Transaction t = DslModel.Store.TransactionManager.BeginTransaction())
            {
                resultShape.Name = newName;
                resultShape.Namespace = newNamespace;
                t.Commit();
            }
        }


        /// <summary>
        /// A shape must be of the PersistentType kind and match both name and namespace exactly.
        /// The first such shape is returned.
        /// </summary>
        private DomainMethodReturnShape GetResultShape(string name, string @namespace)
        {
            if (DslModel == null)
                return null;

            foreach (DomainMethodReturnShape shape in DslModel.DomainMethodReturnShapes)
            {
                if (shape.DomainMethodType == DomainFunctionType.PersistentType && string.Equals(shape.Name, name) && string.Equals(shape.Namespace, @namespace))
                    return shape;
            }

            return null;
        }

        /// <summary>
        /// Safe to call without a host window: a null callback makes the refresh a no-op.
        /// </summary>
        internal void RefreshSchemaExplorer()
        {
            if (this.RefreshSchemaExplorerWindow != null)
            {
                this.RefreshSchemaExplorerWindow();
            }
        }
        #endregion
    }
}
