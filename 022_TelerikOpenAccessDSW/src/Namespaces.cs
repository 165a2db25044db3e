// Namespaces that files of this part import but take no type from; one internal marker each, so
// that their using directives resolve.
namespace Telerik.OpenAccess.DSW.Description
{
    internal static class DswNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.UI
{
    internal static class DswNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Model
{
    internal static class DswNamespaceMarker
    {
    }
}
