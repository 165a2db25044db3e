/*
 * Enumerates the three data-changing operations: insert, update and delete.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml
{
    public enum OperationType
    {
        Insert,
        Update,
        Delete
    }
}
