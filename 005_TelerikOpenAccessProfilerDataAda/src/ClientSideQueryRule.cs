/*
 * Raises a high-severity alert for each LINQ event flagged as executed on the client, and builds
 * that alert's description from the event's query text. AnalyzeLinqEvent remembers the triggering
 * event and clears the cached description, so the next GetAlertDescription call rebuilds the text
 * for that event. The boolean threshold does not filter anything: ConvertThresholdValue always
 * yields true, and IsValueAboveThreshold returns the value it is given.
 */
using System;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Detects LINQ queries that are executed on the client side.
    /// </summary>
    public class ClientSideQueryRule : EventAnalysisRuleBase<bool>
    {
        /// <summary>
        /// Cached description text; null or empty means it must be rebuilt from curentEventEntry on
        /// the next GetAlertDescription call.
        /// </summary>
        private string alertDescription;
        private LinqEventEntry curentEventEntry;

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.IAlertRule.StartSession"/>
        public override void StartSession()
        {
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.IAlertRule.EndSession"/>
        public override void EndSession()
        {
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.IAlertRule.AnalyzeEvent"/>
        public override IEventAlert AnalyzeLinqEvent(LinqEventEntry linqEvent)
        {
            if (!this.IsEnabled)
            {
                return null;
            }

            if (linqEvent == null)
            {
                return null;
            }

            if (linqEvent.IsClientSide)
            {
                // The event is stored and the cache cleared before the alert is created, so any
                // description built afterwards refers to this event rather than the previous
                // client-side one.
                this.curentEventEntry = linqEvent;
                this.alertDescription = null;
                var alert = CreateEventAlert(linqEvent, AlertSeverity.High);
                return alert;
            }

            return null;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.BaseAlertRule.GetAlertTitle()"/>
        protected override string GetAlertTitle()
        {
            return RuleConstants.ClientSideQuerty;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.ConvertThresholdValue"/>
        protected override bool ConvertThresholdValue(int value)
        {
            return true;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.GetAlertDescription"/>
        protected override string GetAlertDescription(bool value)
        {
            // The description is built once per client-side event and then cached until the next
            // client-side event arrives.
            if (!string.IsNullOrEmpty(alertDescription))
            {
                return alertDescription;
            }
            if ((this.curentEventEntry == null) || (this.curentEventEntry.QueryStatement == null))
            {
                // With no stored event or no query text, the resource string is used as it stands,
                // without formatting.
                alertDescription = Properties.Resources.ClientSideQueryRuleDescription;
                return alertDescription;
            }
            // When the query text starts with the server-side part, that prefix is wrapped in
            // strong tags and the rest follows it. For example, query "A.Where(x).ToList()" with
            // server part "A.Where(x)" gives the arguments "<strong>A.Where(x)</strong>" and
            // ".ToList()". Otherwise the whole query is the first argument and the second is
            // empty.
            if (this.curentEventEntry.ServerSideQuery == null || !this.curentEventEntry.QueryStatement.StartsWith(this.curentEventEntry.ServerSideQuery, StringComparison.Ordinal))
            {
                this.alertDescription = string.Format(Properties.Resources.ClientSideQueryRuleDescription, this.curentEventEntry.QueryStatement, string.Empty);
            }
            else
            {
                string remaining = this.curentEventEntry.QueryStatement.Substring(this.curentEventEntry.ServerSideQuery.Length);
                string bold = "<strong>" + this.curentEventEntry.ServerSideQuery + "</strong>";
                this.alertDescription = string.Format(Properties.Resources.ClientSideQueryRuleDescription, bold, remaining);
            }
            return alertDescription;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.IsValueAboveThreshold"/>
        protected override bool IsValueAboveThreshold(bool value, bool thresholdValue)
        {
            return value;
        }
    }
}
