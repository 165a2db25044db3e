// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Config.Connection (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Config.Connection
{
    internal static class NamespaceMarker
    {
    }
}
