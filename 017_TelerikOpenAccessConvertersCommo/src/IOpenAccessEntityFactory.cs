/*
 * Factory contract that builds OpenAccess metadata objects, including containers, tables, views,
 * columns, persistent types, members, associations and stored-procedure mappings, so converter
 * code can assemble a metadata model from them. The signatures impose a bottom-up build order.
 * Stored procedures and parameter mappings feed into stored-procedure mappings, which tables and
 * views take for insert, update, delete and row removal. Tables in turn feed columns, persistent
 * types, constraints and associations, and associations feed navigation members.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
    public interface IOpenAccessEntityFactory
    {
        /// <summary>
        /// Creates the root container for a model, tied to the given database backend.
        /// </summary>
        MetadataContainer CreateMetadataContainer(string name, string nameSpace, Backend backEnd);
        MetaColumn CreateMetaColumn(string name, MetaTable table);
        /// <summary>
        /// The four procedure mappings come from CreateMetaStoredProcedureMapping and cover insert,
        /// update, delete and row removal, while pkConstraintName names the table's primary-key
        /// constraint.
        /// </summary>
        MetaTable CreateMetaTable(
            string name, 
            string schemaName,
            string fullName, 
            bool readOnly, 
            string pkConstraintName,
            MetaStoredProcedureMapping insertProcedure, 
            MetaStoredProcedureMapping updateProcedure, 
            MetaStoredProcedureMapping deleteProcedure, 
            MetaStoredProcedureMapping removeRowsProcedure,
            string description);
        /// <summary>
        /// Same shape as CreateMetaTable but for a view, which takes no primary-key constraint
        /// name.
        /// </summary>
        MetaView CreateMetaView(
            string name,
            string schemaName,
            string fullName,
            bool readOnly,
            MetaStoredProcedureMapping insertProcedure,
            MetaStoredProcedureMapping updateProcedure,
            MetaStoredProcedureMapping deleteProcedure,
            MetaStoredProcedureMapping removeRowsProcedure,
            string description);
        /// <summary>
        /// Creates an entity type mapped onto a table that has to be built first.
        /// </summary>
        MetaPersistentType CreateMetaPersistentType(string name, string namespaceName, MetaTable table);

        MetaPrimitiveType CreateMetaPrimitiveType(System.Type clrType);
        MetaPrimitiveMember CreateMetaPrimitiveMember(string fieldName, string propertyName, MetaType memberType);
        /// <summary>
        /// Takes the MetaAssociation it navigates through, so that association must already exist
        /// from one of the association factories below.
        /// </summary>
        MetaNavigationMember CreateMetaNavigationMember(
            string fieldName,
            string propertyName,
            bool visible, 
            MetaType memberType,
            bool artificial, 
            DataAccessKind accessKind, 
            NullValueBehavior nullValue, 
            LoadBehavior defaultFetchGroup, 
            bool structMember, 
            Multiplicity multiplicity,
            MetaAssociation association, 
            bool master, 
            bool managed, 
            bool depend, 
            MetaType keyType
        );

        /// <summary>
        /// Association resolved through foreign-key columns, with its constraint taken from
        /// CreateMetaConstraint and a discriminator column.
        /// </summary>
        MetaForeignKeyAssociation CreateMetaForeignKeyAssociation(
            string name, 
            AssociationType type,
            List<MetaColumn> columns,
            MetaColumn discriminatorColumn,
            MetaConstraint constraint,
            string description);

        /// <summary>
        /// Join-table association given as explicit column lists (from, to and to-key columns) plus
        /// a sequence column.
        /// </summary>
        MetaJoinTableAssociation CreateJoinTableAssociation(
            string name, 
            AssociationType type, 
            List<MetaColumn> fromColumns, 
            List<MetaColumn> toColumns,
            List<MetaColumn> toKeyColumns, 
            MetaColumn sequenceColumn,
            MetaTable joinTable,
            bool shouldUpdateSchema,
            string description);

        /// <summary>
        /// Overload that describes the join table through association parts rather than separate
        /// column lists.
        /// </summary>
        MetaJoinTableAssociation CreateJoinTableAssociation(string name, AssociationType type, MetaTable joinTable, List<MetaAssociationPart> associationParts);

        /// <summary>
        /// Returns a sequence, so the result must be copied into a List before it can be passed to
        /// the CreateJoinTableAssociation overload that takes parts.
        /// </summary>
        IEnumerable<MetaAssociationPart> CreateAssociationPart(AssociationPartType partType, List<MetaColumn> foreignKeyColumns, List<MetaColumn> identityColumns);

        /// <summary>
        /// Maps a procedure's required parameter to a mapped parameter for the given target.
        /// </summary>
        MetaParameterMapping CreateMetaParameterMapping(
            string requiredParameter,
            string mappedParameter,
            ParameterMappingTarget mappingTarget
        );
        MetaStoredProcedure CreateMetaStoredProcedure(
            string name,
            string schemaName,
            string fullName,
            bool shouldUpdateSchema,
            string description
        );
        /// <summary>
        /// Combines a procedure from CreateMetaStoredProcedure with current and old parameter
        /// mappings, producing the value that CreateMetaTable and CreateMetaView accept.
        /// </summary>
        MetaStoredProcedureMapping CreateMetaStoredProcedureMapping(
            MetaStoredProcedure storedProcedure,
            List<MetaParameterMapping> metaParameterMappings,
            List<MetaParameterMapping> oldParameterMapping
        );
        /// <summary>
        /// The nullable type details (ADO type, length, scale and nullability) can be left unset by
        /// passing null.
        /// </summary>
        MetaStoredProcedureParameter CreateMetaStoredProcedureParameter(
            string name,
            ParameterMode mode,
            int? adoType,
            string sqlType,
            int? length,
            int? scale,
            bool? isNull,
            string description
        );
        /// <summary>
        /// Links a source table to a target table; the result is what
        /// CreateMetaForeignKeyAssociation takes as its constraint.
        /// </summary>
        MetaConstraint CreateMetaConstraint(
            string name,
            MetaTable sourceTable,
            MetaTable targetTable);
    }
}
