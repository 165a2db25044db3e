// Stands in for namespaces of the add-in's interface libraries that the wizards import and take
// nothing from (Telerik.OpenAccess.Sdk.Design.Interface, OpenAccessFramework, Tool.Util).
namespace Telerik.OpenAccess.Sdk.Design.Interface { internal static class NamespaceMarker { } }
namespace OpenAccessFramework { internal static class NamespaceMarker { } }
namespace Tool.Util { internal static class NamespaceMarker { } }
