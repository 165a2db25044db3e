/*
 * Builds OpenAccess metadata objects through one shared factory: containers, tables, views,
 * columns, types, members, associations, constraints and stored-procedure mappings. Callers reach
 * it through the interface-typed Instance property, which creates the factory on first read, so a
 * replacement assigned there is seen by every later caller. Most Create methods pass their
 * arguments straight to the matching metadata constructor. The association and stored-procedure
 * methods first build lists, either wrapping columns in association parts or copying parameter
 * mappings into the new mapping.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
    public sealed class OpenAccessEntityFactory : IOpenAccessEntityFactory
    {
        #region Instance Fields

        /// <summary>
        /// Backing store for Instance; null until the first read or an explicit assignment.
        /// </summary>
        private static IOpenAccessEntityFactory instance;

        #endregion

        #region Properties

        /// <summary>
        /// Lazily creates the factory on the first get, then returns the same object on every later
        /// get.
        /// </summary>
        public static IOpenAccessEntityFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OpenAccessEntityFactory();
                }
                return instance;
            }
            // Replaces the shared factory for all later reads. Assigning null makes the next get
            // create a fresh OpenAccessEntityFactory.
            set
            {
                instance = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Name goes to the constructor, while the namespace and backend are set through an object
        /// initializer.
        /// </summary>
        public MetadataContainer CreateMetadataContainer(string name, string nameSpace, Backend backEnd)
        {
            return new MetadataContainer(name) { DefaultNamespace = nameSpace, BackendType = backEnd };
        }

        public MetaColumn CreateMetaColumn(string name, MetaTable table)
        {
            return new MetaColumn(name, table);
        }

        public MetaTable CreateMetaTable(string name, string schemaName, string fullName, bool readOnly, string pkConstraintName, MetaStoredProcedureMapping insertProcedure, MetaStoredProcedureMapping updateProcedure, MetaStoredProcedureMapping deleteProcedure, MetaStoredProcedureMapping removeRowsProcedure, string description)
        {
            return new MetaTable(name, schemaName, fullName, readOnly, pkConstraintName, insertProcedure, updateProcedure, deleteProcedure, removeRowsProcedure, description);
        }

        public MetaView CreateMetaView(string name, string schemaName, string fullName, bool readOnly, MetaStoredProcedureMapping insertProcedure, MetaStoredProcedureMapping updateProcedure, MetaStoredProcedureMapping deleteProcedure, MetaStoredProcedureMapping removeRowsProcedure, string description)
        {
            return new MetaView(name, schemaName, fullName, readOnly, insertProcedure, updateProcedure, deleteProcedure, removeRowsProcedure, description);
        }

        public MetaPersistentType CreateMetaPersistentType(string name, string namespaceName, MetaTable table)
        {
            return new MetaPersistentType(name, namespaceName, table);
        }

        public MetaPrimitiveType CreateMetaPrimitiveType(Type clrType)
        {
            return new MetaPrimitiveType(clrType);
        }

        public MetaPrimitiveMember CreateMetaPrimitiveMember(string fieldName, string propertyName, MetaType memberType)
        {
            return new MetaPrimitiveMember(fieldName, propertyName, memberType);
        }

        public MetaNavigationMember CreateMetaNavigationMember(string fieldName, string propertyName, bool visible, MetaType memberType, bool artificial, DataAccessKind accessKind, NullValueBehavior nullValue, LoadBehavior defaultFetchGroup, bool structMember, Multiplicity multiplicity, MetaAssociation association, bool master, bool managed, bool depend, MetaType keyType)
        {
            return new MetaNavigationMember(fieldName, propertyName, visible, memberType, artificial, accessKind, nullValue, defaultFetchGroup, structMember, multiplicity, association, master, managed, depend, keyType);
        }

        /// <summary>
        /// Every column becomes a ForeignKey association part with no paired column. The constraint
        /// and these parts go to the association constructor.
        /// </summary>
        public MetaForeignKeyAssociation CreateMetaForeignKeyAssociation(string name, AssociationType type, List<MetaColumn> columns, MetaColumn discriminatorColumn, MetaConstraint constraint, string description)
        {
            IList<MetaAssociationPart> associationParts = new List<MetaAssociationPart>();
            foreach(MetaColumn column in columns)
            {
                 associationParts.Add(new MetaAssociationPart(AssociationPartType.ForeignKey, column, null));
            }

            // Null is passed for the four constructor arguments between the type and the
            // constraint.
            MetaForeignKeyAssociation association = new MetaForeignKeyAssociation(name, type, null, null, null, null, constraint, associationParts);
            return association;
        }

        /// <summary>
        /// The part list holds every FromKey part first, then every ToKey part, each in the order
        /// of its input list. An empty list contributes nothing.
        /// </summary>
        public MetaJoinTableAssociation CreateJoinTableAssociation(string name, AssociationType type, List<MetaColumn> fromColumns, List<MetaColumn> toColumns, List<MetaColumn> toKeyColumns, MetaColumn sequenceColumn, MetaTable joinTable, bool shouldUpdateSchema, string description)
        {
            IList<MetaAssociationPart> associationParts = new List<MetaAssociationPart>();
            foreach (MetaColumn column in fromColumns)
            {
                associationParts.Add(new MetaAssociationPart(AssociationPartType.FromKey, column, null));
            }

            // These are appended after all FromKey parts, so the order of the parts marks the from
            // side and the to side.
            foreach (MetaColumn column in toColumns)
            {
                associationParts.Add(new MetaAssociationPart(AssociationPartType.ToKey, column, null));
            }

            // Passes null for the four arguments after the type, null after the join table, and
            // false for the flag that follows.
            MetaJoinTableAssociation association = new MetaJoinTableAssociation(name, type, null, null, null, null, joinTable, null, false, associationParts);
            return association;
        }

        /// <summary>
        /// Overload for callers that have already built their association parts; the list is passed
        /// on as given.
        /// </summary>
        public MetaJoinTableAssociation CreateJoinTableAssociation(string name, AssociationType type, MetaTable joinTable, List<MetaAssociationPart> associationParts)
        {
            return new MetaJoinTableAssociation(name, type, null, null, null, null, joinTable, null, false, associationParts);
        }

        /// <summary>
        /// Pairs the two column lists by index into parts of one type. Example: foreign keys [A, B]
        /// with identities [X, Y, Z] gives parts (A,X) and (B,Y), and Z is ignored.
        /// </summary>
        public IEnumerable<MetaAssociationPart> CreateAssociationPart(AssociationPartType partType, List<MetaColumn> foreignKeyColumns, List<MetaColumn> identityColumns)
        {
            List<MetaAssociationPart> metaAssocParts = new List<MetaAssociationPart>();
            // The count comes from foreignKeyColumns, so a shorter identityColumns list throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < foreignKeyColumns.Count; i++)
            {
                metaAssocParts.Add(new MetaAssociationPart(partType, foreignKeyColumns[i], identityColumns[i]));
            }
            return metaAssocParts;
        }

        public MetaParameterMapping CreateMetaParameterMapping(string requiredParameter, string mappedParameter, ParameterMappingTarget mappingTarget)
        {
            MetaParameterMapping metaParameterMapping = new MetaParameterMapping(requiredParameter, mappedParameter, mappingTarget);
            return metaParameterMapping;
        }

        public MetaStoredProcedure CreateMetaStoredProcedure(string name, string schemaName, string fullName, bool shouldUpdateSchema, string description)
        {
            return new MetaStoredProcedure(name, schemaName, fullName, shouldUpdateSchema, description);
        }

        /// <summary>
        /// Creates the mapping for the procedure, then appends each entry of metaParameterMappings
        /// to its ParameterDefinition in order.
        /// </summary>
        public MetaStoredProcedureMapping CreateMetaStoredProcedureMapping(MetaStoredProcedure storedProcedure, List<MetaParameterMapping> metaParameterMappings, List<MetaParameterMapping> oldParameterMapping)
        {
            MetaStoredProcedureMapping metaSPMapping = new MetaStoredProcedureMapping(storedProcedure);
            // A null metaParameterMappings makes AddRange throw ArgumentNullException before the
            // mapping is returned.
            AddRange(metaSPMapping.ParameterDefinition, metaParameterMappings);
            return metaSPMapping;
        }

        public MetaStoredProcedureParameter CreateMetaStoredProcedureParameter(string name, ParameterMode mode, int? adoType, string sqlType, int? length, int? scale, bool? isNull, string description)
        {
            return new MetaStoredProcedureParameter(name, mode, adoType, sqlType, length, scale, isNull, description);
        }

        public MetaConstraint CreateMetaConstraint(string name, MetaTable sourceTable, MetaTable targetTable)
        {
            return new MetaConstraint(name, sourceTable, targetTable);
        }

        #endregion

        #region c-tors

        /// <summary>
        /// Private, so instances are created only inside this class, through Instance.
        /// </summary>
        private OpenAccessEntityFactory()
        {
        }
        #endregion

        #region Static Helper metod
        /// <summary>
        /// Appends every item of collection to source in enumeration order. Both arguments are
        /// checked for null first, so a null argument throws before anything is added.
        /// </summary>
        private static void AddRange<TSource>(IList<TSource> source, IEnumerable<TSource> collection)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            foreach (TSource item in collection)
            {
                source.Add(item);
            }
        }
        #endregion
    }
}
