/*
 * Lists the two kinds of store object: tables and views.
 */
namespace Telerik.OpenAccess.EFConverter.Engine
{
    public enum StoreType
    {
        Tables, Views
    }
}
