// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Sdk.Enhancer (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Sdk.Enhancer
{
    public class ResolveHelper
    {
    }

    public class VisualStudioIntegrationHelper
    {
    }
}
