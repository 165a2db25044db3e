namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using Telerik.OpenAccess.Diagnostics;

    /// <summary>
    /// A rule the event analyzer runs on every finished SQL and LINQ event.
    /// </summary>
    public interface IEventAnalysisRule
    {
        bool IsEnabled { get; }

        void StartSession();

        void EndSession();

        IEventAlert AnalyzeTraceEvent(ITraceEvent traceEvent);

        IEventAlert AnalyzeSqlEvent(SqlEventEntry sqlEvent);

        IEventAlert AnalyzeLinqEvent(LinqEventEntry linqEvent);
    }
}
