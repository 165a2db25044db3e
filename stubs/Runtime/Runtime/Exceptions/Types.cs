// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Exceptions (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Exceptions
{




    public class DatabaseEventsCollection
    {
    }

    public class DatabaseMetricsCollection
    {
    }




}
