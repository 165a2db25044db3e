namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An alert raised by an analysis rule for a SQL or LINQ event.
    /// </summary>
    public interface IEventAlert
    {
        string Title { get; }

        string Description { get; }

        DateTime Timestamp { get; }

        IList<SqlEventEntry> SqlEvents { get; }

        LinqEventEntry LinqEvent { get; }

        AlertSeverity Severity { get; }

        Type EventAnalysisRuleType { get; }

        int ContextId { get; }

        string ContextName { get; }

        int? Value { get; }
    }
}
