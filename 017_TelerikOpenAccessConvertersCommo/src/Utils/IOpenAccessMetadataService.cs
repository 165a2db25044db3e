/*
 * Contract for metadata lookups and type mapping during conversion. It finds tables and views by
 * full name, finds columns, builds association and table names, and translates database type names
 * to OpenAccess ADO and CLR types. The Is...Predefined methods follow the try pattern: they return
 * whether a predefined value applies and hand that value back through an out parameter.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common.Utils
{
    public interface IOpenAccessMetadataService
    {
       
        MetaTable GetTableByFullName(MetadataContainer metadataContainer, string fullName);
        MetaView GetViewByFullName(MetadataContainer metadataContainer, string fullName);
        
        MetaColumn TryGetColumnByName(MetaTable metaTable, string columnName);

        string ConstructAssocationName(string sourceName, string sourceMappedName, string targetName, string targetMappedName);

        string FormatTableName(string schema, string tableName);

        bool IsSchemaPredefined(string schema, out string newSchema);
        bool IsDbTypePredefined(string typeName, out string newType);
        bool IsPrimaryKeyAllowed(Type clrType);
        OpenAccessType ConvertDbTypeToAdoType(string typeName);
        bool IsLengthPredefined(string typeName, out Int32 length);
        int? GetDefaultLength();
        int? GetDefaultScale();
        bool IsScalePredefined(string typeName, out Int32 scale);
        bool IsDBTypeNumeric(string dbType);

        Type ConvertToOAClrType(MetaColumn oaColumn, Type type);
        Type ConvertToOAClrType(MetaColumn oaColumn, Type type, bool isNullable);
    }
}
