// Stands in for the data-access runtime's metadata model: the attribute keys of model items
// (each key is the attribute's name).
namespace Telerik.OpenAccess.Metadata
{
    public static class MetadataConstants
    {
        public const string AccessModifierConstant = "AccessModifierConstant";
        public const string AssemblyIDConstant = "AssemblyIDConstant";
        public const string COLUMN_NULLABLE = "COLUMN_NULLABLE";
        public const string CacheStrategyConstant = "CacheStrategyConstant";
        public const string Changes = "Changes";
        public const string Column = "Column";
        public const string ColumnName = "ColumnName";
        public const string ColumnUDT = "ColumnUDT";
        public const string ColumnUDTComplexPropertyType = "ColumnUDTComplexPropertyType";
        public const string ColumnUDTPropertyType = "ColumnUDTPropertyType";
        public const string ColumnVisibleName = "ColumnVisibleName";
        public const string Constraint = "Constraint";
        public const string DB_SCHEMA = "DB_SCHEMA";
        public const string DefinedStorage = "DefinedStorage";
        public const string FIELD_NAME = "FIELD_NAME";
        public const string Index = "Index";
        public const string IsNullable = "IsNullable";
        public const string MEMBER_ACCESS = "MEMBER_ACCESS";
        public const string MEMBER_INHERITANCEMODIFIER = "MEMBER_INHERITANCEMODIFIER";
        public const string MEMBER_LOADINGBEHAVIOR = "MEMBER_LOADINGBEHAVIOR";
        public const string MEMBER_TYPE = "MEMBER_TYPE";
        public const string MetaChangedMetaMemberType = "MetaChangedMetaMemberType";
        public const string MetaMemberDataAccessKind = "MetaMemberDataAccessKind";
        public const string MetaMemberIsManaged = "MetaMemberIsManaged";
        public const string MetaMemberLoadingBehavior = "MetaMemberLoadingBehavior";
        public const string MetaMemberMemberAccessModifier = "MetaMemberMemberAccessModifier";
        public const string MetaMemberPropertyName = "MetaMemberPropertyName";
        public const string MetaModelBackendType = "MetaModelBackendType";
        public const string MetaModelStoredProcedures = "MetaModelStoredProcedures";
        public const string MetaModelTables = "MetaModelTables";
        public const string MetaModelViews = "MetaModelViews";
        public const string MetaPersistentTypeDataAccessKind = "MetaPersistentTypeDataAccessKind";
        public const string MetaPersistentTypeShouldUpdateSchema = "MetaPersistentTypeShouldUpdateSchema";
        public const string MetaPrimitiveMemberIdField = "MetaPrimitiveMemberIdField";
        public const string MetaPrimitiveMemberIsNullable = "MetaPrimitiveMemberIsNullable";
        public const string MetaPrimitiveMemberIsVersion = "MetaPrimitiveMemberIsVersion";
        public const string MetaTable = "MetaTable";
        public const string MetaTypeAccessModifier = "MetaTypeAccessModifier";
        public const string MetaTypeCacheStrategy = "MetaTypeCacheStrategy";
        public const string MetaTypeConcurrencyControl = "MetaTypeConcurrencyControl";
        public const string MetaTypeCustomAttributes = "MetaTypeCustomAttributes";
        public const string MetaTypeIdentityMechanismMember = "MetaTypeIdentityMechanismMember";
        public const string MetaTypeIdentityType = "MetaTypeIdentityType";
        public const string MetaTypeKeyGenerator = "MetaTypeKeyGenerator";
        public const string MetaTypeMemberName = "MetaTypeMemberName";
        public const string MetaTypeMemberType = "MetaTypeMemberType";
        public const string MetaTypeMembers = "MetaTypeMembers";
        public const string MetaTypeName = "MetaTypeName";
        public const string MetaTypeNamespace = "MetaTypeNamespace";
        public const string MetaTypeUseCascadeDelete = "MetaTypeUseCascadeDelete";
        public const string MetaView = "MetaView";
        public const string NAME = "NAME";
        public const string NameConstant = "NameConstant";
        public const string NoConstant = "NoConstant";
        public const string OmitFromInsert = "OmitFromInsert";
        public const string OmitFromUpdate = "OmitFromUpdate";
        public const string OptimisticConcurrencyControlStrategyConstant = "OptimisticConcurrencyControlStrategyConstant";
        public const string PRIMARYKEY_ELEMENT = "PRIMARYKEY_ELEMENT";
        public const string PRIMITIVEMEMBER_ISIDENTITY = "PRIMITIVEMEMBER_ISIDENTITY";
        public const string PROPERTY_HASGETTER = "PROPERTY_HASGETTER";
        public const string PROPERTY_PROPERTYKIND = "PROPERTY_PROPERTYKIND";
        public const string PersistentTypes = "PersistentTypes";
        public const string Procedure = "Procedure";
        public const string ProcedureForDelete = "ProcedureForDelete";
        public const string ProcedureForInsert = "ProcedureForInsert";
        public const string ProcedureForUpdate = "ProcedureForUpdate";
        public const string PropertyTargetMember = "PropertyTargetMember";
        public const string PropertyTargetPersistent = "PropertyTargetPersistent";
        public const string ReferencedColumn = "ReferencedColumn";
        public const string RelationalColumns = "RelationalColumns";
        public const string SchemaName = "SchemaName";
        public const string SqlName = "SqlName";
        public const string Table = "Table";
        public const string UniqueIndex = "UniqueIndex";
        public const string uniqueconstraint = "uniqueconstraint";
    }
}
