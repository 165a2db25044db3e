// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Exceptions: the batches of
// events and metrics a profiled database sends, serialized as they are.
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Diagnostics;

namespace Telerik.OpenAccess.Exceptions
{
    [Serializable]
    public class DatabaseEventsCollection : List<ITraceEvent>
    {
    }

    [Serializable]
    public class DatabaseMetricsCollection : List<object>
    {
    }
}
