// The IDE metadata layer's SQL type mapping interface (Telerik.OpenAccess.Sdk.IDEMetaData), written from its callers.
namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A mapping of an ADO type to its SQL type, length, scale and nullability.
    /// </summary>
    public interface IMdRelationalTypeMapping
    {
        IMdValue _getJdbcType();
        IMdValue _getSqlType();
        void _setSqlType(IMdValue v);
        IMdValue _getLength();
        void _setLength(IMdValue v);
        IMdValue _getScale();
        void _setScale(IMdValue v);
        IMdValue _getNulls();
        void _setNulls(IMdValue v);
    }
}
