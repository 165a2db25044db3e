/*
 * Contract that turns an item's full name into a SchemaParserResult.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public interface ISchemaParser
    {
        SchemaParserResult ParseSchema(string l2sItemFullName, bool keepDefaultSchema);
    }
}
