// Namespaces that files of this part import but take no type from; one internal marker each, so
// that their using directives resolve.
namespace Telerik.Data.Extensibility
{
	internal static class DslNamespaceMarker
	{
	}
}

namespace Telerik.Data.Modeling
{
	internal static class DslNamespaceMarker
	{
	}
}

namespace Telerik.OpenAccess.MetaTree.Mapping
{
	internal static class DslNamespaceMarker
	{
	}
}
