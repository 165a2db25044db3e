// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Tools (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Tools
{
    public class VisualStudioHelper
    {
    }
}
