// The IDE metadata layer's CLR type mapping interface (Telerik.OpenAccess.Sdk.IDEMetaData), written from its callers.
namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A mapping of a CLR type to its ADO type, SQL type, length, scale and nullability.
    /// </summary>
    public interface IMdRelationalDotnetTypeMapping
    {
        string getJavaType();
        IMdValue _getJdbcType();
        void _setJdbcType(IMdValue v);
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
