/*
 * Turns a SQL event's duration into a TimeSpan and flags it when it reaches a threshold given in
 * milliseconds. The overrides supply the EventAnalysisRuleBase<TimeSpan> base with the threshold
 * conversion, the inclusive comparison and the alert title and description.
 */
using System;
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;
using Telerik.OpenAccess.ProfilerClient;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class LongRunningQueryRule :
        EventAnalysisRuleBase<TimeSpan>
    {
        #region Constructors

        public LongRunningQueryRule()
            : base()
        {
        }

        #endregion

        public override TimeSpan GetValueFromSqlEvent(SqlEventEntry sqlEvent)
        {
            // A missing duration counts as 0 ms and is never divided.
            int duration = sqlEvent.Duration ?? 0;

            // Batches of 1 ms or less stay as they are. A 900 ms batch with 30 parameters gives 30
            // ms, and integer division truncates, so 10 ms over 3 gives 3 ms.
            if (sqlEvent.IsBatched && duration > 1)
            {
                int batchParameterCount = sqlEvent.BatchParameterCount;

                if (batchParameterCount > 0)
                {
                    // Adjust the query duration by the batch parameter count because
                    // we do not know the precise timing of the batch execution.
                    duration /= batchParameterCount;
                }
            }

            return TimeSpan.FromMilliseconds(duration);
        }

        /// <summary>
        /// This is the raw duration, not the per-parameter share, so for a batch it can exceed the
        /// value tested against the threshold.
        /// </summary>
        public override int? GetAlertValue(SqlEventEntry sqlEvent)
        {
            return sqlEvent.Duration;
        }

        #region Overrides of EventAnalysisRuleBase<TimeSpan>

        protected override bool IsValueAboveThreshold(TimeSpan value, TimeSpan thresholdValue)
        {
            // A value equal to the threshold already counts.
            return value >= thresholdValue;
        }

        protected override string GetAlertTitle()
        {
            return "Long Running Query";
        }

        protected override string GetAlertDescription(TimeSpan span)
        {
            return string.Format(Resources.LongRunningQueryRuleDescription, span.TotalMilliseconds);
        }

        protected override TimeSpan ConvertThresholdValue(int value)
        {
            return TimeSpan.FromMilliseconds(value);
        }

        #endregion
    }
}
