/*
 * Lets the user pick a source table, a target table and an optional join table, then pair their
 * columns in one or two grids. These choices are moved to and from the shared AssociationDataModel
 * stored in the session. Initialize clears old state, takes the DslBridge from the session, builds
 * the sorted table lists and loads the model. Activate reloads the model, and Deactivate writes
 * the tables and the chosen columns back. Assigning SourceTable, TargetTable, JoinTable or
 * UseJoinTable goes through OnPropertyChanged, which rebuilds the column lists, the grid rows and
 * a suggested association name. Without a join table only the master grid is used; with one, the
 * master grid pairs source with join table and the slave grid pairs target with join table.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.Data.Dsl.DslPackage
{
    public class AssociationRelationalViewModel : PartViewModel<IAssociationRelationalView>
    {
        #region Constructors

        public AssociationRelationalViewModel()
            : this(new AssociationRelationalView())
        {

        }

        private bool tableComboboxesEnabled = true;

        public AssociationRelationalViewModel(IAssociationRelationalView view)
            : base(view)
        {
            // ShortName is a constant ("Relational View"), so it can be read safely while the
            // constructor is running.
            this.tooltipData = new TooltipData(ShortName, "Configure the association using tables and columns.");
        }
        #endregion

        #region Model Properties

        private string associationName;
        public string AssociationName
        {
            get
            {
                return this.associationName;
            }
            set
            {
                if (this.associationName != value)
                {
                    this.associationName = value;
                    OnPropertyChanged("AssociationName");
                }
            }
        }

        /// <summary>
        /// The four column-list setters compare by reference. A new list with the same contents
        /// still raises a notification, while reassigning the same instance does not.
        /// </summary>
        private IList<MetaColumn> sourceColumnsMasterGrid;
        public IList<MetaColumn> SourceColumnsMasterGrid
        {
            get
            {
                return sourceColumnsMasterGrid;
            }
            set
            {
                if (!object.ReferenceEquals(sourceColumnsMasterGrid, value))
                {
                    sourceColumnsMasterGrid = value;
                    OnPropertyChanged("SourceColumnsMasterGrid");
                }
            }
        }

        private IList<MetaColumn> targetColumnsMasterGrid;
        public IList<MetaColumn> TargetColumnsMasterGrid
        {
            get
            {
                return targetColumnsMasterGrid;
            }
            set
            {
                if (!object.ReferenceEquals(targetColumnsMasterGrid, value))
                {
                    targetColumnsMasterGrid = value;
                    OnPropertyChanged("TargetColumnsMasterGrid");
                }
            }
        }

        private IList<MetaColumn> sourceColumnsSlaveGrid;
        public IList<MetaColumn> SourceColumnsSlaveGrid
        {
            get
            {
                return sourceColumnsSlaveGrid;
            }
            set
            {
                if (!object.ReferenceEquals(sourceColumnsSlaveGrid, value))
                {
                    sourceColumnsSlaveGrid = value;
                    OnPropertyChanged("SourceColumnsSlaveGrid");
                }
            }
        }
        private IList<MetaColumn> targetColumnsSlaveGrid;
        public IList<MetaColumn> TargetColumnsSlaveGrid
        {
            get
            {
                return targetColumnsSlaveGrid;
            }
            set
            {
                if (!object.ReferenceEquals(targetColumnsSlaveGrid, value))
                {
                    targetColumnsSlaveGrid = value;
                    OnPropertyChanged("TargetColumnsSlaveGrid");
                }
            }
        }
        #endregion

        #region PartViewModel members

        public override void Initialize(IStoreDataContainer session)
        {
            // Resetting first clears selections left over from an earlier run of the dialog.
            // Because the reset also sets Bridge to null, the property cascades it triggers skip
            // the association-name suggestion.
            ResetState();
            this.Bridge = session.GetData<DslBridge>("DslBridge");
            List<MetaTable> mappedTables = new List<MetaTable>();
            List<MetaTable> unmappedTabels = new List<MetaTable>();
            // Mapped tables feed the source and target choices, and unmapped tables feed the
            // join-table choice.
            this.Bridge.Worker.PopulateMappedAndUnmappedTablesCollections(mappedTables, unmappedTabels);

            mappedTables.Sort(new MetaTableComparer());
            unmappedTabels.Sort(new MetaTableComparer());

            // DefaultTable is inserted after sorting, so this placeholder always sits first in
            // both lists whatever the comparer does.
            mappedTables.Insert(0, AssociationDataModel.DefaultTable);
            unmappedTabels.Insert(0, AssociationDataModel.DefaultTable);

            this.AvailableTables = mappedTables;
            this.AvailableJoinTables = unmappedTabels;

            AssociationDataModel associationDataModel = session.GetData<AssociationDataModel>("AssociationDataModel");

            UpdateViewModelFromAssociationDataModel(associationDataModel);
        }

        internal void ResetState()
        {
            SourceTable = null;
            TargetTable = null;
            JoinTable = null;

            this.TableComboBoxesEnabled = true;
            // If UseJoinTable was true, switching it off here runs UpdateJoinTableSelection
            // through OnPropertyChanged. After the reset JoinTable can therefore be DefaultTable
            // rather than null.
            this.UseJoinTable = false;

            this.MasterGridItems = null;
            this.SlaveGridItems = null;

            this.Bridge = null;
            this.MasterGridSourceHeader = null;
            this.MasterGridTargetHeader = null;
            this.SlaveGridSourceHeader = null;
            this.SlaveGridTargetHeader = null;

            this.AvailableJoinTables = null;
            this.AvailableJoinTables = null;

            SourceColumnsMasterGrid = null;
            TargetColumnsMasterGrid = null;

            SourceColumnsSlaveGrid = null;
            TargetColumnsSlaveGrid = null;
        }

        public override void Activate(IStoreDataContainer session)
        {
            // Re-reads the model every time the part is shown, so the tables and grid selections
            // match the model's current contents.
            AssociationDataModel associationDataModel = session.GetData<AssociationDataModel>("AssociationDataModel");

            UpdateViewModelFromAssociationDataModel(associationDataModel);
        }

        /// <summary>
        /// Each table assignment below can set off the OnPropertyChanged cascade, which rebuilds
        /// column lists and grid rows one assignment at a time.
        /// </summary>
        private void UpdateViewModelFromAssociationDataModel(AssociationDataModel associationDataModel)
        {
            this.SourceTable = associationDataModel.SourceTable;
            this.TargetTable = associationDataModel.TargetTable;
            // UseJoinTable must be assigned before JoinTable. Turning it on or off resets
            // JoinTable to DefaultTable, which would overwrite the model's join table if the order
            // were reversed.
            this.UseJoinTable = associationDataModel.IsJoinTableAssociation;
            this.JoinTable = associationDataModel.JoinTable;

            // Rebuilding the rows here produces fresh rows even when none of the assignments above
            // changed a value and therefore none of them fired the cascade.
            UpdateGridsContent();

            if (UseJoinTable)
            {
                // In join mode the master grid holds the source-table and source-join-table pairs,
                // and the slave grid holds the target-table and target-join-table pairs.
                // Deactivate reads them back the same way.
                UpdateSelectedMembers(this.MasterGridItems, associationDataModel.SourceColumns, associationDataModel.SourceJoinTableColumns);
                UpdateSelectedMembers(this.SlaveGridItems, associationDataModel.TargetColumns, associationDataModel.TargetJoinTableColumns);
            }
            else
            {
                UpdateSelectedMembers(this.MasterGridItems, associationDataModel.SourceColumns, associationDataModel.TargetColumns);
            }

            // Applied last so that this flag is not altered by the table assignments above.
            this.TableComboBoxesEnabled = associationDataModel.EnableChangeOfEndpoints;
        }

        public override void Deactivate(IStoreDataContainer session)
        {
            AssociationDataModel associationDataModel = session.GetData<AssociationDataModel>("AssociationDataModel");

            associationDataModel.SourceTable = this.SourceTable;
            associationDataModel.TargetTable = this.TargetTable;
            associationDataModel.IsJoinTableAssociation = this.UseJoinTable;
            associationDataModel.JoinTable = JoinTable;

            // This is the reverse of the mapping used on load. The source side of each grid holds
            // columns of the real table, and the target side holds join-table columns.
            if (UseJoinTable)
            {
                associationDataModel.SourceColumns = GetSelectedSourceColumnsFromMasterGrid();
                associationDataModel.TargetColumns = GetSelectedSourceColumnsFromSlaveGrid();

                associationDataModel.SourceJoinTableColumns = GetSelectedTargetColumnsFromMasterGrid();
                associationDataModel.TargetJoinTableColumns = GetSelectedTargetColumnsFromSlaveGrid();

                // A join-table association is always stored as not one-to-one.
                associationDataModel.IsOneToOneAssociation = false;
            }
            else
            {
                associationDataModel.SourceColumns = GetSelectedSourceColumnsFromMasterGrid();
                associationDataModel.TargetColumns = GetSelectedTargetColumnsFromMasterGrid();

                // Here && binds tighter than ||, so the flag is recomputed when either the source
                // or the target is a real table rather than null or the placeholder. When neither
                // is, the model's existing value is kept.
                if (this.SourceTable != null && SourceTable != AssociationDataModel.DefaultTable ||
                    this.TargetTable != AssociationDataModel.DefaultTable && this.TargetTable != null)
                {
                    associationDataModel.IsOneToOneAssociation = IsOneToOneAssociation();
                }
            }
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Returns false when either table is missing, and also when the source table has no
        /// primary key columns. Otherwise the result comes from the MetadataWorker check of those
        /// key columns against the columns chosen on the master grid's source side.
        /// </summary>
        internal bool IsOneToOneAssociation()
        {
            if (this.SourceTable == null || this.TargetTable == null)
            {
                return false;
            }

            IList<MetaColumn> selectedSourceColumns = GetSelectedSourceColumnsFromMasterGrid();

            IList<MetaColumn> pkColumns = MetadataWorker.GetPrimaryKeyColumns(SourceTable.Columns);
            return pkColumns.Count > 0 && MetadataWorker.AreAllIdentityColumnsUsedAsForeignKeys(pkColumns, selectedSourceColumns);
        }

        /// <summary>
        /// Every call replaces the grid items with new rows whose selections start at NullColumn
        /// apart from prefilled key columns, so any choices the user made in the grids are lost.
        /// </summary>
        internal void UpdateGridsContent()
        {
            if (this.UseJoinTable)
            {
                // In join mode the real table is passed as the primary-key side and the join table
                // as the foreign-key side. The key columns of the source or target table therefore
                // fill the source side of each row.
                this.MasterGridItems = GetGridMappingItemsBetweenTables(this.TargetColumnsMasterGrid, this.SourceColumnsMasterGrid, false);
                this.SlaveGridItems = GetGridMappingItemsBetweenTables(this.TargetColumnsSlaveGrid, this.SourceColumnsSlaveGrid, false);

                this.MasterGridSourceHeader = GetDataGridColumnHeaderForTable(this.SourceTable, "Primary Key Table"); ;
                this.MasterGridTargetHeader = GetDataGridColumnHeaderForTable(this.JoinTable, "Join Table"); ;
                this.SlaveGridSourceHeader = GetDataGridColumnHeaderForTable(this.TargetTable, "Primary Key Table");
                // Both grids pair their table with the same join table, so the slave grid reuses
                // the master grid's header.
                this.SlaveGridTargetHeader = this.MasterGridTargetHeader;
            }
            else
            {
                // Without a join table the source table is the foreign-key side. Each row's target
                // side is prefilled with a primary key column of the target table, and its source
                // side starts as NullColumn.
                this.MasterGridItems = GetGridMappingItemsBetweenTables(this.SourceColumnsMasterGrid, this.TargetColumnsMasterGrid, true);
                this.SlaveGridItems = null;

                this.MasterGridSourceHeader = GetDataGridColumnHeaderForTable(this.SourceTable, "Foreign Key Table");
                this.MasterGridTargetHeader = GetDataGridColumnHeaderForTable(this.TargetTable, "Primary Key Table"); ;
                this.SlaveGridSourceHeader = null;
                this.SlaveGridTargetHeader = null;
            }
        }

        /// <summary>
        /// For example, a null table or DefaultTable with "Join Table" gives "Join Table Columns",
        /// while a real table gives its FullName followed by " Columns".
        /// </summary>
        private string GetDataGridColumnHeaderForTable(MetaTable table, string alternativeText)
        {
            string header = table != null && table != AssociationDataModel.DefaultTable ? table.FullName : alternativeText;
            return header + " Columns";
        }

        private IList<DataGridMappingItem<MetaColumn>> GetGridMappingItemsBetweenTables(IList<MetaColumn> fkTableColumns, IList<MetaColumn> pkTableColumns, bool isForeignKey)
        {
            IList<DataGridMappingItem<MetaColumn>> items = null;
            // Returns null, which leaves the grid empty, when either endpoint table or either
            // column list is missing. In join mode the join-table list is null unless a real join
            // table is chosen.
            if (this.SourceTable != null && this.TargetTable != null
                && fkTableColumns != null && pkTableColumns != null)
            {
                items = new List<DataGridMappingItem<MetaColumn>>();
                IList<MetaColumn> primaryKeyColumns = MetadataWorker.GetPrimaryKeyColumns(pkTableColumns);

                int pkColumnsCount = primaryKeyColumns.Count;
                // Worked example: a foreign-key list of 6 entries and a primary-key list of 5
                // entries with 1 key column give min(6,5)-2 = 3 rows. Row 0 is prefilled with the
                // key column and rows 1 and 2 get NullColumn.
                int minimumColumnsCount = Math.Min(fkTableColumns.Count, pkTableColumns.Count) - 2; //-2 to exclude <none> and <default>
                // Ensures there are at least as many rows as key columns. For example, 4 key
                // columns with a computed minimum of 2 still produce 4 rows.
                if (minimumColumnsCount < pkColumnsCount)
                {
                    minimumColumnsCount = pkColumnsCount;
                }

                for (int i = 0; i < minimumColumnsCount; i++)
                {
                    MetaColumn pkColumn = (pkColumnsCount > i ? primaryKeyColumns[i] : AssociationDataModel.NullColumn);

                    DataGridMappingItem<MetaColumn> newItem = null;
                    if (isForeignKey)
                    {
                        newItem = UIHelper.CreateGridMappingItem<MetaColumn>(AssociationDataModel.NullColumn, pkColumn);
                    }
                    else
                    {
                        newItem = UIHelper.CreateGridMappingItem<MetaColumn>(pkColumn, AssociationDataModel.NullColumn);
                    }

                    items.Add(newItem);
                }
            }

            return items;
        }

        /// <summary>
        /// Each list starts with NullColumn, then DefaultColumn, then the table's own columns,
        /// because both placeholders are inserted at index 0 and NullColumn goes in last. Source
        /// and target lists are built whenever their table is non-null, even when it is the
        /// placeholder. The join list is built only for a real join table.
        /// </summary>
        private void UpdateAvailableColumns()
        {
            List<MetaColumn> availableColumnsForSourceTable = null;
            if (SourceTable != null)
            {
                availableColumnsForSourceTable = new List<MetaColumn>(SourceTable.Columns);
                availableColumnsForSourceTable.Insert(0, AssociationDataModel.DefaultColumn);
                availableColumnsForSourceTable.Insert(0, AssociationDataModel.NullColumn);
            }

            List<MetaColumn> availableColumnsForTargetTable = null;
            if (TargetTable != null)
            {
                availableColumnsForTargetTable = new List<MetaColumn>(TargetTable.Columns);
                availableColumnsForTargetTable.Insert(0, AssociationDataModel.DefaultColumn);
                availableColumnsForTargetTable.Insert(0, AssociationDataModel.NullColumn);
            }

            List<MetaColumn> availableColumnsForJoinTable = null;
            if (JoinTable != null && JoinTable != AssociationDataModel.DefaultTable)
            {
                availableColumnsForJoinTable = new List<MetaColumn>(JoinTable.Columns);
                availableColumnsForJoinTable.Insert(0, AssociationDataModel.DefaultColumn);
                availableColumnsForJoinTable.Insert(0, AssociationDataModel.NullColumn);
            }

            if (this.UseJoinTable)
            {
                this.SourceColumnsMasterGrid = availableColumnsForSourceTable;
                this.SourceColumnsSlaveGrid = availableColumnsForTargetTable;

                this.TargetColumnsMasterGrid = availableColumnsForJoinTable;
                // Both join-side grid columns share one list instance.
                this.TargetColumnsSlaveGrid = availableColumnsForJoinTable;
            }
            else
            {
                this.SourceColumnsMasterGrid = availableColumnsForSourceTable;
                this.TargetColumnsMasterGrid = availableColumnsForTargetTable;

                // Without a join table the slave lists receive the join-table list, which is null
                // unless a real join table is selected.
                this.SourceColumnsSlaveGrid = availableColumnsForJoinTable;
                this.TargetColumnsSlaveGrid = availableColumnsForJoinTable;
            }
        }

        /// <summary>
        /// Every notifying setter in this class passes through here. That is how a table or mode
        /// change drives the rest of the view model.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "SourceTable" || propertyName == "TargetTable" || propertyName == "JoinTable" || propertyName == "UseJoinTable")
            {
                // Column lists are rebuilt before the grid rows because UpdateGridsContent reads
                // them. The name is suggested last, once both tables are in place.
                UpdateAvailableColumns();
                UpdateGridsContent();
                UpdateAssociationName();
            }
            if (propertyName == "UseJoinTable")
            {
                // Setting JoinTable from here calls this method again for "JoinTable", which runs
                // one more rebuild. No further UseJoinTable change follows, so the chain stops
                // there.
                UpdateJoinTableSelection();
            }
        }

        private void UpdateJoinTableSelection()
        {
            this.JoinTable = AssociationDataModel.DefaultTable;
        }

        /// <summary>
        /// Leaves the current name unchanged when no bridge is set, as during ResetState or before
        /// Initialize, or when either table has no persistent type. Otherwise it replaces the name
        /// with the naming strategy's suggestion, which takes the join-table mode into account.
        /// </summary>
        private void UpdateAssociationName()
        {
            if (Bridge == null)
            {
                return;
            }

            MetaPersistentType sourcePersistentType = Bridge.Worker.FindMetaPersistentTypeForTable(SourceTable);
            MetaPersistentType targetPersistentType = Bridge.Worker.FindMetaPersistentTypeForTable(TargetTable);

            if (sourcePersistentType == null || targetPersistentType == null)
            {
                return;
            }

            this.AssociationName = Bridge.Worker.Context.NamingStrategy.GetAssociationName(sourcePersistentType, targetPersistentType, Bridge.MetaModel, UseJoinTable);
        }

        #region Table Selection Methods

        internal List<MetaColumn> GetSelectedSourceColumnsFromMasterGrid()
        {
            List<MetaColumn> sourceColumns = GetSelectedItemsFromGrid(this.MasterGridItems, true);
            return sourceColumns;
        }

        internal List<MetaColumn> GetSelectedTargetColumnsFromMasterGrid()
        {
            //Columns in the target table are in the 'target' part of the grid's items
            List<MetaColumn> targetColumns = GetSelectedItemsFromGrid(this.MasterGridItems, false);
            return targetColumns;
        }

        internal List<MetaColumn> GetSelectedSourceColumnsFromSlaveGrid()
        {
            List<MetaColumn> sourceColumns = GetSelectedItemsFromGrid(this.SlaveGridItems, true);
            return sourceColumns;
        }

        internal List<MetaColumn> GetSelectedTargetColumnsFromSlaveGrid()
        {
            List<MetaColumn> targetColumns = GetSelectedItemsFromGrid(this.SlaveGridItems, false);
            return targetColumns;
        }

        /// <summary>
        /// The flag chooses the source side (true) or the target side (false) of each grid row.
        /// </summary>
        private List<MetaColumn> GetSelectedItemsFromGrid(IList<DataGridMappingItem<MetaColumn>> gridItems, bool getSourceItems)
        {
            return UIHelper.GetSelectedMetaItemsFromGridItems<MetaColumn>(gridItems, getSourceItems);
        }

        /// <summary>
        /// Copies stored columns into the grid rows by position. For example, 3 rows, 2 source
        /// columns and 1 target column give row 0 = (s0, t0), row 1 = (s1, NullColumn) and row 2 =
        /// (NullColumn, NullColumn). Columns beyond the row count are dropped.
        /// </summary>
        private void UpdateSelectedMembers(IList<DataGridMappingItem<MetaColumn>> gridItems, IList<MetaColumn> sourceColumns, IList<MetaColumn> targetColumns)
        {
            if (gridItems == null || sourceColumns == null || targetColumns == null)
            {
                return;
            }

            int itemsCount = gridItems.Count;
            int sourceColumnsCount = sourceColumns.Count;
            int targetColumnsCount = targetColumns.Count;

            //Will select default members. 
            //This happens only when the creation dialog is shown, but we still don't have
            //values selected
            if (sourceColumnsCount == 0 || targetColumnsCount == 0)
            {
                // When either stored list is empty, the rows keep the prefilled selections that
                // GetGridMappingItemsBetweenTables gave them.
                return;
            }


            for (int i = 0; i < itemsCount; i++)
            {
                MetaColumn newSourceItem = AssociationDataModel.NullColumn;
                MetaColumn newTargetItem = AssociationDataModel.NullColumn;
                if (i < sourceColumnsCount)
                {
                    newSourceItem = sourceColumns[i];
                }
                if (i < targetColumnsCount)
                {
                    newTargetItem = targetColumns[i];
                }
                gridItems[i].SelectedSourceItem = newSourceItem;
                gridItems[i].SelectedTargetItem = newTargetItem;
            }
        }
        #endregion

        #endregion


        #region Available Tables

        private IList<MetaTable> availableTables;
        public IList<MetaTable> AvailableTables
        {
            get
            {
                return availableTables;
            }
            set
            {
                if (!object.ReferenceEquals(availableTables, value))
                {
                    availableTables = value;
                    OnPropertyChanged("AvailableTables");
                }
            }
        }

        private IList<MetaTable> availableJoinTables;
        public IList<MetaTable> AvailableJoinTables
        {
            get
            {
                return availableJoinTables;
            }
            set
            {
                if (!object.ReferenceEquals(availableJoinTables, value))
                {
                    availableJoinTables = value;
                    OnPropertyChanged("AvailableJoinTables");
                }
            }
        }
        #endregion

        #region Selected Tables

        private MetaTable sourceTable;
        public MetaTable SourceTable
        {
            get
            {
                return sourceTable;
            }
            set
            {
                // Table setters compare by reference, so reassigning the same table does not
                // rebuild columns, rows or the name.
                if (!object.ReferenceEquals(sourceTable, value))
                {
                    sourceTable = value;
                    OnPropertyChanged("SourceTable");
                }
            }
        }

        private MetaTable targetTable;
        public MetaTable TargetTable
        {
            get
            {
                return targetTable;
            }
            set
            {
                if (!object.ReferenceEquals(targetTable, value))
                {
                    targetTable = value;
                    OnPropertyChanged("TargetTable");
                }
            }
        }

        private MetaTable joinTable;
        public MetaTable JoinTable
        {
            get
            {
                return joinTable;
            }
            set
            {
                if (!object.ReferenceEquals(joinTable, value))
                {
                    joinTable = value;
                    OnPropertyChanged("JoinTable");
                }
            }
        }


        private DslBridge bridge;
        public DslBridge Bridge
        {
            get
            {
                return this.bridge;
            }
            set
            {
                // Has no change notification, so assigning the bridge triggers no rebuild.
                this.bridge = value;
            }
        }
        #endregion

        #region DataGrids

        private IList<DataGridMappingItem<MetaColumn>> masterGridItems;
        public IList<DataGridMappingItem<MetaColumn>> MasterGridItems
        {
            get
            {
                return masterGridItems;
            }
            set
            {
                if (!object.ReferenceEquals(masterGridItems, value))
                {
                    this.masterGridItems = value;
                    OnPropertyChanged("MasterGridItems");
                }
            }
        }

        private IList<DataGridMappingItem<MetaColumn>> slaveGridItems;
        public IList<DataGridMappingItem<MetaColumn>> SlaveGridItems
        {
            get
            {
                return slaveGridItems;
            }
            set
            {
                if (!object.ReferenceEquals(slaveGridItems, value))
                {
                    this.slaveGridItems = value;
                    OnPropertyChanged("SlaveGridItems");
                }
            }
        }

        #endregion

        #region View state

        public bool TableComboBoxesEnabled
        {
            get
            {
                return this.tableComboboxesEnabled;
            }
            set
            {
                if (this.tableComboboxesEnabled != value)
                {
                    this.tableComboboxesEnabled = value;
                    OnPropertyChanged("TableComboBoxesEnabled");
                }
            }
        }

        private bool useJoinTable;
        /// <summary>
        /// Only an actual change raises the notification. That notification rebuilds everything and
        /// also resets JoinTable to DefaultTable.
        /// </summary>
        public bool UseJoinTable
        {
            get
            {
                return this.useJoinTable;
            }
            set
            {
                if (this.useJoinTable != value)
                {
                    this.useJoinTable = value;
                    OnPropertyChanged("UseJoinTable");
                }
            }
        }
        #endregion

        #region DataGrid Headers
        private string masterGridSourceHeader;

        public string MasterGridSourceHeader
        {
            get
            {
                return masterGridSourceHeader;
            }
            set
            {
                if (this.masterGridSourceHeader != value)
                {
                    this.masterGridSourceHeader = value;
                    OnPropertyChanged("MasterGridSourceHeader");
                }
            }
        }
        private string masterGridTargetHeader;

        public string MasterGridTargetHeader
        {
            get
            {
                return masterGridTargetHeader;
            }
            set
            {
                if (this.masterGridTargetHeader != value)
                {
                    this.masterGridTargetHeader = value;
                    OnPropertyChanged("MasterGridTargetHeader");
                }
            }
        }
        private string slaveGridSourceHeader;

        public string SlaveGridSourceHeader
        {
            get
            {
                return slaveGridSourceHeader;
            }
            set
            {
                if (this.slaveGridSourceHeader != value)
                {
                    this.slaveGridSourceHeader = value;
                    OnPropertyChanged("SlaveGridSourceHeader");
                }
            }
        }

        private string slaveGridTargetHeader;

        public string SlaveGridTargetHeader
        {
            get
            {
                return slaveGridTargetHeader;
            }
            set
            {
                if (this.slaveGridTargetHeader != value)
                {
                    this.slaveGridTargetHeader = value;
                    OnPropertyChanged("SlaveGridTargetHeader");
                }
            }
        }
        #endregion

        #region Unchanging part view model properites
        public override string Title
        {
            get
            {
                return "Configure an association using columns.";
            }
        }

        public override string ShortName
        {
            get
            {
                return "Relational View";
            }
        }

        private TooltipData tooltipData;
        /// <summary>
        /// Built once in the constructor from ShortName and a fixed description.
        /// </summary>
        public override TooltipData TooltipData
        {
            get { return tooltipData; }
        }
        #endregion
    }
}
