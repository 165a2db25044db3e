/*
 * Raises a high-severity alert for any LINQ or SQL event that carries an error message, without
 * using a threshold. The event is stored in curentEventEntry before the alert is built, because
 * GetAlertDescription reads that event's ErrorMessage rather than the Boolean it receives.
 * StartSession and EndSession do nothing, so the only state kept is the last event that produced
 * an alert.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;
using System;
using Telerik.OpenAccess.ProfilerClient;
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class RuntimeExceptionRule : EventAnalysisRuleBase<Boolean>
    {
        /// <summary>
        /// This is shared between the Analyze methods and GetAlertDescription, so each alert's text
        /// depends on the event most recently stored.
        /// </summary>
        private QueryEventEntry curentEventEntry;

        public override void StartSession()
        {           
        }

        public override void EndSession()
        {
        }       

        public override IEventAlert AnalyzeLinqEvent(LinqEventEntry linqEvent)
        {
            // A disabled rule, a null event or an empty error message gives no alert.
            if (!IsEnabled)
                return null;

            if (null == linqEvent) 
                return null;

            if (!string.IsNullOrEmpty(linqEvent.ErrorMessage))
            {
                curentEventEntry = linqEvent;
                IEventAlert alert = CreateEventAlert(linqEvent, AlertSeverity.High);
                return alert;
            }
            
            return null;
        }

        public override IEventAlert AnalyzeSqlEvent(SqlEventEntry sqlEvent)
        {
            if (!IsEnabled)
                return null;

            if (null == sqlEvent)
                return null;

            if (!String.IsNullOrEmpty(sqlEvent.ErrorMessage))
            {
                // Must be set before CreateEventAlert, which may build the description from it.
                curentEventEntry = sqlEvent;
                IEventAlert alert = CreateEventAlert(sqlEvent, AlertSeverity.High);
                return alert;
            }

            return null;
        }

        protected override string GetAlertTitle()
        {
            return "Runtime Exception";
        }

        protected override System.Boolean ConvertThresholdValue(int value)
        {
            // The threshold has no meaning here, and every input converts to true.
            return true;            
        }

        protected override string GetAlertDescription(System.Boolean value)
        {         
                return String.Format(Resources.RuntimeExceptionRuleDescription, curentEventEntry.ErrorMessage);
        }

        protected override bool IsValueAboveThreshold(bool value, bool thresholdValue)
        {
            throw new NotImplementedException();
        }
    }
}
