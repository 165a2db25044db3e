/*
 * Describes the SQL Errors chart with four series counting commit, flush, query and fetch errors,
 * each tied to a counter slot.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for commit, flush, query, and fetch errors data.
    /// </summary>
    public class SqlErrorsMetricData : MetricDataBase
    {        
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Slots 8, 9, 10 and 11 map to series 1 to 4 in order, and every series is a delta.
            // Slot 12, next in line, is used by the Enlists series of the SQL Transactions chart.
            return new ProfilerGenericMetricManager()
            {
                Name = "SQL Errors",
                Series1Slot = 8,
                Series1Delta = true,
                Series1Name = "Commit errors",
                Series1Description = Resources.SQLErrorsChartCommit,
                Series2Slot = 9,
                Series2Delta = true,
                Series2Name = "Flush errors",
                Series2Description = Resources.SQLErrorsChartFlush,
                Series3Slot = 10,
                Series3Delta = true,
                Series3Name = "Query errors",
                Series3Description = Resources.SQLErrorsChartQuery,
                Series4Slot = 11,
                Series4Delta = true,
                Series4Name = "Fetch errors",
                Series4Description = Resources.SQLErrorsChartFetch
            };
        }        
    }
}
