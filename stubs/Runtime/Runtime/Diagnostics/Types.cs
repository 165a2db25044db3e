// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Diagnostics (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Diagnostics
{
    public enum APIEventType
    {
    }

    public class ConcurrentQueue
    {
    }

    public class RelationalResultSetEvent
    {
    }

    public class RelationalStatementParamsEvent
    {
    }

    public class SmFetchEvent
    {
    }

    public class SmStoreEvent
    {
    }

    public enum TraceEventType
    {
    }
}
