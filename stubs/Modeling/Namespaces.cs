// Stand-in for the VS DSL modeling framework: namespaces that the callers import but take no
// type from; each needs one type to exist.
namespace Microsoft.VisualStudio.Modeling.Serialization
{
	internal static class NamespaceMarker { }
}

namespace Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement
{
	internal static class NamespaceMarker { }
}

namespace Microsoft.VisualStudio.Modeling.Immutability
{
	internal static class NamespaceMarker { }
}
