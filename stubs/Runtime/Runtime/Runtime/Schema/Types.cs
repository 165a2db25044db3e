// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Runtime.Schema (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Runtime.Schema
{
    public partial class DbSchemaReader
    {
    }
}
