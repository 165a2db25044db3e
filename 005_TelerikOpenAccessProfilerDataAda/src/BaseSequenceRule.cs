using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// This abstract Rule is a base for analysing sequences of sql events in a specific context.
    /// </summary>
    public abstract class BaseSequenceRule : EventAnalysisRuleBase<int>
    {
        /// <summary>
        /// Per-context record of the last counted statement: the entry that started the run, how
        /// many identical statements followed in a row, and the alert raised for that run, if any.
        /// </summary>
        private class EventEntryData
        {
            public EventEntryData(SqlEventEntry sqlEvent)
            {
                this.SqlEventEntry = sqlEvent;
                this.Count = 1;
            }

            public SqlEventEntry SqlEventEntry { get; set; }

            public int Count { get; set; }

            public IEventAlert Alert { get; set; }
        }

        public BaseSequenceRule()
        {

        }

        /// <summary>
        /// Keyed by context id. A null value means the last event in that context broke the run, so
        /// the next matching statement starts a new count at 1.
        /// </summary>
        private Dictionary<int, EventEntryData> contextLastEventMap = new Dictionary<int, EventEntryData>();

        /// <summary>
        /// Checks if the query statement of <paramref name="sqlEvent"/> takes part in the sequence analysis.
        /// </summary>
        /// <param name="sqlEvent">sqlEvent to evaluate.</param>
        /// <returns>True if the statement should be analysed, otherwise false.</returns>
        public abstract bool QueryStatementCheck(SqlEventEntry sqlEvent);

        /// <summary>
        /// Perform sequence check of consecutive SqlEventEntries in the same context.
        /// </summary>
        /// <param name="sqlEvent">entry to analyse.</param>
        /// <returns>IEventAlert if sqlEvent triggers an alert, otherwise returns null.</returns>
        public override IEventAlert AnalyzeSqlEvent(SqlEventEntry sqlEvent)
        {
            if (!this.IsEnabled)
            {
                return null;
            }

            int contextId = sqlEvent.ContextId;

            EventEntryData previousSqlEvent = null;
            // The lookup happens before the statement check so that a non-matching event can still
            // reset the context below.
            bool wasPreviousEvent = contextLastEventMap.TryGetValue(contextId, out previousSqlEvent);
            wasPreviousEvent = wasPreviousEvent && previousSqlEvent != null;
            if (!this.QueryStatementCheck(sqlEvent))
            {
                // Any statement that is not analysed ends the run. For example, insert, select,
                // insert in one context gives two runs of 1, not one run of 2.
                this.contextLastEventMap[contextId] = null;
                return null;
            }

            IEventAlert sqlAlert = null;

            // Statements must match exactly by ordinal comparison. A difference in case or
            // whitespace starts a new run.
            if (wasPreviousEvent && string.CompareOrdinal(previousSqlEvent.SqlEventEntry.QueryStatement, sqlEvent.QueryStatement) == 0)
            {
                previousSqlEvent.Count += 1;
                AlertSeverity? severity = this.GetSeverity(previousSqlEvent, value => value.Count);
                // Only the first repeat returns a new alert. Later repeats update that same alert
                // and return null, so each run yields at most one alert.
                if (previousSqlEvent.Alert == null)
                {
                    sqlAlert = CreateEventAlert(sqlEvent, severity);
                    previousSqlEvent.Alert = sqlAlert;
                }
                else
                {
                    UpdateEventAlert(previousSqlEvent.Alert, sqlEvent, severity);
                }
            }
            else
            {
                // A different statement replaces the run with a fresh count of 1 and no alert.
                EventEntryData eventData = new EventEntryData(sqlEvent);
                contextLastEventMap[contextId] = eventData;
            }

            return sqlAlert;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.GetValueFromSqlEvent"/>
        public override int GetValueFromSqlEvent(SqlEventEntry sqlEvent)
        {
            // Reports the current run length for the event's context, or 0 when that context has
            // no active run.
            return GetAlertValue(sqlEvent) ?? 0;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.GetAlertValue"/>
        public override int? GetAlertValue(SqlEventEntry sqlEvent)
        {
            int contextId = sqlEvent.ContextId;
            EventEntryData eventData = null;

            if (contextLastEventMap.TryGetValue(contextId, out eventData) && eventData != null)
            {
                return eventData.Count;
            }

            return null;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.ConvertThresholdValue"/>
        protected override int ConvertThresholdValue(int value)
        {
            return value;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.IsValueAboveThreshold"/>
        protected override bool IsValueAboveThreshold(int value, int thresholdValue)
        {
            // Inclusive comparison: with a threshold of 3, the third identical statement in a row
            // already counts as above threshold.
            return value >= thresholdValue;
        }
    }
}
