// Stands in for namespaces of the WPF control suite that callers import but take no type from:
// one internal marker each, so that their using directives resolve.
namespace Telerik.Windows.Controls.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Dirty
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Data.Selection
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    internal static class NamespaceMarker
    {
    }
}
