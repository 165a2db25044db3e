/*
 * Turns profiler SQL and LINQ events into alerts. Each event is measured as a value of type T and
 * compared against up to three configured thresholds. The constructor reads the rule's enabled
 * flag and thresholds from ProfilerSettingsManager, keyed by the concrete class name. The Analyze
 * methods then ask GetSeverity for the strongest exceeded threshold and pass it to
 * CreateEventAlert, which returns null when none was exceeded. Subclasses supply the measurement,
 * the conversion, the comparison and the alert text.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
	public abstract class EventAnalysisRuleBase<T> : IEventAnalysisRule
	{
		/// <summary>
		/// Settings are looked up by the runtime subclass name, so renaming a rule class detaches
		/// it from its configuration. With no matching entry the rule is disabled and ThresholdList
		/// is empty. Reading the settings can throw ProfilerConfigurationException, so constructing
		/// a rule can throw it too.
		/// </summary>
		public EventAnalysisRuleBase()
		{
            var ruleTypeName = GetType().Name;
            var configuration = ProfilerSettingsManager.GetAlertRuleConfigurationByTypeName(ruleTypeName);
            IsEnabled = configuration != null ? configuration.IsEnabled : false;
            // ConvertThresholdValue is a virtual call made during base construction, before any
            // derived constructor body runs, so overrides must not depend on state that body sets.
            ThresholdList = ProfilerSettingsManager.GetAlertThresholdsFromRuleConfiguration(configuration, ConvertThresholdValue);
		}

	    protected abstract string GetAlertTitle();
        protected abstract string GetAlertDescription(T value);

        protected abstract T ConvertThresholdValue(int value);
        protected abstract bool IsValueAboveThreshold(T value, T thresholdValue);
        public bool IsEnabled { get; protected set; }
        public IList<AlertThreshold<T>> ThresholdList { get; protected set; }

        public virtual void StartSession()
        {
        }

        public virtual void EndSession()
        {
        }

        public virtual IEventAlert AnalyzeTraceEvent(Telerik.OpenAccess.Diagnostics.ITraceEvent traceEvent)
        {
            return null;
        }

        public virtual IEventAlert AnalyzeSqlEvent(SqlEventEntry sqlEvent)
        {
            if (sqlEvent == null)
            {
                return null;
            }

            if (!IsEnabled)
            {
                return null;
            }

            // A null severity makes CreateEventAlert return null, so no alert is produced.
            var severity = GetSeverity(sqlEvent, GetValueFromSqlEvent);
            var alert = CreateEventAlert(sqlEvent, severity);
            return alert;
        }

        public virtual IEventAlert AnalyzeLinqEvent(LinqEventEntry linqEvent)
        {
            if (linqEvent == null)
            {
                return null;
            }

            if (!IsEnabled)
            {
                return null;
            }

            var severity = GetSeverity(linqEvent, GetValueFromLinqEvent);
            var alert = CreateEventAlert(linqEvent, severity);
            return alert;
        }

        /// <summary>
        /// Returns the greatest severity among enabled thresholds that the item exceeds, or null if
        /// it exceeds none. For example, if IsValueAboveThreshold is true for the Low and Medium
        /// entries only, the result is whichever of the two compares higher. A later exceeded
        /// threshold replaces the current one only when its severity is strictly greater.
        /// </summary>
        protected AlertSeverity? GetSeverity<TItem>(TItem item, Func<TItem, T> getActualValueAction)
        {
            AlertSeverity? severity = null;
            foreach (var threshold in ThresholdList)
            {
                if (threshold.IsEnabled)
                {
                    var actualValue = getActualValueAction(item);
                    if (IsValueAboveThreshold(actualValue, threshold.Value))
                    {
                        if (severity.HasValue && threshold.Severity <= severity)
                        {
                            continue;
                        }

                        severity = threshold.Severity;
                    }
                }
            }

            return severity;
        }

        protected IEventAlert CreateEventAlert(LinqEventEntry linqEventEntry, AlertSeverity? severity)
        {
            EventAlert alert = null;
            if (severity.HasValue)
            {
                alert = new EventAlert();
                alert.Severity = severity.Value;
                alert.Timestamp = linqEventEntry.Timestamp;
                alert.Title = GetAlertTitle();
                // The description uses the LINQ measurement, and unlike the SQL overload this one
                // leaves Value unset.
                alert.Description = GetAlertDescription(GetValueFromLinqEvent(linqEventEntry));
                alert.LinqEvent = linqEventEntry;
                alert.EventAnalysisRuleType = GetType();
                alert.ContextId = linqEventEntry.ContextId;
                alert.ContextName = linqEventEntry.ContextName;

                // The SQL events already attached to the LINQ entry are copied into the alert, so
                // it carries the statements behind the query.
                if (linqEventEntry.SqlEvents != null)
                {
                    foreach (var sqlEvent in linqEventEntry.SqlEvents)
                    {
                        alert.SqlEvents.Add(sqlEvent);
                    }
                }
            }

            return alert;
        }

        /// <summary>
        /// Folds another SQL event into an existing alert: severity, description and Value are
        /// overwritten from this event, and the event is appended. A null severity leaves the alert
        /// unchanged. The cast throws if the alert is not an EventAlert.
        /// </summary>
        protected void UpdateEventAlert(IEventAlert _alert, SqlEventEntry sqlEventEntry, AlertSeverity? severity)
        {
            var alert = (EventAlert)_alert;
            if (severity.HasValue)
            {
                alert.Severity = severity.Value;
                alert.Description = GetAlertDescription(GetValueFromSqlEvent(sqlEventEntry));
                alert.SqlEvents.Add(sqlEventEntry);
                alert.Value = GetAlertValue(sqlEventEntry);
            }
        }

        protected IEventAlert CreateEventAlert(SqlEventEntry sqlEventEntry, AlertSeverity? severity)
        {
            EventAlert alert = null;
            if (severity.HasValue)
            {
                alert = new EventAlert();
                alert.Severity = severity.Value;
                alert.Timestamp = sqlEventEntry.Timestamp;
                alert.Title = GetAlertTitle();
                alert.Description = GetAlertDescription(GetValueFromSqlEvent(sqlEventEntry));
                alert.SqlEvents.Add(sqlEventEntry);
                alert.Value = GetAlertValue(sqlEventEntry);
                alert.EventAnalysisRuleType = GetType();
                alert.ContextId = sqlEventEntry.ContextId;
                alert.ContextName = sqlEventEntry.ContextName;
            }

            return alert;
        }

        /// <summary>
        /// These defaults return default(T) or null, so a subclass that does not override the one
        /// for its event kind measures that default.
        /// </summary>
        public virtual T GetValueFromSqlEvent(SqlEventEntry sqlEvent)
        {
            return default(T);
        }

        public virtual int? GetAlertValue(SqlEventEntry eventEntry)
        {
            return default(int?);
        }

        public virtual T GetValueFromLinqEvent(LinqEventEntry sqlEvent)
        {
            return default(T);
        }
	}
}
