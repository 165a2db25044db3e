// Namespaces that files of this part import but take no type from; one internal marker each, so
// that their using directives resolve.
namespace Telerik.VS.Data.Design.CodeGeneration
{
    /// <summary>
    /// An internal static class with no members can't be created or seen outside this assembly; it
    /// exists only so the namespace around it is declared here.
    /// </summary>
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.VS.Data.Design.Wizards.ModelBuilder.ModelFirst.Utils
{
    /// <summary>
    /// Every marker has the same name, which is allowed because each sits in its own namespace;
    /// importing several of these namespaces causes no clash unless code names
    /// DesignNamespaceMarker.
    /// </summary>
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.VS.Data.Design.MappingMigration
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Tools.MappingMigration.Framework
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Tools.MappingMigration.Log
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Tools.MappingMigration.RequiredAssemblies
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Tools.MappingMigration.RequiredDnaVersion
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Tools.MappingMigration.TypeConverters
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.UI.Logging
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Editors
{
    /// <summary>
    /// Removing a marker makes a using directive for its namespace fail to compile unless that
    /// namespace is declared somewhere else in the build.
    /// </summary>
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Design.Utilities
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Commands
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.Data.Extensions
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.OpenAccess.Common.Utilities.Extensions
{
    internal static class DesignNamespaceMarker
    {
    }
}

namespace Telerik.WizardFramework.Pages
{
    /// <summary>
    /// A new namespace that is imported but supplies no types needs one more marker of the same
    /// form.
    /// </summary>
    internal static class DesignNamespaceMarker
    {
    }
}

