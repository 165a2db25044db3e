// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Sdk.Design.VSSupport, which the
// add-in's command handler imports but takes no type from.
namespace Telerik.OpenAccess.Sdk.Design.VSSupport
{
    internal static class NamespaceMarker
    {
    }
}
