// Stands in for the data-access runtime's marker of data objects that carry their own key
// (Telerik.OpenAccess.IDataObjectKey); the design-time helper only tests types against it.
namespace Telerik.OpenAccess
{
    public interface IDataObjectKey
    {
    }
}
