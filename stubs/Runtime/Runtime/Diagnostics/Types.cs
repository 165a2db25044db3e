// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Diagnostics (types the
// design-time code uses), and its logged events (TeldaTor.logging, TeldaTor.storagemanager.logging,
// TeldaTor.Relational.logging) as the profiler reads them back from a binary log.
using System;

namespace Telerik.OpenAccess.Diagnostics
{
    /// <summary>The kinds of runtime events the profiler tells apart.</summary>
    public enum TraceEventType
    {
        AdoCommandExecuteScalar,
        AdoCommandExecuteNonQuery,
        AdoCommandExecuteReader,
        AdoCommandExecuteBatch,
        AdoReaderClose,
        AdoReaderNext,
        ContextLinqQuery,
        ContextQueryExecute,
        ContextFetchInstance,
        Commit,
        DatabaseOpenBegin,
        DatabaseOpenEnd,
        DatabaseClose,
        ConnectionPoolRelease,
        ConnectionClose,
        CorrelateContext,
    }
}

namespace TeldaTor.logging
{
    using Telerik.OpenAccess.Diagnostics;

    /// <summary>An event the runtime logged, with the stack it was raised from.</summary>
    [Serializable]
    public class LogEvent : ITraceEvent
    {
        public int EventId { get; set; }

        public TraceEventType EventType { get; set; }

        public DateTime Timestamp { get; set; }

        public TimeSpan? Duration { get; set; }

        public int ContextId { get; set; }

        public int ConnectionId { get; set; }

        public int StatementId { get; set; }

        public string Query { get; set; }

        public string Information { get; set; }

        public string ErrorMessage { get; set; }

        public int BatchedStatements { get; set; }

        public string StackTrace { get; set; }
    }
}

namespace TeldaTor.storagemanager.logging
{
    using TeldaTor.logging;

    /// <summary>A flush, prepare or commit (StoreOption 1, 2, 3) of objects to store and delete.</summary>
    [Serializable]
    public class SmStoreEvent : LogEvent
    {
        public int StoreOption { get; set; }

        public int ToStoreSize { get; set; }

        public int ToDeleteSize { get; set; }
    }

    /// <summary>An instance (or one of its fields) fetched by key.</summary>
    [Serializable]
    public class SmFetchEvent : LogEvent
    {
        public string ClassName { get; set; }

        public string PrimaryKey { get; set; }

        public string FieldName { get; set; }

        public string PropertyName { get; set; }

        public string FetchGroup { get; set; }

        public int ReturnedSize { get; set; }
    }
}

namespace TeldaTor.Relational.logging
{
    using TeldaTor.logging;

    /// <summary>A data reader closed after reading Rows rows.</summary>
    [Serializable]
    public class RelationalResultSetEvent : LogEvent
    {
        public int Rows { get; set; }
    }

    /// <summary>The parameters of a statement, one row per execution of a batch.</summary>
    [Serializable]
    public class RelationalStatementParamsEvent : LogEvent
    {
        public RelationalParam[][] Params { get; set; }
    }

    /// <summary>A statement parameter's name and value.</summary>
    [Serializable]
    public class RelationalParam
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
