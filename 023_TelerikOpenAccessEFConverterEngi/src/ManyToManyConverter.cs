/*
 * Converts one EF many-to-many navigation property into an OpenAccess navigation member. The
 * member is backed by a join-table association that both ends of the relationship share. The
 * method resolves the target persistent type and the join table, then picks the join-table column
 * for each end. It then reuses an association created earlier for the opposite navigation
 * property, found by name; if there is none, it builds a new association with M and N parts and
 * optional foreign-key constraints. The side that creates the association becomes master and is
 * wired as the source end. The side processed second attaches as the target end. State is shared
 * through the singleton mapping and metadata services and through the OpenAccess model's
 * constraint list, so results depend on the order in which the two ends are converted.
 */
namespace Telerik.OpenAccess.EFConverter.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data.Metadata.Edm;
    using System.Linq;
    using Engine;
    using Telerik.OpenAccess.Converters.Common;
    using Telerik.OpenAccess.Converters.Common.Utils;
    using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;

    /// <summary>
    /// Implements converting EF's navigation property metadata to OpenAccess in many-to-many case.
    /// </summary>
    public class ManyToManyConverter : NavigationPropertyConverterBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ManyToManyConverter"/> class.
        /// </summary>
        /// <param name="efMetaModel">EF Data Services' meta model.</param>
        /// <param name="oaMetaModel">OpenAccess' meta model.</param>
        /// <param name="csMappingCatalog">CS mapping catalog.</param>
        public ManyToManyConverter(
            MetadataWorkspace efMetaModel,
            MetadataContainer oaMetaModel,
            CSMappingCatalog csMappingCatalog)
            : base(efMetaModel, oaMetaModel, csMappingCatalog)
        {
        }

        /// <summary>
        /// Populates OpenAccess <see cref="MetaNavigationMember"/> over already created OpenAccess types.
        /// </summary>
        /// <param name="oaType">CLR OpenAccess type.</param>
        /// <param name="navigationProperty">EF <see cref="NavigationProperty"/>.</param>
        public override void PopulateNavigationTypeMembers(MetaPersistentType oaType, NavigationProperty navigationProperty)
        {
            // Both arguments are required and a null throws, whereas a target entity with no
            // converted OpenAccess type below makes the method return quietly.
            if (oaType == null)
            {
                throw new ArgumentNullException("oaType", "Cannot be null.");
            }

            if (navigationProperty == null)
            {
                throw new ArgumentNullException("navigationProperty", "Cannot be null.");
            }

            // The to end's type usage is cast to RefType, whose ElementType is the entity at the
            // far end of the relationship; its name is used to find the conceptual entity type.
            var targetCsdlEntityType = EFMetadataService.Instance.TryGetCsdlEntityTypeByName(this.EfMetaModel, ((RefType)navigationProperty.ToEndMember.TypeUsage.EdmType).ElementType.Name);
            MetaPersistentType otherOaTypeJoin = OaToEfMapping.Instance.GetPersistentTypeByCsdlEntityType(targetCsdlEntityType);
            // When no OpenAccess type was created for the target entity, the navigation property
            // is skipped and oaType gains no member.
            if (otherOaTypeJoin == null)
            {
                return;
            }

            // The association set mapping is keyed by the relationship's full name; GetJoinTable
            // yields null when this mapping or its store entity set is missing.
            var joinTableAssociationInEf = this.CsMappingCatalog.GetAssociationSetMappingByTypeName(navigationProperty.RelationshipType.FullName);
            MetaTable joinTable = this.GetJoinTable(navigationProperty, joinTableAssociationInEf);

            // These lists stay empty when there is no join table or a mapped column is not found,
            // yet they are still passed on to the association parts and constraints.
            List<MetaColumn> fromColumns = new List<MetaColumn>();
            List<MetaColumn> toColumns = new List<MetaColumn>();

            // Each relationship end maps to one join-table column named in the association set
            // mapping, so each list holds at most one column: the from end gives the column
            // pointing back at oaType, the to end the column pointing at the target type.
            if (joinTable != null)
            {
                // fill fromColumns with column from linking table
                var fromColumnStruct = joinTableAssociationInEf.GetPropertyByName(navigationProperty.FromEndMember.Name);
                var column = OpenAccessMetadataService.Instance.TryGetColumnByName(joinTable, fromColumnStruct.ScalarProperty.ColumnName);
                if (column != null)
                {
                    fromColumns.Add(column);
                }

                // fill toColumns with column from linking table
                var toColumnStruct = joinTableAssociationInEf.GetPropertyByName(navigationProperty.ToEndMember.Name);
                var toColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(joinTable, toColumnStruct.ScalarProperty.ColumnName);
                if (toColumn != null)
                {
                    toColumns.Add(toColumn);
                }
            }

            // get existing join table association
            MetaJoinTableAssociation existingJoinTableAssociation = null;
            // Only members whose runtime type is exactly MetaNavigationMember are checked, so
            // subclasses are ignored. The name is built with the other type first, which matches
            // the name built at creation when the opposite end was converted. For example, after
            // Course.Students created (Course, rel, Student, rel), converting Student.Courses
            // passes otherOaTypeJoin=Course and oaType=Student and gets the same name.
            foreach (MetaNavigationMember nav in otherOaTypeJoin.Members.Where(m => m.GetType().Equals(typeof(MetaNavigationMember))))
            {
                string associationName = OpenAccessMetadataService.Instance.ConstructAssocationName(
                        otherOaTypeJoin.Name,
                        navigationProperty.RelationshipType.Name,
                        oaType.Name,
                        navigationProperty.RelationshipType.Name);

                if (nav.Association.Name == associationName)
                {
                    // The as cast gives null if the matching association is not a join-table
                    // association; the loop still stops, and a new association is then created
                    // below.
                    existingJoinTableAssociation = nav.Association as MetaJoinTableAssociation;
                    break;
                }
            }

            // Stays false when an association from the opposite end is reused, which makes this
            // member that association's target end.
            bool master = false;

            // create join table association if not created yet
            if (existingJoinTableAssociation == null)
            {
                // These receive the key columns of the two entity tables that the join table
                // references; they stay empty unless the join table and both entity tables exist.
                List<MetaColumn> masterJoinColumns = new List<MetaColumn>();
                List<MetaColumn> slaveJoinColumns = new List<MetaColumn>();

                // Store-level associations are found by their end names: the join table paired
                // with oaType's table gives the master side, and the join table paired with the
                // target's table gives the slave side.
                if (joinTable != null && oaType.Table != null && otherOaTypeJoin.Table != null)
                {
                    // fill masterJoinColumns and slaveJoinColumns
                    // with columns referenced by foreign key constraint

                    System.Data.Metadata.Edm.AssociationType masterJoinAssociation = EFMetadataService.Instance.TryGetSsdlAssociationByEndNames(
                        this.EfMetaModel,
                        joinTable.Name,
                        oaType.Table.Name);

                    System.Data.Metadata.Edm.AssociationType slaveJoinAssociation = EFMetadataService.Instance.TryGetSsdlAssociationByEndNames(
                        this.EfMetaModel,
                        joinTable.Name,
                        otherOaTypeJoin.Table.Name);

                    // fill master columns in join table
                    if (masterJoinAssociation != null
                        && masterJoinAssociation.ReferentialConstraints.Any())
                    {
                        // FromProperties are the principal-side properties of each referential
                        // constraint, here the referenced key of oaType's table; names without a
                        // matching column are dropped.
                        foreach (ReferentialConstraint constraint in masterJoinAssociation.ReferentialConstraints)
                        {
                            foreach (EdmProperty prop in constraint.FromProperties)
                            {
                                var findColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaType.Table, prop.Name);

                                if (findColumn != null)
                                {
                                    masterJoinColumns.Add(findColumn);
                                }
                            }
                        }
                    }

                    // fill slave columns in join table
                    if (slaveJoinAssociation != null
                        && slaveJoinAssociation.ReferentialConstraints.Any())
                    {
                        // Same lookup as for the master side, but the columns are resolved against
                        // the target type's table.
                        foreach (ReferentialConstraint constraint in slaveJoinAssociation.ReferentialConstraints)
                        {
                            foreach (EdmProperty prop in constraint.FromProperties)
                            {
                                var findColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(otherOaTypeJoin.Table, prop.Name);

                                if (findColumn != null)
                                {
                                    slaveJoinColumns.Add(findColumn);
                                }
                            }
                        }
                    }
                }

                // The M part pairs the join-table column for oaType with oaType's key columns, and
                // the N part pairs the target's join-table column with the target's key columns;
                // both parts are created even when the lists are empty.
                List<MetaAssociationPart> parts = new List<MetaAssociationPart>();
                parts.AddRange(OpenAccessEntityFactory.Instance.CreateAssociationPart(AssociationPartType.M, fromColumns, masterJoinColumns));
                parts.AddRange(OpenAccessEntityFactory.Instance.CreateAssociationPart(AssociationPartType.N, toColumns, slaveJoinColumns));

                master = true; // This is the master association part for the association to be created.

                // The name is built with oaType first, so the lookup above finds this association
                // when the opposite navigation property is converted later.
                existingJoinTableAssociation = OpenAccessEntityFactory.Instance.CreateJoinTableAssociation(
                        OpenAccessMetadataService.Instance.ConstructAssocationName(
                            oaType.Name,
                            navigationProperty.RelationshipType.Name,
                            otherOaTypeJoin.Name,
                            navigationProperty.RelationshipType.Name),
                        Telerik.OpenAccess.Metadata.AssociationType.Join,
                        joinTable,
                        parts);

                // Constraints are only attempted when the join table and both entity tables exist,
                // because the create methods dereference both Table properties without checking.
                if (this.CanCreateConstraint(joinTable, oaType, otherOaTypeJoin))
                {
                    var fromConstraint = this.CreateFromMetaConstraint(joinTable, oaType, otherOaTypeJoin);
                    var toConstraint = this.CreateToMetaConstraint(joinTable, oaType, otherOaTypeJoin);

                    // If either store association lacks referential constraints, its factory
                    // result is null and neither constraint is attached, so the join table gets
                    // both constraints or none.
                    if (fromConstraint != null && toConstraint != null)
                    {
                        // The chosen join-table columns become the constraints' source columns,
                        // and the constraint names are recorded on the new association.
                        this.InitializeFromMetaConstraint(fromColumns, fromConstraint, existingJoinTableAssociation, joinTable);
                        this.InitializeToMetaConstraint(toColumns, toConstraint, existingJoinTableAssociation, joinTable);
                    }
                }
            }

            // create navigation member

            var oaNavigationMemberJoin = OpenAccessEntityFactory.Instance.CreateMetaNavigationMember(
                OAUtility.Instance.GetOAFieldName(navigationProperty.Name),
                navigationProperty.Name,
                true,
                otherOaTypeJoin,
                false,
                DataAccessKind.Default,
                NullValueBehavior.Exception,
                LoadBehavior.Demand,
                false,
                EFMetadataService.Instance.ConvertToOAMultiplicity(navigationProperty.ToEndMember.RelationshipMultiplicity),
                null,
                master,
                false,
                false,
                null);

            // The declaring type is set after creation, and the member is added to oaType.Members
            // only at the very end, once the association and the mapping are wired.
            oaNavigationMemberJoin.DeclaringType = oaType;
            oaNavigationMemberJoin.MemberAccessModifier = MemberAccessModifier.Public;
            // Example: Course.Students converted first is master, giving Source=Course,
            // Target=Student and SourceEnd=Students. Student.Courses converted later is not
            // master; it sets the same Source and Target again and adds TargetEnd=Courses.
            this.InitializeAssociationSourceTarget(oaNavigationMemberJoin, otherOaTypeJoin, oaType, existingJoinTableAssociation, master);

            // Records the link from the new member to its EF navigation property and target
            // conceptual type in the shared singleton mapping.
            OaToEfMapping.Instance.AddOaMetaNavigationMemberMetadata(oaNavigationMemberJoin, null, navigationProperty, targetCsdlEntityType);
            oaType.Members.Add(oaNavigationMemberJoin);
        }

        /// <summary>
        /// Gets linking table associated with create association.
        /// </summary>
        /// <param name="navigationProperty">EF navigation property.</param>
        /// <param name="associationSetMapping">CS association set mapping.</param>
        /// <returns>Linking table.</returns>
        protected virtual MetaTable GetJoinTable(NavigationProperty navigationProperty, CSAssociationSetMapping associationSetMapping)
        {
            // A null result leads the caller to leave the column lists empty and to skip
            // constraint creation.
            if(navigationProperty == null || associationSetMapping == null)
            {
                return null;
            }

            // StoreEntitySet names the storage entity set of the link table. It is turned into the
            // OpenAccess table that was registered for it earlier in the shared mapping, and the
            // result is null if no table was registered.
            var joinTableEntitySetInEf = EFMetadataService.Instance.TryGetSsdlEntitySetByName(this.EfMetaModel, associationSetMapping.StoreEntitySet);
            if (joinTableEntitySetInEf == null)
            {
                return null;
            }

            return OaToEfMapping.Instance.GetOaTableByEntitySet(joinTableEntitySetInEf);
        }

        /// <summary>
        /// Initializes source and target in OpenAccess navigation member and association instances.
        /// </summary>
        /// <param name="oaNavigationMemberJoin">OpenAccess navigation member.</param>
        /// <param name="otherOaTypeJoin">OpenAccess target OpenAccess type.</param>
        /// <param name="oaType">OpenAccess declared type (usually owner).</param>
        /// <param name="joinTableAssociation">Join table association that links the two OpenAccess types.</param>
        /// <param name="master"><b>true</b> if this is a master navigation part in <paramref name="joinTableAssociation"/>; otherwise, <b>false</b>.</param>
        protected virtual void InitializeAssociationSourceTarget(
            MetaNavigationMember oaNavigationMemberJoin,
            MetaPersistentType otherOaTypeJoin,
            MetaPersistentType oaType,
            MetaJoinTableAssociation joinTableAssociation,
            bool master)
        {
            // The master call sets the source end and the non-master call sets the target end;
            // because both calls set Source and Target to the same pair, the association's
            // direction is not changed by the second call.
            if (master)
            {
                joinTableAssociation.Source = oaType;
                joinTableAssociation.Target = otherOaTypeJoin;
                joinTableAssociation.SourceEnd = oaNavigationMemberJoin;
            }
            else
            {
                joinTableAssociation.Target = oaType;
                joinTableAssociation.Source = otherOaTypeJoin;
                joinTableAssociation.TargetEnd = oaNavigationMemberJoin;
            }
        }

        /// <summary>
        /// Determines if the referenctial constraint between the join table and the two OpenAccess entities can be created.
        /// </summary>
        /// <param name="joinTable">Join table in OpenAccess.</param>
        /// <param name="oaType">Persistent OpenAccess type (usually owner).</param>
        /// <param name="otherOaTypeJoin">Second OpenAccess type in the many-to-many relationship.</param>
        /// <returns><b>true</b> if the constraint can be created; otherwise, <b>false</b>.</returns>
        protected virtual bool CanCreateConstraint(MetaTable joinTable, MetaPersistentType oaType, MetaPersistentType otherOaTypeJoin)
        {
            // All five values must be present, since both constraint factories read joinTable.Name
            // and the entity tables' names.
            if (joinTable == null || oaType == null || otherOaTypeJoin == null
                || oaType.Table == null || otherOaTypeJoin.Table == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates referenctial constraint between given join table and the master OpenAccess entity.
        /// </summary>
        /// <param name="joinTable">Join table in OpenAccess.</param>
        /// <param name="oaType">Master OpenAccess key owner.</param>
        /// <param name="otherOaTypeJoin">Second referenced OpenAccess type.</param>
        /// <returns>Constraint object instance.</returns>
        protected virtual MetaConstraint CreateFromMetaConstraint(MetaTable joinTable, MetaPersistentType oaType, MetaPersistentType otherOaTypeJoin)
        {
            // Repeats the store-association lookup for the master side; the constraint takes the
            // store association's name and links the join table to oaType's table.
            var masterJoinAssociation = EFMetadataService.Instance.TryGetSsdlAssociationByEndNames(
                   this.EfMetaModel,
                   joinTable.Name,
                   oaType.Table.Name);

            MetaConstraint fromConstraint = null;

            // Returns null when the store association is missing or has no referential
            // constraints, and the caller then attaches neither constraint.
            if (masterJoinAssociation != null && masterJoinAssociation.ReferentialConstraints.Any())
            {
                fromConstraint = OpenAccessEntityFactory.Instance.CreateMetaConstraint(
                    masterJoinAssociation.Name,
                    joinTable,
                    oaType.Table);
            }

            return fromConstraint;
        }

        /// <summary>
        /// Creates referenctial constraint between given join table and other OpenAccess entity in many-to-many.
        /// </summary>
        /// <param name="joinTable">Join table in OpenAccess.</param>
        /// <param name="oaType">First referenced OpenAccess entity.</param>
        /// <param name="otherOaTypeJoin">Second referenced OpenAccess entity.</param>
        /// <returns>Constraint object instance.</returns>
        protected virtual MetaConstraint CreateToMetaConstraint(MetaTable joinTable, MetaPersistentType oaType, MetaPersistentType otherOaTypeJoin)
        {
            // Mirrors the from side, using the target type's table as the referenced end.
            var slaveJoinAssociation = EFMetadataService.Instance.TryGetSsdlAssociationByEndNames(
                this.EfMetaModel,
                joinTable.Name,
                otherOaTypeJoin.Table.Name);

            MetaConstraint toConstraint = null;

            if (slaveJoinAssociation != null && slaveJoinAssociation.ReferentialConstraints.Any())
            {
                toConstraint = OpenAccessEntityFactory.Instance.CreateMetaConstraint(
                    slaveJoinAssociation.Name,
                    joinTable,
                    otherOaTypeJoin.Table);
            }

            return toConstraint;
        }

        /// <summary>
        /// Copies the join-table column chosen for oaType into the constraint's source columns and
        /// records the constraint name as the association's from constraint. It then registers the
        /// constraint both on the join table and in the model-wide constraint list. Any null
        /// argument makes the call a no-op.
        /// </summary>
        protected virtual void InitializeFromMetaConstraint(
            List<MetaColumn> fromColumns,
            MetaConstraint fromConstraint,
            MetaJoinTableAssociation joinTableAssociation,
            MetaTable joinTable)
        {
            if (fromColumns == null || fromConstraint == null || joinTableAssociation == null || joinTable == null)
            {
                return;
            }

            // The list holds at most one column, so SourceColumns gains zero or one entry; an
            // empty list still registers a constraint with no source columns.
            foreach (var column in fromColumns)
            {
                fromConstraint.SourceColumns.Add(column);
            }

            joinTableAssociation.FromConstraintName = fromConstraint.Name;
            joinTable.Constraints.Add(fromConstraint);
            this.OaMetaModel.Constraints.Add(fromConstraint);
        }

        /// <summary>
        /// Same as the from side, but for the target type's join-table column, and the name is
        /// stored as the association's to constraint.
        /// </summary>
        protected virtual void InitializeToMetaConstraint(
            List<MetaColumn> toColumns,
            MetaConstraint toConstraint,
            MetaJoinTableAssociation joinTableAssociation,
            MetaTable joinTable)
        {
            if (toColumns == null || toConstraint == null || joinTableAssociation == null || joinTable == null)
            {
                return;
            }

            foreach (var column in toColumns)
            {
                toConstraint.SourceColumns.Add(column);
            }

            // Both the association's constraint name and the two collection entries are set
            // together, so a constraint never appears in the model without being named on the
            // association.
            joinTableAssociation.ToConstraintName = toConstraint.Name;
            joinTable.Constraints.Add(toConstraint);
            this.OaMetaModel.Constraints.Add(toConstraint);
        }
    }
}
