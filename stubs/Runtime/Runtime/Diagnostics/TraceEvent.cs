// Stands in for the data-access runtime's trace events as the profiler reads them from a log.
using System;

namespace Telerik.OpenAccess.Diagnostics
{
    public interface ITraceEvent
    {
        int EventId { get; }

        TraceEventType EventType { get; }

        DateTime Timestamp { get; }

        TimeSpan? Duration { get; }

        int ContextId { get; }

        int ConnectionId { get; }

        int StatementId { get; }

        string Query { get; }

        string Information { get; }

        string ErrorMessage { get; }

        int BatchedStatements { get; }
    }
}
