// Namespaces that files of this part import but take no type from; one internal marker each, so
// that their using directives resolve.
namespace Telerik.Data.Dsl.DslPackage.Views
{
    /// <summary>
    /// Empty, static and internal: the class has no instances and nothing to call, and it adds no
    /// public type to the assembly.
    /// </summary>
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Common.UI.Views
{
    /// <summary>
    /// The same class name repeats in every block without a clash, because each declaration sits in
    /// a different namespace.
    /// </summary>
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Common.UI.OpenAccessPages
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Common.UI.Validators
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Data.Common
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Atlas
{
    /// <summary>
    /// Declaring a namespace like this one also makes its parent namespaces exist, here
    /// Telerik.OpenAccess.Metadata; the reverse does not hold, so each child namespace needs its
    /// own block.
    /// </summary>
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Adhoc
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Fluent.BackendConfiguration
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.MappingUIAdapter
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.ModelOperationsDialog
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Relational.Backend
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Metadata.Relational.Dbms
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.VS.Data.Design.SchemaExplorer
{
    internal static class DslPackageNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.MappingUIAdapter.Multithread
{
    /// <summary>
    /// A using directive that names a namespace no file or referenced assembly declares fails to
    /// compile, so removing a block breaks the imports of that namespace unless something else
    /// still declares it.
    /// </summary>
    internal static class DslPackageNamespaceMarker
    {
    }
}

