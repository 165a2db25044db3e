/*
 * Holds the data of one alert about profiled database traffic: title, description, timestamp,
 * severity, the LINQ event and SQL events it concerns, a Type kept as EventAnalysisRuleType, the
 * context id and name, and an optional numeric value.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;

    internal class EventAlert : IEventAlert
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventAlert"/> class.
        /// </summary>
        public EventAlert()
        {
            // SqlEvents starts as an empty list so readers can enumerate it at once; every other
            // member stays at its default until a caller sets it.
            SqlEvents = new List<SqlEventEntry>();
        }

        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public DateTime Timestamp
        {
            get;
            set;
        }

        public IList<SqlEventEntry> SqlEvents
        {
            get;
            set;
        }

        public LinqEventEntry LinqEvent
        {
            get;
            set;
        }
        
        public AlertSeverity Severity
        {
            get;
            set;
        }

        public Type EventAnalysisRuleType
        {
            get;
            set;
        }

        public int ContextId
        {
            get;
            set;
        }

        public string ContextName
        {
            get;
            set;
        }

        public int? Value
        {
            get;
            set;
        }
    }
}
