/*
 * Contract for parsing SQL type expressions and for testing numeric type names.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public interface IDbTypeService
    {
        DbType ParseExpression(string dbType);
        bool IsDBTypeNumeric(string dbType);
    }
}
