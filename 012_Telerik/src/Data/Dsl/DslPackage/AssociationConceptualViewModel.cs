/*
 * Backs the association editor page in which a user picks two persistent types, maps source
 * members to target identity members in a grid, and names the navigation properties for each end.
 * The OnPropertyChanged override is the hub: changing either endpoint type rebuilds the grid
 * headers, the selectable member lists, the grid rows, the association name and the generated
 * property names, in that order. Changes on grid rows feed back through
 * DataGridItem_PropertyChanged to recompute one-to-one, the names and the explanatory text.
 * Initialize and Activate load state from the session's AssociationDataModel, and Deactivate
 * writes it back. ValidateProperty keeps a cached validity per checked property and combines them
 * into IsDataValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.MappingUIAdapter;
using Telerik.OpenAccess.MappingUIAdapter.Multithread;
using Telerik.OpenAccess.ModelOperationsDialog;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// View model for the class and property view of an association, built on the shared
    /// PartViewModel page base.
    /// </summary>
    public class AssociationConceptualViewModel:PartViewModel<IAssociationConceptualView>
    {
        /// <summary>
        /// Parameterless form supplies a fresh AssociationConceptualView as the bound view.
        /// </summary>
        public AssociationConceptualViewModel() : this(new AssociationConceptualView())
        {         
        }

        /// <summary>
        /// Format arguments are {0} the type that owns the navigation property, {1} the type at the
        /// other end and {2} the property name; UpdateInformationText fills them per end.
        /// </summary>
        private const string ManyNavigationMemberInformationText = "{0} can have *(Many) instances of {1}. Use the {0}.{2} property to access the {1} instances that are associated with an instance of the {0} entity.";
        private const string OneNavigationMemberInformationText = "{0} can have 1(One) instance of {1}. Use the {0}.{2} property to access the {1} instance that is associated with an instance of the {0} entity.";

        private string associationName;

        private MetaPersistentType sourcePersistentType;
        private MetaPersistentType targetPersistentType;

        private DslBridge bridge;
        
        /// <summary>
        /// One row per possible key pair, source member against target member. Rebuilt by
        /// UpdateDataGridItems whenever an endpoint type changes, and null while either type is
        /// missing.
        /// </summary>
        private IList<DataGridMappingItem<MetaPrimitiveMember>> dataGridItems;

        private string sourceClassPropertiesHeader;
        private string targetClassPropertiesHeader;

        private IList<MetaPersistentType> availablePersistentTypes;
        /// <summary>
        /// Each list holds the type's primitive members preceded by the NullPrimitiveMember and
        /// DefaultPrimitiveMember placeholders, so the count is always the member count plus two.
        /// </summary>
        private IList<MetaPrimitiveMember> availableSourcePrimitiveMembers;
        private IList<MetaPrimitiveMember> availableTargetPrimitiveMembers;
     
        private string sourcePropertyName;
        private string targetPropertyName;
        /// <summary>
        /// When false the matching navigation property is not created, its name is not validated
        /// and its sentence is left out of InformationText.
        /// </summary>
        private bool createSourceMember = true;
        private bool createTargetMember = true;
        /// <summary>
        /// Taken from AssociationDataModel.EnableChangeOfEndpoints on Initialize, so the endpoint
        /// types can be fixed by the caller.
        /// </summary>
        private bool classComboBoxesEnabled = true;
        private string informationText = string.Empty;
        private bool isJoinTableAssociation;
        private bool isOneToOne;
        /// <summary>
        /// When set, UpdateNavigationPropertyNames leaves the property names as they are.
        /// </summary>
        private MetaAssociation existingAssociation;

        /// <summary>
        /// True only while UpdateSelectedMembers pushes stored selections into the grid; it makes
        /// CalculateOneToOne skip the per-row recalculation, which runs once afterwards instead.
        /// </summary>
        private bool updatingSelectedMembers;

        /// <summary>
        /// Last result for each validated property, kept across ValidateProperty calls because each
        /// call checks only one property but IsDataValid needs all four. They start true.
        /// </summary>
        private bool validSourcePersistentType = true;
        private bool validTargetPersistentType = true;
        private bool validTargetPropertyName = true;
        private bool validSourcePropertyName = true;

        /// <summary>
        /// Set by the Validate* helpers and returned by ValidateProperty; it is cleared at the
        /// start of each call.
        /// </summary>
        private string errorMessage;

        private readonly TooltipData tooltipData;

        public AssociationConceptualViewModel(IAssociationConceptualView view)
            : base(view)
        {
            // ShortName is a virtual property overridden below, so the tooltip title is "Object
            // View".
            tooltipData = new TooltipData(ShortName, "Configure the association using classes and properties.");
        }	

        public DslBridge Bridge
        {
            get
            {
                return bridge;
            }
            set
            {
                bridge = value;
            }
        }

        public string AssociationName
        {
            get
            {
                return associationName;
            }
            set
            {
                if( associationName != value)
                {
                    associationName = value;
                    OnPropertyChanged("AssociationName");
                }                
            }
        }

        /// <summary>
        /// Assigning a different type raises a notification that starts the full rebuild in
        /// OnPropertyChanged; assigning the same instance again does nothing.
        /// </summary>
        public MetaPersistentType SourcePersistentType
        {
            get
            {
                return sourcePersistentType;
            }
            set
            {
                if(sourcePersistentType != value)
                {
                    sourcePersistentType = value;
                    OnPropertyChanged("SourcePersistentType");
                }
            }
        }

        public MetaPersistentType TargetPersistentType
        {
            get
            {
                return targetPersistentType;
            }
            set
            {
                if(targetPersistentType != value)
                {
                    targetPersistentType = value;
                    OnPropertyChanged("TargetPersistentType");
                }
            }
        }
       
        public IList<MetaPrimitiveMember> AvailableTargetPrimitiveMembers
        {
            get
            {
                return availableTargetPrimitiveMembers;
            }
            set
            {
                if (availableTargetPrimitiveMembers != value)
                {
                    availableTargetPrimitiveMembers = value;
                    OnPropertyChanged("AvailableTargetPrimitiveMembers");
                }
            }
        }

        public IList<MetaPrimitiveMember> AvailableSourcePrimitiveMembers
        {
            get
            {
                return availableSourcePrimitiveMembers;
            }
            set
            {
                if (availableSourcePrimitiveMembers != value)
                {
                    availableSourcePrimitiveMembers = value;
                    OnPropertyChanged("AvailableSourcePrimitiveMembers");
                }
            }
        }

        public IList<MetaPersistentType> AvailablePersistentTypes
        {
            get
            {
                return availablePersistentTypes;
            }
            set
            {
                if (availablePersistentTypes != value)
                {
                    availablePersistentTypes = value;
                    OnPropertyChanged("AvailablePersistentTypes");
                }
            }
        }
        
    
        /// <summary>
        /// Replacing the list goes through UpdateDataGridItems, which also detaches the handlers of
        /// the old rows.
        /// </summary>
        public IList<DataGridMappingItem<MetaPrimitiveMember>> DataGridItems
        {
            get
            {
                return dataGridItems;
            }
            set
            {
                if (dataGridItems != value)
                {
                    dataGridItems = value;
                    OnPropertyChanged("DataGridItems");
                }
            }
        }
      
        public string TargetClassPropertiesHeader
        {
            get
            {
                return targetClassPropertiesHeader;
            }
            set
            {
                if (targetClassPropertiesHeader != value)
                {
                    targetClassPropertiesHeader = value;
                    OnPropertyChanged("TargetClassPropertiesHeader");
                }
            }
        }

        public string SourceClassPropertiesHeader
        {
            get
            {
                return sourceClassPropertiesHeader;
            }
            set
            {
                if (sourceClassPropertiesHeader != value)
                {
                    sourceClassPropertiesHeader = value;
                    OnPropertyChanged("SourceClassPropertiesHeader");
                }
            }
        }

        public string TargetPropertyName
        {
            get
            {
                return targetPropertyName;
            }
            set
            {
                if (targetPropertyName != value)
                {
                    targetPropertyName = value;
                    OnPropertyChanged("TargetPropertyName");
                }
            }
        }

        public string SourcePropertyName
        {
            get
            {
                return sourcePropertyName;
            }
            set
            {
                if (sourcePropertyName != value)
                {
                    sourcePropertyName = value;
                    OnPropertyChanged("SourcePropertyName");
                }
            }
        }

        /// <summary>
        /// Also raises TargetPropertyName, so anything bound to the name reacts;
        /// ValidateTargetPropertyName accepts any name while this flag is false.
        /// </summary>
        public bool CreateTargetMember
        {
            get
            {
                return createTargetMember;
            }
            set
            {
                if( createTargetMember != value)
                {
                    createTargetMember = value;
                    OnPropertyChanged("CreateTargetMember");
                    OnPropertyChanged("TargetPropertyName");
                }
            }
        }

        /// <summary>
        /// Also raises SourcePropertyName for the same reason as CreateTargetMember.
        /// </summary>
        public bool CreateSourceMember
        {
            get
            {
                return createSourceMember;
            }
            set
            {
                if(createSourceMember != value)
                {
                    createSourceMember = value;
                    OnPropertyChanged("CreateSourceMember");
                    OnPropertyChanged("SourcePropertyName");
                }
            }
        }

        public bool ClassComboBoxesEnabled
        {
            get
            {
                return classComboBoxesEnabled;
            }
            set
            {
                if (classComboBoxesEnabled != value)
                {
                    classComboBoxesEnabled = value;
                    OnPropertyChanged("ClassComboBoxesEnabled");
                }
            }
        }

        public string InformationText
        {
            get
            {
                return informationText;
            }
            set
            {
                if(informationText != value)
                {
                    informationText = value;
                    OnPropertyChanged("InformationText");
                }
            }
        }

        public bool IsJoinTableAssociation
        {
            get
            {
                return isJoinTableAssociation;
            }
            // Join-table and one-to-one are mutually exclusive. Turning this on clears the
            // isOneToOne field directly, without an IsOneToOne notification.
            set
            {
                if (isJoinTableAssociation != value)
                {
                    isJoinTableAssociation = value;
                    if (value)
                    {
                        isOneToOne = false;
                    }

                    OnPropertyChanged("IsJoinTableAssociation");
                }
            }
        }

        /// <summary>
        /// Mirror of IsJoinTableAssociation: setting true clears the join-table field without
        /// raising its notification. CalculateOneToOne usually sets it from the selected keys.
        /// </summary>
        internal bool IsOneToOne
        {
            get
            {
                return isOneToOne;
            }
            set
            {
                if (isOneToOne != value)
                {
                    isOneToOne = value;
                    if (value)
                    {
                        isJoinTableAssociation = false;
                    }

                    OnPropertyChanged("IsOneToOne");
                }
            }
        }

        /// <summary>
        /// Setting this raises no notification; a non-null value only stops
        /// UpdateNavigationPropertyNames from replacing the names.
        /// </summary>
        public MetaAssociation ExistingAssociation
        {
            get
            {
                return existingAssociation;
            }
            set
            {
                existingAssociation = value;
            }
        }

        /// <summary>
        /// Set by CheckIfPropertiesAreGenerated when the current name differs from the generated
        /// one; while true, UpdateNavigationPropertyNames keeps the user's name.
        /// </summary>
        public bool IsUserModifiedTargetProperty { get; set; }
        public bool IsUserModifiedSourceProperty { get; set; }
        /// <summary>
        /// Gates CheckIfPropertiesAreGenerated; Activate clears it while reloading so that row
        /// events fired during the load do not recompute the user-modified flags.
        /// </summary>
        public bool ShouldCheckProperties { get; set; }
        /// <summary>
        /// Source member picked in the first grid row, or null when that pick is not one of the
        /// source type's members. It feeds the generated property names.
        /// </summary>
        public MetaPrimitiveMember SelectedSourceItem { get; set; }

        /// <summary>
        /// Runs the base notification first, then the dependent updates. Every update that changes
        /// a property re-enters this method with that property's name.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Order matters: the grid rows are sized from the available member lists, so those
            // must be rebuilt first, and the names read the new grid.
            if (propertyName == "SourcePersistentType" || propertyName == "TargetPersistentType")
            {
                UpdateDataGridHeaders();
                UpdateAvailablePrimitiveMembers();
                UpdateDataGridItems();

                UpdateAssociationName();
                UpdateNavigationPropertyNames();
            }

            // Any change to an endpoint, a create flag or a name changes the sentences. Setters
            // only notify on real changes, so unchanged values do not rebuild the text.
            if (propertyName == "SourcePersistentType" || propertyName == "TargetPersistentType"
                || propertyName == "CreateSourceMember" || propertyName == "CreateTargetMember"
                || propertyName == "SourcePropertyName" || propertyName == "TargetPropertyName")
            {
                UpdateInformationText();
            }

            if (propertyName == "IsJoinTableAssociation")
            {
                UpdateNavigationPropertyNames();
            }

            if (propertyName == "IsOneToOne")
            {
                UpdateNavigationPropertyNames();
            }
        }

        /// <summary>
        /// Fills the property names from AssociationEditorUtils unless an existing association is
        /// being edited or the user has changed a name. Reassigning the current value raises
        /// nothing, because the setters compare.
        /// </summary>
        internal void UpdateNavigationPropertyNames()
        {
            if (this.ExistingAssociation != null)
            {
                return;
            }

            MetaPrimitiveMember currentSelectedSourceMember = null;
            // The first-row source member only shapes the names for a plain foreign-key
            // association whose target has exactly one identity member. For example, a target with
            // a composite key of two members always gets names generated without it.
            int indentityMembersCount = MetadataWorker.GetIdentityMembers(TargetPersistentType).Count;
            if (this.dataGridItems != null && indentityMembersCount == 1
                && this.IsJoinTableAssociation == false && this.IsOneToOne == false)
            {
                currentSelectedSourceMember = this.SelectedSourceItem;
            }
            
            // The fifth argument is the negation of IsOneToOne, so a one-to-one association asks
            // for the single-instance form of the names.
            var propNames = AssociationEditorUtils.GetNavigationPropertyNames(SourcePersistentType, TargetPersistentType, this.Bridge, IsJoinTableAssociation, !IsOneToOne, currentSelectedSourceMember);
            SourcePropertyName = IsUserModifiedSourceProperty ? SourcePropertyName : propNames.SourcePropertyName;
            TargetPropertyName = IsUserModifiedTargetProperty ? TargetPropertyName : propNames.TargetPropertyName;
        }

        /// <summary>
        /// Empty while either endpoint is missing; otherwise the model's naming strategy derives
        /// the name. This runs only from an endpoint type change.
        /// </summary>
        private void UpdateAssociationName()
        {
            if (SourcePersistentType == null || TargetPersistentType == null)
            {
                AssociationName = string.Empty;
                return;
            }

            AssociationName = Bridge.Worker.Context.NamingStrategy.GetAssociationName(SourcePersistentType, TargetPersistentType, Bridge.MetaModel, IsJoinTableAssociation);
        }

        /// <summary>
        /// Clears all state, then loads it from the session. The session must hold a DslBridge
        /// under "DslBridge" and an AssociationDataModel under "AssociationDataModel"; both are
        /// dereferenced without checks.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            //reset viewModel state
            ResetState();

            //initialize viewModel from session
            Bridge = session.GetData<DslBridge>("DslBridge");

            // The list is a copy sorted with MetaPersistentTypeComparer, so the model's own type
            // collection is not reordered.
            var availablePersistentTypes = new List<MetaPersistentType>(Bridge.MetaModel.PersistentTypes);
            availablePersistentTypes.Sort(new MetaPersistentTypeComparer());
            AvailablePersistentTypes = availablePersistentTypes;

            AssociationDataModel dataModel = session.GetData<AssociationDataModel>("AssociationDataModel");
            ClassComboBoxesEnabled = dataModel.EnableChangeOfEndpoints;

            // Loading the types here triggers the full rebuild, which needs Bridge, so Bridge is
            // assigned before this call.
            UpdateViewModelFromAssociationDataModel(dataModel);
            // The load can set SelectedSourceItem through row events, so it is cleared afterwards
            // and a fresh page starts without a first-row pick.
            this.SelectedSourceItem = null;

            this.ShouldCheckProperties = true;
        }

        /// <summary>
        /// Clearing the types first triggers their cascade, which nulls the member lists and the
        /// grid and empties the association name. The explicit assignments that follow then set
        /// every field to its start value. IsJoinTableAssociation and ExistingAssociation are not
        /// touched here; Initialize reloads them from the data model.
        /// </summary>
        internal void ResetState()
        {
            Bridge = null;
            SourcePersistentType = null;
            TargetPersistentType = null;
            AvailableTargetPrimitiveMembers = null;
            AvailableSourcePrimitiveMembers = null;
            AvailablePersistentTypes = null;
            DataGridItems = null;
            TargetClassPropertiesHeader = null;
            SourceClassPropertiesHeader = null;
            TargetPropertyName = null;
            SourcePropertyName = null;
            // Restoring true raises the create-flag notifications, which rebuild InformationText
            // only when both types are set, so after the types are cleared the text stays as set
            // below.
            CreateTargetMember = true;
            CreateSourceMember = true;
            ClassComboBoxesEnabled = true;
            InformationText = string.Empty;
            AssociationName = string.Empty;
            IsOneToOne = false;
        }

        /// <summary>
        /// Runs the base cancel, then drops all page state so a later Initialize starts clean.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            ResetState();
        }

        /// <summary>
        /// First records whether the names still match the generated ones, so a reload keeps the
        /// user's edits. It then reloads from the data model with checking switched off and
        /// switches checking back on.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            this.ShouldCheckProperties = true;
            CheckIfPropertiesAreGenerated(SelectedSourceItem);
            AssociationDataModel dataModel = session.GetData<AssociationDataModel>("AssociationDataModel");
            this.ShouldCheckProperties = false;
            UpdateViewModelFromAssociationDataModel(dataModel);
            this.ShouldCheckProperties = true;
        }

        /// <summary>
        /// Copies the data model into the view model. IsOneToOne goes first, so the name generation
        /// triggered by the type changes already uses the right cardinality. Names from the data
        /// model then override whatever was generated.
        /// </summary>
        private void UpdateViewModelFromAssociationDataModel(AssociationDataModel associationDataModel)
        {
            IsOneToOne = associationDataModel.IsOneToOneAssociation;
            this.SourcePersistentType = associationDataModel.SourcePersistentType;
            this.TargetPersistentType = associationDataModel.TargetPersistentType;
            this.SourcePropertyName = associationDataModel.SourcePropertyName;
            this.TargetPropertyName = associationDataModel.TargetPropertyName;
            this.CreateSourceMember = associationDataModel.CreateSourceMember;
            this.CreateTargetMember = associationDataModel.CreateTargetMember;
            // Applied after the names, so the names generated on this change are only kept when
            // the user-modified flags are clear. The existing association is set first, so an
            // edited association keeps its stored names.
            this.ExistingAssociation = associationDataModel.ExistingAssociation;
            this.IsJoinTableAssociation = associationDataModel.IsJoinTableAssociation;

            // Runs after the types so the grid rows exist. CalculateOneToOne then uses the
            // restored key selections, since it was suppressed during the row-by-row update.
            UpdateSelectedMembers(associationDataModel.SourceMembers, associationDataModel.TargetMembers);
            CalculateOneToOne();
            UpdateInformationText();
        }

        /// <summary>
        /// Records the user-modified flags, then writes back the endpoints, the selected key
        /// members from both grid columns, the create flags, the names and the one-to-one flag. The
        /// join-table flag, existing association and association name are not written.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            CheckIfPropertiesAreGenerated(this.SelectedSourceItem);
            AssociationDataModel dataModel = session.GetData<AssociationDataModel>("AssociationDataModel");
            dataModel.SourcePersistentType = SourcePersistentType;
            dataModel.TargetPersistentType = TargetPersistentType;

            // The source column is stored as SourceMembers and the target column as TargetMembers,
            // which is the pairing UpdateSelectedMembers expects on the next load.
            dataModel.SourceMembers = GetSelectedForeignKeyMembers();	
            dataModel.TargetMembers = GetSelectedPrimaryKeyMembers();

            dataModel.CreateSourceMember = CreateSourceMember;
            dataModel.CreateTargetMember = CreateTargetMember;

            dataModel.SourcePropertyName = this.SourcePropertyName;
            dataModel.TargetPropertyName = this.TargetPropertyName;

            dataModel.IsOneToOneAssociation = this.IsOneToOne;
        }

        /// <summary>
        /// Restores stored key selections row by row. For example, with 3 rows, 2 source members
        /// and 1 target member: row 0 gets (s0, t0), row 1 gets (s1, Null) and row 2 gets (Null,
        /// Null). If either list is null or empty, the grid keeps its rows as built.
        /// </summary>
        private void UpdateSelectedMembers(IList<MetaPrimitiveMember> sourceMembers, IList<MetaPrimitiveMember> targetMembers)
        {
            if (sourceMembers == null || targetMembers == null || DataGridItems == null)
            {
                return;
            }

            int dataGridItemsCount = DataGridItems.Count;
            int sourceMembersCount = sourceMembers.Count;
            int targetMembersCount = targetMembers.Count;

            if (sourceMembersCount == 0 || targetMembersCount == 0)
            {
                return;
            }

            // Each row assignment can fire DataGridItem_PropertyChanged; this flag only suppresses
            // the one-to-one calculation in that handler, not the name and text updates.
            updatingSelectedMembers = true;
            for (int i = 0; i < dataGridItemsCount; i++)
	        {
                MetaPrimitiveMember source = AssociationDataModel.NullPrimitiveMember;
                MetaPrimitiveMember target = AssociationDataModel.NullPrimitiveMember;
                if (i < sourceMembersCount)
                {
                    source = sourceMembers[i];
                }
                if (i < targetMembersCount)
                {
                    target = targetMembers[i];
                }

                DataGridItems[i].SelectedSourceItem = source;
                DataGridItems[i].SelectedTargetItem = target;
	        }
            updatingSelectedMembers = false;
        }

        /// <summary>
        /// A header is set only for an endpoint that is present; a cleared endpoint keeps its
        /// previous header text.
        /// </summary>
        private void UpdateDataGridHeaders()
        {
            if (SourcePersistentType != null)
            {
                SourceClassPropertiesHeader =  String.Format("{0} Properties", SourcePersistentType.Name);
            }

            if (TargetPersistentType != null)
            {
                TargetClassPropertiesHeader = String.Format("{0} Properties", TargetPersistentType.Name);
            }   
        }

        /// <summary>
        /// Unsubscribing from the old rows keeps discarded rows from driving recalculations after
        /// they are replaced.
        /// </summary>
        internal void UpdateDataGridItems()
        {
            if (DataGridItems != null)
            {
                foreach (var item in DataGridItems)
                {
                    item.PropertyChanged -= DataGridItem_PropertyChanged;
                }
            }

            DataGridItems = GetGridMappingItemsForSelectedEntities();
        }

        /// <summary>
        /// Builds one sentence per created navigation property. For example, a source Order and
        /// target Customer, not join-table and not one-to-one, with names Customer and Orders, give
        /// "Order can have 1(One) instance of Customer…", a blank line, then "Customer can have
        /// *(Many) instances of Order…". With either type missing, the previous text stays.
        /// </summary>
        private void UpdateInformationText()
        {
            if (SourcePersistentType == null || TargetPersistentType == null)
            {
                return;
            }

            StringBuilder informationBuilder = new StringBuilder();
            if (CreateSourceMember)
            {
                // The source end is "many" only for a join-table association; otherwise each
                // source instance points to one target.
                string sourceInfoString = IsJoinTableAssociation ? ManyNavigationMemberInformationText : OneNavigationMemberInformationText;

                informationBuilder.AppendFormat(sourceInfoString,
                    SourcePersistentType.Name,
                    TargetPersistentType.Name,
                    SourcePropertyName);

                // The two AppendLine calls end the first sentence and leave a blank line before
                // the target sentence.
                informationBuilder.AppendLine();
                informationBuilder.AppendLine();
            }

            if (CreateTargetMember)
            {
                // The target end is "one" only for one-to-one; otherwise a target owns many
                // sources.
                string targetInfoString = IsOneToOne ? OneNavigationMemberInformationText : ManyNavigationMemberInformationText;

                informationBuilder.AppendFormat(targetInfoString,
                    TargetPersistentType.Name,
                    SourcePersistentType.Name,
                    TargetPropertyName);       
            }

            InformationText = informationBuilder.ToString();
        }

        /// <summary>
        /// Derives cardinality from the key selection. It is skipped during bulk row updates and
        /// forced false for a join table. Otherwise it is one-to-one only when the source type has
        /// identity members and AreAllIdentityMembersUsedAsForeignKeys accepts the selected
        /// source-column members against them. A source without identity members is never
        /// one-to-one.
        /// </summary>
        internal void CalculateOneToOne()
        {
            if (updatingSelectedMembers)
            {
                return;
            }

            if (this.IsJoinTableAssociation)
            {
                this.IsOneToOne = false;
                return;
            }

            var selectedForeignKeys = GetSelectedForeignKeyMembers();
            IList<MetaPrimitiveMember> pkMembers = MetadataWorker.GetIdentityMembers(this.SourcePersistentType);
            this.IsOneToOne = pkMembers.Count > 0 && MetadataWorker.AreAllIdentityMembersUsedAsForeignKeys(pkMembers, selectedForeignKeys);
        }

        /// <summary>
        /// Returns null unless both types are set; UpdateAvailablePrimitiveMembers has already
        /// filled both lists by then. The row count is the smaller list size minus its two
        /// placeholders, but never fewer than the target's identity members. For example, 5 source
        /// and 3 target primitives give lists of 7 and 5, so min 5 minus 2 is 3 rows. A target with
        /// 1 identity member gets it in row 0 and Null in rows 1 and 2.
        /// </summary>
        private IList<DataGridMappingItem<MetaPrimitiveMember>> GetGridMappingItemsForSelectedEntities()
        {
            IList<DataGridMappingItem<MetaPrimitiveMember>> result = null;
            if (SourcePersistentType != null && TargetPersistentType != null)
            { 
                result = new List<DataGridMappingItem<MetaPrimitiveMember>>();
                IList<MetaPrimitiveMember> existingTargetFKs = MetadataWorker.GetIdentityMembers(this.TargetPersistentType);
                int existingTargetsCount = existingTargetFKs.Count;
                int rowCount = Math.Min(AvailableSourcePrimitiveMembers.Count, AvailableTargetPrimitiveMembers.Count) - 2;
                if (rowCount < existingTargetsCount)
                {
                    rowCount = existingTargetsCount;
                }

                for (int i = 0; i < rowCount; i++)
                {
                    MetaPrimitiveMember target = existingTargetsCount > i ? existingTargetFKs[i] : AssociationDataModel.NullPrimitiveMember;

                    // Every row starts with the Null source; users or UpdateSelectedMembers choose
                    // the foreign key members afterwards.
                    var item = UIHelper.CreateGridMappingItem<MetaPrimitiveMember>(AssociationDataModel.NullPrimitiveMember, target);

                    // Subscribed here and removed in UpdateDataGridItems; the handler reacts only
                    // to changes of the source column.
                    item.PropertyChanged += DataGridItem_PropertyChanged;
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// A source pick changes the first-row member, then cardinality, then the generated names,
        /// and then the sentences, in that order. Target column changes are ignored.
        /// </summary>
        private void DataGridItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("SelectedSourceItem".Equals(e.PropertyName))
            {
                SetSelectedSourceItemFromPropertyChanged();
                CalculateOneToOne();
                UpdateNavigationPropertyNames();
                UpdateInformationText();
            }
        }

        /// <summary>
        /// Checks the user-modified flags against the previous pick before replacing it, so a name
        /// that matched the old generated value is seen as generated. Only the first grid row is
        /// read; anything not in the source type's Members list becomes null.
        /// </summary>
        public void SetSelectedSourceItemFromPropertyChanged()
        {
            CheckIfPropertiesAreGenerated(this.SelectedSourceItem);
            var selectedSource = DataGridItems.FirstOrDefault().SelectedSourceItem;
            if (SourcePersistentType.Members.Contains(selectedSource))
            {
                this.SelectedSourceItem = selectedSource;
            }
            else
            {
                this.SelectedSourceItem = null;
            }           
        }

        /// <summary>
        /// Regenerates the names for the given member and marks each current name as user-modified
        /// when it differs from the result. For example, a current target name "Orders" against a
        /// generated "Orders" leaves the flag false. One-to-one and join-table associations are
        /// compared without a member, matching how they are generated.
        /// </summary>
        private void CheckIfPropertiesAreGenerated(MetaPrimitiveMember currentSelectedSourceMember)
        {
            if (this.ShouldCheckProperties)
            {
                var currentTargetProperty = this.TargetPropertyName;
                var currentSourceProperty = this.SourcePropertyName;
                if (this.IsOneToOne || this.IsJoinTableAssociation)
                {
                    currentSelectedSourceMember = null;
                }
                var generatedNavProps = AssociationEditorUtils.GetNavigationPropertyNames(
                    this.SourcePersistentType,
                    this.TargetPersistentType,
                    this.Bridge,
                    this.IsJoinTableAssociation,
                    !this.IsOneToOne,
                    currentSelectedSourceMember);

                IsUserModifiedTargetProperty = currentTargetProperty != generatedNavProps.TargetPropertyName;
                IsUserModifiedSourceProperty = currentSourceProperty != generatedNavProps.SourcePropertyName;
            }
        }

        /// <summary>
        /// Placeholders go in front; after the two inserts the order is NullPrimitiveMember,
        /// DefaultPrimitiveMember, then the type's members. The grid row count subtracts these two.
        /// </summary>
        private void UpdateAvailablePrimitiveMembers()
        {
            if (SourcePersistentType != null)
            {
                var availableMembers = MetadataWorker.GetAllPrimitiveMembers(SourcePersistentType).ToList();

                availableMembers.Insert(0, AssociationDataModel.DefaultPrimitiveMember);
                availableMembers.Insert(0, AssociationDataModel.NullPrimitiveMember);
                AvailableSourcePrimitiveMembers = availableMembers;
            }
            else
            {
                AvailableSourcePrimitiveMembers = null;
            }


            if (TargetPersistentType != null)
            {
                var availableMembers = MetadataWorker.GetAllPrimitiveMembers(TargetPersistentType).ToList();

                availableMembers.Insert(0, AssociationDataModel.DefaultPrimitiveMember);
                availableMembers.Insert(0, AssociationDataModel.NullPrimitiveMember);
                AvailableTargetPrimitiveMembers = availableMembers;
            }
            else
            {
                AvailableTargetPrimitiveMembers = null;
            }
        }

        /// <summary>
        /// The true flag selects the source column of the grid; the result is stored as the
        /// association's SourceMembers.
        /// </summary>
        internal IList<MetaPrimitiveMember> GetSelectedForeignKeyMembers()
        {
            IList<MetaPrimitiveMember> result = UIHelper.GetSelectedMetaItemsFromGridItems<MetaPrimitiveMember>(DataGridItems, true);

            return result;
        }

        /// <summary>
        /// The false flag selects the target column; the result is stored as TargetMembers.
        /// </summary>
        internal IList<MetaPrimitiveMember> GetSelectedPrimaryKeyMembers()
        {
            IList<MetaPrimitiveMember> result = UIHelper.GetSelectedMetaItemsFromGridItems<MetaPrimitiveMember>(DataGridItems, false);

            return result;
        }

        /// <summary>
        /// Checks only the named property but recomputes IsDataValid from all four cached results,
        /// so one failing property keeps the page invalid until it is checked again. Unknown names
        /// return an empty message and leave the cache unchanged.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            this.errorMessage = string.Empty;
            if (propertyName.Equals("SourcePersistentType"))
            {
                validSourcePersistentType = ValidateSourcePersistentType();
            }

            if (propertyName.Equals("TargetPersistentType"))
            {
                validTargetPersistentType = ValidatePersistentType();
            }

            if (propertyName.Equals("SourcePropertyName"))
            {
                validSourcePropertyName = ValidateSourcePropertyName();
            }

            if (propertyName.Equals("TargetPropertyName"))
            {
                validTargetPropertyName = ValidateTargetPropertyName();
            }

            this.IsDataValid = this.validSourcePersistentType && this.validTargetPersistentType && this.validSourcePropertyName && this.validTargetPropertyName;

            return this.errorMessage;
        }

        /// <summary>
        /// Passes when the target member is not created. Otherwise the name must be a valid
        /// identifier and must not equal the target type name exactly; string.Equals is
        /// case-sensitive here, so "customer" passes for type "Customer".
        /// </summary>
        private bool ValidateTargetPropertyName()
        {
            if (!this.CreateTargetMember)
            {
                return true;
            }
            if (!this.IsValidIdentifier(this.TargetPropertyName))
            {
                this.errorMessage = "You have to enter a valid property name.";
                return false;
            }
            if (this.TargetPersistentType != null && string.Equals(this.TargetPersistentType.Name, this.TargetPropertyName))
            {
                this.errorMessage = "The target property name cannot match the target persistent type name";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rules as ValidateTargetPropertyName, applied to the source end.
        /// </summary>
        private bool ValidateSourcePropertyName()
        {
            if (!this.CreateSourceMember)
            {
                return true;
            }
            if (!this.IsValidIdentifier(this.SourcePropertyName))
            {
                this.errorMessage = "You have to enter a valid property name.";
                return false;
            }
            if (this.SourcePersistentType != null && string.Equals(this.SourcePersistentType.Name, this.SourcePropertyName))
            {
                this.errorMessage = "The source property name cannot match the source persistent type name";
                return false;
            }

            return true;
        }

        private bool ValidatePersistentType()
        {
            if (this.TargetPersistentType == null)
            {
                this.errorMessage = "You have to select a target persistent type";
                return false;
            }

            return true;
        }

        private bool ValidateSourcePersistentType()
        {
            if (this.SourcePersistentType == null)
            {
                this.errorMessage = "You have to select a source persistent type";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null or empty always fails. The language-specific check runs only when the bridge
        /// carries naming settings; without them, any non-empty string passes.
        /// </summary>
        private bool IsValidIdentifier(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            if (Bridge != null && Bridge.ModelSettings != null && Bridge.ModelSettings.NamingSettings != null)
            {
                bool isValidIdentifier = NamingStrategyUtilities.IsValidIdentifier(identifier, Bridge.ModelSettings.NamingSettings.ProjectLanguage);

                if (!isValidIdentifier)
                {
                    return false;
                }
            }

            return true;
        }

        public override string Title
        {
            get
            {
                return "Configure an association using properties.";
            }
        }

        /// <summary>
        /// Also used as the tooltip title built in the constructor.
        /// </summary>
        public override string ShortName
        {
            get
            {
                return "Object View";
            }
        }

        public override TooltipData TooltipData
        {
            get
            {
                return this.tooltipData;
            }
        }

        /// <summary>
        /// Runs all four checks. Each call clears errorMessage and its returned message is
        /// discarded, so afterwards only IsDataValid reflects the combined result.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            ValidateProperty("SourcePersistentType");
            ValidateProperty("TargetPersistentType");
            ValidateProperty("SourcePropertyName");
            ValidateProperty("TargetPropertyName");
        }
    }
}
