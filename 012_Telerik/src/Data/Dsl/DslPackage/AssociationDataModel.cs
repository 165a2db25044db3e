/*
 * Holds the editable state of an association between two persistent types (classes, tables, join
 * table, paired key members and columns, navigation names and flags) and turns it into a
 * MetaAssociation. The public setters other than Bridge notify only on a real change, and
 * OnPropertyChanged then cascades: a class selection writes the matching table field, a table
 * selection may write the matching class field, assigning a member list refills the column list in
 * place and the reverse, and assigning ExistingAssociation loads every setting from it. The
 * cascades write backing fields or mutate lists in place where a property setter would start
 * another round, so the order of steps inside them matters. GetNewAssociation reads the final
 * state and builds the association through the bridge's Worker, copying end settings from
 * ExistingAssociation when one is loaded. RemovePartialMappings trims placeholder entries from the
 * paired lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Bridge must be assigned before any non-null table, or any column list holding real columns,
    /// is assigned, because those cascades call bridge.Worker; the navigation-name cascades also
    /// pass Bridge to AssociationEditorUtils.
    /// </summary>
    public class AssociationDataModel : INotifyPropertyChanged
    {
        private DslBridge bridge;
        private MetaAssociation existingAssociation;
        private MetaPersistentType sourcePersistentType;
        private MetaPersistentType targetPersistentType;
        private MetaTable sourceTable;
        private MetaTable targetTable;
        private MetaTable joinTable;
        private bool isJoinTableAssociation;
        private bool enableChangeOfEndpoints;

        private string associationName = String.Empty;
        /// <summary>
        /// The member lists are paired by index: slot i of SourceMembers goes with slot i of
        /// TargetMembers, which RemovePartialMemberMappings relies on when it trims them.
        /// </summary>
        private IList<MetaPrimitiveMember> sourceMembers = new List<MetaPrimitiveMember>();
        private IList<MetaPrimitiveMember> targetMembers = new List<MetaPrimitiveMember>();
        /// <summary>
        /// For a foreign-key association SourceColumns pairs slot by slot with TargetColumns; for a
        /// join-table association each of them pairs with its own join-table column list, as
        /// RemovePartialMappings shows.
        /// </summary>
        private IList<MetaColumn> sourceColumns = new List<MetaColumn>();
        private IList<MetaColumn> targetColumns = new List<MetaColumn>();
        private IList<MetaColumn> sourceJoinTableColumns = new List<MetaColumn>();
        private IList<MetaColumn> targetJoinTableColumns = new List<MetaColumn>();

        /// <summary>
        /// Both start true, so a new association gets two navigation ends unless a flag is cleared;
        /// UpdateAssociationEnds removes any end whose flag is false.
        /// </summary>
        private bool shouldCreateSourceMember = true;
        private bool shouldCreateTargetMember = true;

        private string sourcePropertyName = String.Empty;
        private string targetPropertyName = String.Empty;

        /// <summary>
        /// Records which side was assigned last: UpdateColumns (a member list was assigned) sets it
        /// true and UpdateMembers (a column list was assigned) sets it false.
        /// GetNewForeignKeyAssociation builds from members when true and from columns when false.
        /// </summary>
        private bool isAssociationDefinitionConceptual = true;

        /// <summary>
        /// Shared placeholders compared with ==. UpdateColumns and UpdateMembers translate each
        /// sentinel into its counterpart, and the RemovePartial*Mappings methods drop any pair
        /// holding a Null sentinel or two Default sentinels and turn a lone Default into null.
        /// </summary>
        internal static readonly MetaTable DefaultTable = new MetaTable("(Default)");
        internal static readonly MetaPrimitiveMember DefaultPrimitiveMember = new MetaPrimitiveMember("(Default)", "(Default)", new MetaPrimitiveType());
        internal static readonly MetaPrimitiveMember NullPrimitiveMember = new MetaPrimitiveMember();
        internal static readonly MetaColumn DefaultColumn = new MetaColumn("(Default)", null);
        internal static readonly MetaColumn NullColumn = new MetaColumn();

        /// <summary>
        /// MemberwiseClone shares the bridge, types, tables, ExistingAssociation and the
        /// PropertyChanged subscribers; only the six lists get new List instances holding the same
        /// items, so the in-place clears and fills done by the cascades on one copy don't reach the
        /// other.
        /// </summary>
        internal AssociationDataModel Clone()
        {
            AssociationDataModel association = this.MemberwiseClone() as AssociationDataModel;
            association.sourceMembers = new List<MetaPrimitiveMember>(this.sourceMembers);
            association.targetMembers = new List<MetaPrimitiveMember>(this.targetMembers);
            association.sourceColumns = new List<MetaColumn>(this.sourceColumns);
            association.targetColumns = new List<MetaColumn>(this.targetColumns);
            association.sourceJoinTableColumns = new List<MetaColumn>(this.sourceJoinTableColumns);
            association.targetJoinTableColumns = new List<MetaColumn>(this.targetJoinTableColumns);

            return association;
        }

        #region public properties
        /// <summary>
        /// The setter raises no notification, so changing the bridge recomputes nothing already
        /// derived from it.
        /// </summary>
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

        /// <summary>
        /// Used as the name of the association GetNewAssociation builds; overwritten with
        /// ExistingAssociation.Name whenever an existing association is loaded.
        /// </summary>
        public string AssociationName
        {
            get { return associationName; }
            set
            {
                if (associationName != value)
                {
                    associationName = value;
                    OnPropertyChanged("AssociationName");
                }
            }
        }

        /// <summary>
        /// Assigning a non-null association loads classes, end visibility, end names, keys and the
        /// name from it, in that order. Assigning null still notifies, but each loader returns
        /// early, so the current settings stay.
        /// </summary>
        public MetaAssociation ExistingAssociation
        {
            get { return existingAssociation; }
            set
            {
                if (existingAssociation != value)
                {
                    existingAssociation = value;
                    OnPropertyChanged("ExistingAssociation");
                }
            }
        }

        /// <summary>
        /// A change clears both member lists (only when the new type is non-null), writes
        /// sourceTable to the type's table or DefaultTable, or null for a null type, and recomputes
        /// both navigation names.
        /// </summary>
        public MetaPersistentType SourcePersistentType
        {
            get { return sourcePersistentType; }
            set
            {
                if (sourcePersistentType != value)
                {
                    sourcePersistentType = value;
                    OnPropertyChanged("SourcePersistentType");
                }
            }
        }

        /// <summary>
        /// A change always clears both member lists, then writes targetTable the same way as the
        /// source side and recomputes both navigation names.
        /// </summary>
        public MetaPersistentType TargetPersistentType
        {
            get { return targetPersistentType; }
            set
            {
                if (targetPersistentType != value)
                {
                    targetPersistentType = value;
                    OnPropertyChanged("TargetPersistentType");
                }
            }
        }

        /// <summary>
        /// A change clears both column lists and, when the table maps to a type whose table differs
        /// from the current source type's, writes that type straight to sourcePersistentType; a
        /// null table clears the type. Both navigation names are then recomputed.
        /// </summary>
        public MetaTable SourceTable
        {
            get { return sourceTable; }
            set
            {
                if (sourceTable != value)
                {
                    sourceTable = value;
                    OnPropertyChanged("SourceTable");
                }
            }
        }

        /// <summary>
        /// Target counterpart of SourceTable; both column lists are cleared here as well.
        /// </summary>
        public MetaTable TargetTable
        {
            get { return targetTable; }
            set
            {
                if (targetTable != value)
                {
                    targetTable = value;
                    OnPropertyChanged("TargetTable");
                }
            }
        }

        /// <summary>
        /// Holding DefaultTable makes GetNewJoinTableAssociation pass a null table and empty column
        /// lists to the Worker.
        /// </summary>
        public MetaTable JoinTable
        {
            get { return joinTable; }
            set
            {
                if (joinTable != value)
                {
                    joinTable = value;
                    OnPropertyChanged("JoinTable");
                }
            }
        }

        /// <summary>
        /// Assigning a list with different contents replaces the reference and refills
        /// SourceColumns in place from the members and SourceTable. Editing the returned list
        /// directly triggers nothing.
        /// </summary>
        public IList<MetaPrimitiveMember> SourceMembers
        {
            get
            {
                return this.sourceMembers;
            }
            set
            {
                if (AreCollectionsDifferent(sourceMembers, value))
                {
                    this.sourceMembers = value;
                    OnPropertyChanged("SourceMembers");
                }
            }
        }


        /// <summary>
        /// Same as SourceMembers, but refills TargetColumns using TargetTable.
        /// </summary>
        public IList<MetaPrimitiveMember> TargetMembers
        {
            get
            {
                return this.targetMembers;

            }
            set
            {
                if (AreCollectionsDifferent(targetMembers, value))
                {
                    this.targetMembers = value;
                    OnPropertyChanged("TargetMembers");
                }
            }
        }

        /// <summary>
        /// Assigning a list with different contents refills SourceMembers in place, one member per
        /// column, and marks the definition as column based for GetNewForeignKeyAssociation.
        /// </summary>
        public IList<MetaColumn> SourceColumns
        {
            get
            {
                return this.sourceColumns;

            }
            set
            {
                if (AreCollectionsDifferent(sourceColumns, value))
                {
                    sourceColumns = value;
                    OnPropertyChanged("SourceColumns");
                }
            }
        }

        /// <summary>
        /// Same as SourceColumns, refilling TargetMembers instead.
        /// </summary>
        public IList<MetaColumn> TargetColumns
        {
            get
            {
                return this.targetColumns;

            }
            set
            {
                if (AreCollectionsDifferent(targetColumns, value))
                {
                    targetColumns = value;
                    OnPropertyChanged("TargetColumns");
                }
            }
        }

        /// <summary>
        /// No cascade follows an assignment; the list is only read when a join-table association is
        /// built and when partial mappings are trimmed, where it pairs by index with SourceColumns.
        /// </summary>
        public IList<MetaColumn> SourceJoinTableColumns
        {
            get
            {
                return this.sourceJoinTableColumns;

            }
            set
            {
                if (AreCollectionsDifferent(sourceJoinTableColumns, value))
                {
                    sourceJoinTableColumns = value;
                    OnPropertyChanged("SourceJoinTableColumns");
                }
            }
        }

        /// <summary>
        /// Like SourceJoinTableColumns, but paired by index with TargetColumns.
        /// </summary>
        public IList<MetaColumn> TargetJoinTableColumns
        {
            get
            {
                return this.targetJoinTableColumns;

            }
            set
            {
                if (AreCollectionsDifferent(targetJoinTableColumns, value))
                {
                    targetJoinTableColumns = value;
                    OnPropertyChanged("TargetJoinTableColumns");
                }
            }
        }

        public bool EnableChangeOfEndpoints
        {
            get { return enableChangeOfEndpoints; }
            set
            {
                if (enableChangeOfEndpoints != value)
                {
                    enableChangeOfEndpoints = value;
                    OnPropertyChanged("EnableChangeOfEndpoints");
                }
            }
        }

        /// <summary>
        /// False makes the built association drop its source end; for a foreign-key association it
        /// also steers GetAssociationType between Association, OneToMany and ManyToOne.
        /// </summary>
        public bool CreateSourceMember
        {
            get
            {
                return this.shouldCreateSourceMember;
            }
            set
            {
                if (shouldCreateSourceMember != value)
                {
                    shouldCreateSourceMember = value;
                    OnPropertyChanged("CreateSourceMember");
                }
            }
        }

        /// <summary>
        /// False drops the target end; for a join-table association it also picks OneWayManyToMany
        /// instead of ManyToMany.
        /// </summary>
        public bool CreateTargetMember
        {
            get
            {
                return this.shouldCreateTargetMember;
            }
            set
            {
                if (shouldCreateTargetMember != value)
                {
                    shouldCreateTargetMember = value;
                    OnPropertyChanged("CreateTargetMember");
                }
            }
        }

        /// <summary>
        /// Decides which builder GetNewAssociation uses and how RemovePartialMappings pairs the
        /// column lists; a change also swaps navigation names that are still the suggestions for
        /// the previous kind, for new associations only.
        /// </summary>
        public bool IsJoinTableAssociation
        {
            get { return isJoinTableAssociation; }
            set
            {
                if (isJoinTableAssociation != value)
                {
                    isJoinTableAssociation = value;
                    OnPropertyChanged("IsJoinTableAssociation");
                }
            }
        }

        /// <summary>
        /// Overwritten by a fresh suggestion whenever either class or table changes, and copied to
        /// the new association's source end by UpdateAssociationEndsNames.
        /// </summary>
        public string SourcePropertyName
        {
            get { return sourcePropertyName; }
            set
            {
                if (sourcePropertyName != value)
                {
                    sourcePropertyName = value;
                    OnPropertyChanged("SourcePropertyName");
                }
            }
        }
        public string TargetPropertyName
        {
            get { return targetPropertyName; }
            set
            {
                if (targetPropertyName != value)
                {
                    targetPropertyName = value;
                    OnPropertyChanged("TargetPropertyName");
                }
            }
        }

        /// <summary>
        /// Raises no notification, so changing it recomputes nothing at once; it is read the next
        /// time names are suggested (negated, as the fifth argument) and by GetAssociationType for
        /// a foreign-key association.
        /// </summary>
        internal bool IsOneToOneAssociation { get; set; }

        /// <summary>
        /// Returns false for the same instance and true when either list is null or the counts
        /// differ. Otherwise the items are compared slot by slot, so [a, b] against [b, a] counts
        /// as different. Assigning back the list that is
        /// already held never notifies, even after it was edited in place.
        /// </summary>
        private bool AreCollectionsDifferent<T>(IList<T> firstCollection, IList<T> secondCollection)
        {
            if (firstCollection == secondCollection)
            {
                return false;
            }

            if (firstCollection != null
                && secondCollection != null
                && firstCollection.Count == secondCollection.Count)
            {
                for (int i = 0; i < secondCollection.Count; i++)
                {
                    // EqualityComparer<T>.Default uses the item type's Equals, so a distinct list
                    // holding equal items in the same order counts as unchanged and the old
                    // reference is kept.
                    if (!EqualityComparer<T>.Default.Equals(firstCollection[i], secondCollection[i]))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="AssociationDataModel.PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Subscribers hear of the change before the cascades run; a cascade that sets another
            // property re-enters this method with that property's name.
            if (propertyName == "SourcePersistentType")
            {
                UpdateSourcePersistentType();
                UpdateNavigationPropertyNames();
            }

            if (propertyName == "TargetPersistentType")
            {
                UpdateTargetPersistentType();
                UpdateNavigationPropertyNames();
            }

            if (propertyName == "SourceTable")
            {
                UpdateSourceTable();
                UpdateNavigationPropertyNames();
            }

            if (propertyName == "TargetTable")
            {
                UpdateTargetTable();
                UpdateNavigationPropertyNames();
            }

            // Unlike a class or table change, this does not overwrite both names; only names still
            // equal to the previous kind's suggestions are swapped.
            if (propertyName == "IsJoinTableAssociation")
            {
                UpdateNavigationPropertyNamesOnJoinTableChange();
            }

            // The fill methods mutate the other list in place instead of assigning it, so a
            // columns-to-members refill never comes back here as a members change.
            if (propertyName == "SourceColumns")
            {
                UpdateMembers(SourceColumns, SourceMembers);
            }

            if (propertyName == "TargetColumns")
            {
                UpdateMembers(TargetColumns, TargetMembers);
            }

            if (propertyName == "SourceMembers")
            {
                UpdateColumns(SourceMembers, SourceColumns, SourceTable);
            }

            if (propertyName == "TargetMembers")
            {
                UpdateColumns(TargetMembers, TargetColumns, TargetTable);
            }

            // Order matters: setting the classes overwrites the names with suggestions, so the
            // existing ends' names must be loaded after it; loading keys then sets
            // IsJoinTableAssociation, whose name swap is skipped because ExistingAssociation is
            // set.
            if (propertyName == "ExistingAssociation")
            {
                UpdateClassSelectionForExistingAssociation();
                UpdateNavigationMemberVisibilityForExistingAssociation();
                UpdateNavigationMemberNamesForExistingAssociation();
                UpdateSelectedMembersForExistingAssociation();
                UpdateAssociationName();
            }
        }

        /// <summary>
        /// A null ExistingAssociation leaves the typed name untouched.
        /// </summary>
        private void UpdateAssociationName()
        {
            if (ExistingAssociation != null)
            {
                this.AssociationName = ExistingAssociation.Name;
            }
        }

        /// <summary>
        /// Only foreign-key and join-table associations are loaded; any other kind leaves the keys
        /// and IsJoinTableAssociation as they were.
        /// </summary>
        private void UpdateSelectedMembersForExistingAssociation()
        {
            MetaForeignKeyAssociation foreignKeyAssociation = ExistingAssociation as MetaForeignKeyAssociation;

            if (foreignKeyAssociation != null)
            {
                UpdateSettingsForForeignKeyAssociation(foreignKeyAssociation);
            }
            else
            {
                MetaJoinTableAssociation joinTableAssociation = ExistingAssociation as MetaJoinTableAssociation;
                if (joinTableAssociation != null)
                {
                    UpdateSettingsForJoinTableAssociation(joinTableAssociation);
                }
            }
        }

        /// <summary>
        /// A missing join table becomes DefaultTable, which later makes GetNewJoinTableAssociation
        /// pass no table and no columns. The source and target keys go through the list setters and
        /// their cascades, the join-table lists do not.
        /// </summary>
        private void UpdateSettingsForJoinTableAssociation(MetaJoinTableAssociation joinTableAssociation)
        {
            if (joinTableAssociation == null)
            {
                return;
            }

            this.IsJoinTableAssociation = true;
            this.JoinTable = joinTableAssociation.JoinTable ?? DefaultTable;

            UpdateSourceKeys(joinTableAssociation);
            UpdateTargetKeys(joinTableAssociation);
            UpdateJoinTableSourceKeys(joinTableAssociation);
            UpdateJoinTableTargetKeys(joinTableAssociation);
        }

        /// <summary>
        /// Only the source and target key lists are loaded; the join-table column lists keep
        /// whatever they already held.
        /// </summary>
        private void UpdateSettingsForForeignKeyAssociation(MetaForeignKeyAssociation foreignKeyAssociation)
        {
            if (foreignKeyAssociation == null)
            {
                return;
            }

            this.IsJoinTableAssociation = false;

            UpdateSourceKeys(foreignKeyAssociation);
            UpdateTargetKeys(foreignKeyAssociation);
        }

        /// <summary>
        /// When the association reports source relational keys, a column list is built from its
        /// parts and assigned to SourceColumns, which refills SourceMembers; otherwise a member
        /// list is built the same way and assigned to SourceMembers, which refills SourceColumns
        /// from SourceTable.
        /// </summary>
        private void UpdateSourceKeys(MetaAssociation association)
        {
            IList<MetaColumn> columns = association.GetSourceRelationalKeys();
            // The returned keys only choose the branch; the list actually assigned is rebuilt from
            // the association parts below.
            if (columns != null && columns.Count > 0)
            {
                columns = new List<MetaColumn>();
                // A ForeignKeyPart contributes its foreign-key column and a SourcePart its
                // identity column; other part kinds are skipped, and a missing column becomes
                // DefaultColumn so the slot still exists.
                foreach (MetaAssociationPart part in association.AssociationParts)
                {
                    if (part.AssociationPartType == AssociationPartType.ForeignKeyPart)
                    {
                        MetaColumn foreignKeyColumn = part.ForeignKeyColumn != null ? part.ForeignKeyColumn : DefaultColumn;
                        columns.Add(foreignKeyColumn);
                    }
                    else if (part.AssociationPartType == AssociationPartType.SourcePart)
                    {
                        MetaColumn identityColumn = part.IdentityColumn != null ? part.IdentityColumn : DefaultColumn;
                        columns.Add(identityColumn);
                    }
                }
                SourceColumns = columns;
            }
            else
            {
                IList<MetaPrimitiveMember> members = new List<MetaPrimitiveMember>();

                foreach (MetaAssociationPart part in association.AssociationParts)
                {
                    if (part.AssociationPartType == AssociationPartType.ForeignKeyPart)
                    {
                        MetaPrimitiveMember foreignKeyMember = part.ForeignKeyMember != null ? part.ForeignKeyMember : DefaultPrimitiveMember;
                        members.Add(foreignKeyMember);
                    }
                    else if (part.AssociationPartType == AssociationPartType.SourcePart)
                    {
                        MetaPrimitiveMember identityMember = part.IdentityMember != null ? part.IdentityMember : DefaultPrimitiveMember;
                        members.Add(identityMember);
                    }
                }

                // With no matching parts, one DefaultPrimitiveMember is added per identity member
                // of the target type; a target with a two-member identity yields [Default,
                // Default], the same count UpdateTargetKeys puts in TargetMembers from that
                // identity.
                if (members.Count == 0)
                {
                    MetaPersistentType type = association.Target as MetaPersistentType;
                    IList<MetaPrimitiveMember> identityMembers = MetadataWorker.GetIdentityMembers(type);
                    foreach (MetaPrimitiveMember member in identityMembers)
                    {
                        members.Add(DefaultPrimitiveMember);
                    }
                }

                this.SourceMembers = members;
            }
        }

        /// <summary>
        /// Takes the identity column or member of every ForeignKeyPart and TargetPart, in part
        /// order, so its slots line up with the source slots built by UpdateSourceKeys from the
        /// same parts.
        /// </summary>
        private void UpdateTargetKeys(MetaAssociation association)
        {
            IList<MetaColumn> columns = association.GetTargetRelationalKeys();

            if (columns != null && columns.Count > 0)
            {
                columns = new List<MetaColumn>();
                foreach (MetaAssociationPart part in association.AssociationParts)
                {
                    if (part.AssociationPartType == AssociationPartType.ForeignKeyPart ||
                        part.AssociationPartType == AssociationPartType.TargetPart)
                    {
                        MetaColumn identityColumn = part.IdentityColumn != null ? part.IdentityColumn : DefaultColumn;
                        columns.Add(identityColumn);
                    }
                }

                TargetColumns = columns;
            }
            else
            {
                IList<MetaPrimitiveMember> members = new List<MetaPrimitiveMember>();
                foreach (MetaAssociationPart part in association.AssociationParts)
                {
                    if (part.AssociationPartType == AssociationPartType.ForeignKeyPart ||
                        part.AssociationPartType == AssociationPartType.TargetPart)
                    {
                        MetaPrimitiveMember identityMember = part.IdentityMember != null ? part.IdentityMember : DefaultPrimitiveMember;
                        members.Add(identityMember);
                    }
                }
                // Fallbacks: first the target type's own identity members, then a single
                // DefaultPrimitiveMember, so TargetMembers is never assigned an empty list here.
                if (members == null || members.Count == 0)
                {
                    members = MetadataWorker.GetIdentityMembers(association.Target as MetaPersistentType);
                }
                if (members == null || members.Count == 0)
                {
                    members = new List<MetaPrimitiveMember>() { DefaultPrimitiveMember };
                }
                TargetMembers = members;
            }
        }

        /// <summary>
        /// Collects the foreign-key column of each SourcePart, with DefaultColumn for a missing
        /// one; with no SourcePart, one DefaultColumn is added per identity member of the source
        /// type. The assignment starts no cascade.
        /// </summary>
        private void UpdateJoinTableSourceKeys(MetaJoinTableAssociation joinTableAssociation)
        {
            IList<MetaColumn> columns = new List<MetaColumn>();
            foreach (MetaAssociationPart part in joinTableAssociation.AssociationParts)
            {
                if (part.AssociationPartType == AssociationPartType.SourcePart)
                {
                    MetaColumn foreignKeyColumn = part.ForeignKeyColumn != null ? part.ForeignKeyColumn : DefaultColumn;
                    columns.Add(foreignKeyColumn);
                }
            }
            if (columns.Count == 0)
            {
                MetaPersistentType type = joinTableAssociation.Source as MetaPersistentType;
                IList<MetaPrimitiveMember> members = MetadataWorker.GetIdentityMembers(type);
                foreach (MetaPrimitiveMember member in members)
                {
                    columns.Add(DefaultColumn);
                }
            }

            SourceJoinTableColumns = columns;
        }

        /// <summary>
        /// Mirror of UpdateJoinTableSourceKeys for TargetPart entries, padding from the target
        /// type's identity when none exist.
        /// </summary>
        private void UpdateJoinTableTargetKeys(MetaJoinTableAssociation joinTableAssociation)
        {
            IList<MetaColumn> columns = new List<MetaColumn>();
            foreach (MetaAssociationPart part in joinTableAssociation.AssociationParts)
            {
                if (part.AssociationPartType == AssociationPartType.TargetPart)
                {
                    MetaColumn foreignKeyColumn = part.ForeignKeyColumn != null ? part.ForeignKeyColumn : DefaultColumn;
                    columns.Add(foreignKeyColumn);
                }
            }

            if (columns.Count == 0)
            {
                MetaPersistentType type = joinTableAssociation.Target as MetaPersistentType;
                IList<MetaPrimitiveMember> members = MetadataWorker.GetIdentityMembers(type);
                foreach (MetaPrimitiveMember member in members)
                {
                    columns.Add(DefaultColumn);
                }
            }

            TargetJoinTableColumns = columns;
        }

        /// <summary>
        /// Each flag follows whether the existing association has that end, so a rebuilt
        /// association drops an end the existing one lacked.
        /// </summary>
        private void UpdateNavigationMemberVisibilityForExistingAssociation()
        {
            if (ExistingAssociation == null)
            {
                return;
            }

            if (ExistingAssociation.SourceEnd != null)
            {
                CreateSourceMember = true;
            }
            else
            {
                CreateSourceMember = false;
            }

            if (ExistingAssociation.TargetEnd != null)
            {
                CreateTargetMember = true;
            }
            else
            {
                CreateTargetMember = false;
            }
        }

        /// <summary>
        /// Runs after the class selection has filled in suggested names and replaces them with the
        /// existing ends' property names; an end that is absent keeps its suggestion.
        /// </summary>
        private void UpdateNavigationMemberNamesForExistingAssociation()
        {
            if (ExistingAssociation == null)
            {
                return;
            }

            MetaNavigationMember sourceNavigationMember = ExistingAssociation.SourceEnd;
            MetaNavigationMember targetNavigationMember = ExistingAssociation.TargetEnd;

            if (sourceNavigationMember != null)
            {
                SourcePropertyName = sourceNavigationMember.PropertyName;
            }

            if (targetNavigationMember != null)
            {
                TargetPropertyName = targetNavigationMember.PropertyName;
            }
        }

        /// <summary>
        /// Both names are overwritten unconditionally, so any typed names are lost when a class or
        /// table changes.
        /// </summary>
        private void UpdateNavigationPropertyNames()
        {
            SourceTargetNamesHelper navigationPropertyNames = AssociationEditorUtils.GetNavigationPropertyNames(this.SourcePersistentType, this.TargetPersistentType, this.Bridge, this.IsJoinTableAssociation, !this.IsOneToOneAssociation, null);

            this.SourcePropertyName = navigationPropertyNames.SourcePropertyName;
            this.TargetPropertyName = navigationPropertyNames.TargetPropertyName;
        }

        /// <summary>
        /// IsJoinTableAssociation already holds its new value here, so the negated call yields the
        /// suggestions for the old kind. A name still equal to its old-kind suggestion is replaced
        /// by the new-kind one, while a typed name differs and is kept. Loaded associations are
        /// skipped entirely.
        /// </summary>
        private void UpdateNavigationPropertyNamesOnJoinTableChange()
        {
            SourceTargetNamesHelper navigationPropertyNames = AssociationEditorUtils.GetNavigationPropertyNames(this.SourcePersistentType, this.TargetPersistentType, this.Bridge, this.IsJoinTableAssociation, !this.IsOneToOneAssociation, null);

            if (ExistingAssociation == null)
            {
                SourceTargetNamesHelper differentKindNavigationPropertyNames = AssociationEditorUtils.GetNavigationPropertyNames(this.SourcePersistentType, this.TargetPersistentType, this.Bridge, !this.IsJoinTableAssociation, !this.IsOneToOneAssociation, null);

                if (String.Equals(this.SourcePropertyName, differentKindNavigationPropertyNames.SourcePropertyName))
                {
                    this.SourcePropertyName = navigationPropertyNames.SourcePropertyName;
                }

                if (String.Equals(this.TargetPropertyName, differentKindNavigationPropertyNames.TargetPropertyName))
                {
                    this.TargetPropertyName = navigationPropertyNames.TargetPropertyName;
                }
            }
        }

        /// <summary>
        /// Goes through the properties, so each type triggers its table update and a name
        /// recomputation; an end that is not a MetaPersistentType becomes null, which clears the
        /// matching table.
        /// </summary>
        private void UpdateClassSelectionForExistingAssociation()
        {
            if (ExistingAssociation == null)
            {
                return;
            }

            this.SourcePersistentType = ExistingAssociation.Source as MetaPersistentType;
            this.TargetPersistentType = ExistingAssociation.Target as MetaPersistentType;
        }

        /// <summary>
        /// Clears the column list in place and, unless the table is null or DefaultTable, adds one
        /// column per member: the member's mapped column, NullColumn for NullPrimitiveMember,
        /// otherwise DefaultColumn. With no real table the list stays empty.
        /// </summary>
        private void UpdateColumns(IList<MetaPrimitiveMember> members, IList<MetaColumn> columns, MetaTable columnsTable)
        {
            // Set before the early return, so assigning members always makes
            // GetNewForeignKeyAssociation build from members, even without a table.
            this.isAssociationDefinitionConceptual = true;

            columns.Clear();

            if (columnsTable == null || columnsTable == DefaultTable)
            {
                return;
            }

            foreach (MetaPrimitiveMember member in members)
            {
                MetaColumn column = AssociationDataModel.DefaultColumn;
                if (member.Column != null)
                {
                    column = member.Column;
                }
                else if (member == AssociationDataModel.NullPrimitiveMember)
                {
                    column = AssociationDataModel.NullColumn;
                }
                columns.Add(column);
            }
        }

        /// <summary>
        /// Inverse of UpdateColumns: NullColumn maps to NullPrimitiveMember, DefaultColumn to
        /// DefaultPrimitiveMember, and any other column to the member the Worker finds mapped to
        /// it, with a missing or invisible member becoming DefaultPrimitiveMember.
        /// </summary>
        private void UpdateMembers(IList<MetaColumn> columns, IList<MetaPrimitiveMember> members)
        {
            members.Clear();

            foreach (MetaColumn column in columns)
            {
                MetaPrimitiveMember member = AssociationDataModel.NullPrimitiveMember;
                if (column == AssociationDataModel.NullColumn)
                {
                    member = AssociationDataModel.NullPrimitiveMember;
                }
                else if (column == AssociationDataModel.DefaultColumn)
                {
                    member = AssociationDataModel.DefaultPrimitiveMember;
                }
                else
                {
                    // Only real columns reach this lookup, so bridge must be set before a list
                    // holding them is assigned.
                    member = this.bridge.Worker.FindMetaPrimitiveMemberMappedToColumn(column);

                    if (member == null || !member.IsVisible)
                    {
                        member = AssociationDataModel.DefaultPrimitiveMember;
                    }
                }
                members.Add(member);
            }

            isAssociationDefinitionConceptual = false;
        }

        /// <summary>
        /// Both column lists are cleared. The matching type is written to the field, not the
        /// property, so UpdateTargetPersistentType does not run and cannot clear the members or
        /// reset the table; a type is taken only when none is selected or the current one maps to
        /// another table, and when no type maps to the table the current type stays.
        /// </summary>
        private void UpdateTargetTable()
        {
            SourceColumns.Clear();
            TargetColumns.Clear();

            if (targetTable != null)
            {
                MetaPersistentType type = bridge.Worker.FindMetaPersistentTypeForTable(targetTable);
                if (type != null && (targetPersistentType == null || type.Table != targetPersistentType.Table))
                {
                    targetPersistentType = type;
                    return;
                }
            }
            else
            {
                targetPersistentType = null;
            }
        }

        /// <summary>
        /// Source counterpart of UpdateTargetTable; it also clears TargetColumns.
        /// </summary>
        private void UpdateSourceTable()
        {
            SourceColumns.Clear();
            TargetColumns.Clear();

            if (sourceTable != null)
            {
                MetaPersistentType type = bridge.Worker.FindMetaPersistentTypeForTable(sourceTable);
                if (type != null && (sourcePersistentType == null || type.Table != sourcePersistentType.Table))
                {
                    sourcePersistentType = type;
                    return;
                }
            }
            else
            {
                sourcePersistentType = null;
            }
        }

        /// <summary>
        /// The table is written to the field, so UpdateTargetTable does not run and the column
        /// lists are not cleared or looked up here. A type without a table gets DefaultTable, which
        /// makes UpdateColumns leave the target columns empty.
        /// </summary>
        private void UpdateTargetPersistentType()
        {
            this.SourceMembers.Clear();
            this.TargetMembers.Clear();

            if (targetPersistentType != null)
            {
                MetaTable type = targetPersistentType.Table;
                targetTable = type != null ? type : AssociationDataModel.DefaultTable;
            }
            else
            {
                targetTable = null;
            }
        }

        /// <summary>
        /// Unlike the target side, the member lists are cleared only when a type is set; setting
        /// null just drops the table.
        /// </summary>
        private void UpdateSourcePersistentType()
        {
            if (sourcePersistentType != null)
            {
                this.SourceMembers.Clear();
                this.TargetMembers.Clear();

                MetaTable type = sourcePersistentType.Table;
                sourceTable = type != null ? type : AssociationDataModel.DefaultTable;
            }
            else
            {
                sourceTable = null;
            }
        }

        #endregion

        #region create association members
        /// <summary>
        /// The association type is fixed from the flags before any end is removed or named.
        /// Example: a foreign-key association with only CreateSourceMember set becomes OneToMany
        /// and then loses its target end in UpdateAssociationEnds.
        /// </summary>
        public MetaAssociation GetNewAssociation()
        {
            MetaPersistentType sourcePersistentType = SourcePersistentType;
            MetaPersistentType targetPersistentType = TargetPersistentType;
            AssociationType associationType = GetAssociationType();

            MetaAssociation association = null;

            if (IsJoinTableAssociation)
            {
                association = GetNewJoinTableAssociation(sourcePersistentType, targetPersistentType, associationType);
            }
            else
            {
                association = GetNewForeignKeyAssociation(sourcePersistentType, targetPersistentType, associationType);
            }

            // UpdateAssociationEndsNames, called from the synchronization, throws if the Worker
            // returned an association lacking an end that a flag asks for.
            association.Name = AssociationName;
            SynchronizeNewAssociationProperties(association);

            return association;
        }

        /// <summary>
        /// Drops unwanted ends, names the rest, then, only for ends present on both the new and the
        /// existing association, copies access, null-value, loading, data access, dependency,
        /// inheritance and description settings; IsManaged is copied only when
        /// ShouldSynchronizeIsManaged allows, and custom attributes come last.
        /// </summary>
        private void SynchronizeNewAssociationProperties(MetaAssociation newAssociation)
        {
            UpdateAssociationEnds(newAssociation);
            UpdateAssociationEndsNames(newAssociation);

            if (ShouldSynchronizeSourceEnd(newAssociation))
            {
                newAssociation.SourceEnd.MemberAccessModifier = ExistingAssociation.SourceEnd.MemberAccessModifier;
                newAssociation.SourceEnd.NullValueBehavior = ExistingAssociation.SourceEnd.NullValueBehavior;
                newAssociation.SourceEnd.LoadingBehavior = ExistingAssociation.SourceEnd.LoadingBehavior;
                newAssociation.SourceEnd.DataAccessKind = ExistingAssociation.SourceEnd.DataAccessKind;
                if (ShouldSynchronizeIsManaged(newAssociation, ExistingAssociation))
                {
                    newAssociation.SourceEnd.IsManaged = ExistingAssociation.SourceEnd.IsManaged;
                }
                newAssociation.SourceEnd.IsDependent = ExistingAssociation.SourceEnd.IsDependent;
                newAssociation.SourceEnd.MemberInheritanceModifier = ExistingAssociation.SourceEnd.MemberInheritanceModifier;
                newAssociation.SourceEnd.Description = ExistingAssociation.SourceEnd.Description;
            }

            if (ShouldSynchronizeTargetEnd(newAssociation))
            {
                newAssociation.TargetEnd.MemberAccessModifier = ExistingAssociation.TargetEnd.MemberAccessModifier;
                newAssociation.TargetEnd.NullValueBehavior = ExistingAssociation.TargetEnd.NullValueBehavior;
                newAssociation.TargetEnd.LoadingBehavior = ExistingAssociation.TargetEnd.LoadingBehavior;
                newAssociation.TargetEnd.DataAccessKind = ExistingAssociation.TargetEnd.DataAccessKind;
                if (ShouldSynchronizeIsManaged(newAssociation, ExistingAssociation))
                {
                    newAssociation.TargetEnd.IsManaged = ExistingAssociation.TargetEnd.IsManaged;
                }
                newAssociation.TargetEnd.IsDependent = ExistingAssociation.TargetEnd.IsDependent;
                newAssociation.TargetEnd.MemberInheritanceModifier = ExistingAssociation.TargetEnd.MemberInheritanceModifier;
                newAssociation.TargetEnd.Description = ExistingAssociation.TargetEnd.Description;
            }

            UpdateCustomAttributesCollection(newAssociation);
        }

        /// <summary>
        /// Starts from a null table and empty lists; only when JoinTable is not DefaultTable are
        /// the table and the model's four lists handed over, by reference. The join-table column
        /// lists precede the source and target lists in the Worker call.
        /// </summary>
        private MetaJoinTableAssociation GetNewJoinTableAssociation(MetaPersistentType sourceType, MetaPersistentType targetType, AssociationType associationType)
        {
            IList<MetaColumn> sourceColumns = new List<MetaColumn>();
            IList<MetaColumn> targetColumns = new List<MetaColumn>();
            IList<MetaColumn> sourceJointColumns = new List<MetaColumn>();
            IList<MetaColumn> targetJointColumns = new List<MetaColumn>();

            MetaTable table = null;

            if (AssociationDataModel.DefaultTable != JoinTable)
            {
                table = JoinTable;
                sourceColumns = SourceColumns;
                targetColumns = TargetColumns;
                sourceJointColumns = SourceJoinTableColumns;
                targetJointColumns = TargetJoinTableColumns;
            }

            return bridge.Worker.CreateMetaJoinTableAssociation(sourceType, targetType, table, sourceJointColumns, targetJointColumns, sourceColumns, targetColumns, associationType);
        }

        /// <summary>
        /// Reuses the constraint of an existing foreign-key association, null otherwise;
        /// isAssociationDefinitionConceptual then picks the members overload after members were
        /// last assigned, or the columns overload after columns were.
        /// </summary>
        private MetaForeignKeyAssociation GetNewForeignKeyAssociation(MetaPersistentType sourceType, MetaPersistentType targetType, AssociationType associationType)
        {
            MetaConstraint constraint = null;
            MetaForeignKeyAssociation foreignKeyAssociation = this.ExistingAssociation as MetaForeignKeyAssociation;
            if (foreignKeyAssociation != null)
            {
                constraint = foreignKeyAssociation.Constraint;
            }

            if (isAssociationDefinitionConceptual)
            {
                IList<MetaPrimitiveMember> sourceMembers = this.SourceMembers;
                IList<MetaPrimitiveMember> targetMembers = this.TargetMembers;

                return bridge.Worker.CreateMetaForeignKeyAssociation(sourceType, targetType, sourceMembers, targetMembers, constraint, associationType);
            }

            IList<MetaColumn> sourceColumns = this.SourceColumns;
            IList<MetaColumn> targetColumns = this.TargetColumns;

            return bridge.Worker.CreateMetaForeignKeyAssociation(sourceType, targetType, sourceColumns, targetColumns, constraint, associationType);
        }

        /// <summary>
        /// Runs before naming, so UpdateAssociationEndsNames and the later copies see only the ends
        /// that should exist.
        /// </summary>
        private void UpdateAssociationEnds(MetaAssociation newAssociation)
        {
            if (!this.CreateSourceMember)
            {
                newAssociation.SourceEnd = null;
            }

            if (!this.CreateTargetMember)
            {
                newAssociation.TargetEnd = null;
            }
        }

        /// <summary>
        /// Each wanted end gets its property name; an expected end that is null raises a plain
        /// Exception, which aborts GetNewAssociation before any settings are copied.
        /// </summary>
        private void UpdateAssociationEndsNames(MetaAssociation newAssociation)
        {
            if (this.CreateSourceMember)
            {
                if (newAssociation.SourceEnd != null)
                {
                    newAssociation.SourceEnd.PropertyName = this.SourcePropertyName;
                }
                else
                {
                    throw new Exception("The association should have a source member created, but the source member is null.");
                }
            }

            if (CreateTargetMember)
            {
                if (newAssociation.TargetEnd != null)
                {
                    newAssociation.TargetEnd.PropertyName = TargetPropertyName;
                }
                else
                {
                    throw new Exception("The association should have a target member created, but the target member is null.");
                }
            }

            UpdateAssociationEndFieldNames(newAssociation, ExistingAssociation);
        }

        /// <summary>
        /// Field names come from the existing ends wherever both associations have that end; a
        /// clash between the two resulting names is then resolved on the target side.
        /// </summary>
        private void UpdateAssociationEndFieldNames(MetaAssociation newAssociation, MetaAssociation existingAssociation)
        {
            if (existingAssociation != null)
            {
                if (newAssociation.SourceEnd != null && existingAssociation.SourceEnd != null)
                {
                    newAssociation.SourceEnd.Name = existingAssociation.SourceEnd.Name;
                }

                if (newAssociation.TargetEnd != null && existingAssociation.TargetEnd != null)
                {
                    newAssociation.TargetEnd.Name = existingAssociation.TargetEnd.Name;
                }
            }

            if (newAssociation.SourceEnd != null &&
                newAssociation.TargetEnd != null &&
                newAssociation.SourceEnd.Name == newAssociation.TargetEnd.Name)
            {
                // Adding an int to a string concatenates, so the digit 1 is appended: two ends
                // both named order leave the target end named order1.
                string targetFieldName = newAssociation.TargetEnd.Name + 1;
                newAssociation.TargetEnd.Name = targetFieldName;
            }
        }

        /// <summary>
        /// Each item of the existing end's CustomAttributes is added to the new end's collection,
        /// for ends present on both associations.
        /// </summary>
        private void UpdateCustomAttributesCollection(MetaAssociation newAssociation)
        {
            if (ShouldSynchronizeSourceEnd(newAssociation))
            {
                ICustomAttributable sourceMember = newAssociation.SourceEnd;
                ICustomAttributable previousSourceMember = this.ExistingAssociation.SourceEnd;

                if (sourceMember != null && previousSourceMember != null)
                {
                    foreach (MetaCustomAttribute customAttribute in previousSourceMember.CustomAttributes)
                    {
                        sourceMember.CustomAttributes.Add(customAttribute);
                    }
                }
            }

            if (ShouldSynchronizeTargetEnd(newAssociation))
            {
                ICustomAttributable targetMember = newAssociation.TargetEnd;
                ICustomAttributable previousTargetMember = this.ExistingAssociation.TargetEnd;

                if (targetMember != null && previousTargetMember != null)
                {
                    foreach (MetaCustomAttribute customAttribute in previousTargetMember.CustomAttributes)
                    {
                        targetMember.CustomAttributes.Add(customAttribute);
                    }
                }
            }
        }

        /// <summary>
        /// True only when an association was loaded and both it and the new one have a source end,
        /// so an end nulled by UpdateAssociationEnds gets no copied settings.
        /// </summary>
        private bool ShouldSynchronizeSourceEnd(MetaAssociation newAssociation)
        {
            return existingAssociation != null && newAssociation.SourceEnd != null && existingAssociation.SourceEnd != null;
        }

        private bool ShouldSynchronizeTargetEnd(MetaAssociation newAssociation)
        {
            return existingAssociation != null && newAssociation.TargetEnd != null && existingAssociation.TargetEnd != null;
        }

        /// <summary>
        /// Because a one-to-one new association already returns false, the third check reduces to
        /// the previous one being one-to-one. Net rule: IsManaged is copied only when the new
        /// association has both ends and neither association is OneToOne. Callers pass a non-null
        /// previous association, as they first pass ShouldSynchronize*End.
        /// </summary>
        private bool ShouldSynchronizeIsManaged(MetaAssociation newAssociation, MetaAssociation previousAssociation)
        {
            if (newAssociation.SourceEnd == null || newAssociation.TargetEnd == null)
            {
                return false;
            }

            if (newAssociation.AssociationType == AssociationType.OneToOne)
            {
                return false;
            }

            if (previousAssociation.AssociationType == AssociationType.OneToOne && newAssociation.AssociationType != AssociationType.OneToOne)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Join-table associations ignore IsOneToOneAssociation and CreateSourceMember. For foreign
        /// keys the one-to-one flag wins, then the end flags: both gives Association, source only
        /// OneToMany, target only ManyToOne, and neither keeps the initial Association.
        /// </summary>
        private AssociationType GetAssociationType()
        {
            AssociationType associationType = AssociationType.Association;

            if (IsJoinTableAssociation)
            {
                associationType = (this.CreateTargetMember) ? AssociationType.ManyToMany : AssociationType.OneWayManyToMany;
            }
            else if (IsOneToOneAssociation)
            {
                associationType = AssociationType.OneToOne;
            }
            else if (this.CreateSourceMember && this.CreateTargetMember)
            {
                associationType = AssociationType.Association;
            }
            else if (this.CreateSourceMember)
            {
                associationType = AssociationType.OneToMany;
            }
            else if (this.CreateTargetMember)
            {
                associationType = AssociationType.ManyToOne;
            }

            return associationType;
        }

        /// <summary>
        /// Mutates the lists in place, so no notification or cascade fires. Members are trimmed as
        /// source/target pairs; columns pair with the join-table lists for a join-table
        /// association, otherwise source with target.
        /// </summary>
        internal void RemovePartialMappings()
        {
            RemovePartialMemberMappings(SourceMembers, TargetMembers);

            if (this.IsJoinTableAssociation)
            {
                RemovePartialColumnMappings(SourceColumns, SourceJoinTableColumns);
                RemovePartialColumnMappings(TargetColumns, TargetJoinTableColumns);
            }
            else
            {
                RemovePartialColumnMappings(SourceColumns, TargetColumns);
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift slots still to be visited. Example: source
        /// [c1, DefaultColumn, NullColumn] with target [c2, c3, c4]: slot 2 is removed for
        /// NullColumn, slot 1 keeps its pair with the source set to null, slot 0 stays, giving [c1,
        /// null] and [c2, c3].
        /// </summary>
        private void RemovePartialColumnMappings(IList<MetaColumn> sourceColumns, IList<MetaColumn> targetColumns)
        {
            SynchronizeCollectionsCount(sourceColumns, targetColumns);

            for (int i = sourceColumns.Count - 1; i >= 0; i--)
            {
                MetaColumn sourceColumn = sourceColumns[i];
                MetaColumn targetColumn = targetColumns[i];

                if (sourceColumn == null ||
                    sourceColumn == NullColumn ||
                    targetColumn == null ||
                    targetColumn == NullColumn ||
                    (sourceColumn == DefaultColumn && targetColumn == DefaultColumn))
                {
                    sourceColumns.RemoveAt(i);
                    targetColumns.RemoveAt(i);
                }
                else
                {
                    if (sourceColumn == DefaultColumn)
                    {
                        sourceColumns[i] = null;
                    }
                    if (targetColumn == DefaultColumn)
                    {
                        targetColumns[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as RemovePartialColumnMappings applied to the member sentinels; a pair of two
        /// real members is kept unchanged.
        /// </summary>
        private void RemovePartialMemberMappings(IList<MetaPrimitiveMember> sourceMembers, IList<MetaPrimitiveMember> targetMembers)
        {
            SynchronizeCollectionsCount(sourceMembers, targetMembers);

            for (int i = sourceMembers.Count - 1; i >= 0; i--)
            {
                MetaPrimitiveMember sourceMember = sourceMembers[i];
                MetaPrimitiveMember targetMember = targetMembers[i];

                if (sourceMember == null ||
                    sourceMember == NullPrimitiveMember ||
                    targetMember == null ||
                    targetMember == NullPrimitiveMember ||
                    (sourceMember == DefaultPrimitiveMember && targetMember == DefaultPrimitiveMember))
                {
                    sourceMembers.RemoveAt(i);
                    targetMembers.RemoveAt(i);
                }
                else
                {
                    if (sourceMember == DefaultPrimitiveMember)
                    {
                        sourceMembers[i] = null;
                    }
                    if (targetMember == DefaultPrimitiveMember)
                    {
                        targetMembers[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Drops trailing items of the longer list so both end at the shorter count; with counts 3
        /// and 1, indices 2 then 1 are removed from the first list and the second is untouched, and
        /// an empty list empties the other.
        /// </summary>
        private void SynchronizeCollectionsCount<T>(IList<T> collection1, IList<T> collection2)
        {
            int min = Math.Min(collection1.Count, collection2.Count);

            for (int i = collection1.Count - 1; i >= min; i--)
            {
                collection1.RemoveAt(i);
            }

            for (int i = collection2.Count - 1; i >= min; i--)
            {
                collection2.RemoveAt(i);
            }
        }
        #endregion
    }
}
