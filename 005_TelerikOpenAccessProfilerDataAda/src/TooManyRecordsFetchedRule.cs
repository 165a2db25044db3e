/*
 * Flags SQL events whose fetched row count reaches a configured threshold. The threshold integer
 * is used as it is, and a missing row count counts as zero.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;
using Telerik.OpenAccess.ProfilerClient;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class TooManyRecordsFetchedRule :
        EventAnalysisRuleBase<int>
    {
        #region Constructors

        public TooManyRecordsFetchedRule()
            : base()
        {
        }

        #endregion

        public override int GetValueFromSqlEvent(SqlEventEntry sqlEvent)
        {
            // Reads through GetAlertValue so that both paths use RowsFetched. A null count gives
            // 0, which only reaches a threshold of 0 or less.
            var value = this.GetAlertValue(sqlEvent);

            if (!value.HasValue)
            {
                return 0;
            }

            return (int)value;
        }

        public override int? GetAlertValue(SqlEventEntry eventEntry)
        {
            return eventEntry.RowsFetched;
        }

        #region Overrides of EventAnalysisRuleBase<int>

        protected override string GetAlertTitle()
        {
            return "Too Many Records Fetched";
        }

        protected override string GetAlertDescription(int count)
        {
            return string.Format(Resources.TooManyRecordsFetchedRuleDescription, count);
        }

        protected override int ConvertThresholdValue(int value)
        {
            return value;
        }

        protected override bool IsValueAboveThreshold(int value, int thresholdValue)
        {
            // Equality counts, so a threshold of 1000 with 1000 rows fetched raises an alert.
            return value >= thresholdValue;
        }
        #endregion
    }
}
