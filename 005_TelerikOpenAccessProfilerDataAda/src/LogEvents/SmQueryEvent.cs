namespace Telerik.OpenAccess.ProfilerDataAdapter.LogEvents
{
    using System;
    using TeldaTor.logging;

    /// <summary>
    /// A query run through the context: its language (LINQ, OQL, SQL, JDOQL) and, for a LINQ
    /// query, the part compiled for the server.
    /// </summary>
    [Serializable]
    public class SmQueryEvent : LogEvent
    {
        public string Language { get; set; }

        public string CompiledQuery { get; set; }
    }
}
