/*
 * Describes the SQL Transactions chart with four series, commits, rollbacks, flushes and enlists,
 * each read from a counter slot.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for commits, rollbacks, flushes, and enlists data.
    /// </summary>
    public class SqlTransactionsMetricData : MetricDataBase
    {        
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Commits, rollbacks and flushes take slots 5, 6 and 7, while Enlists uses slot 12.
            // Slots 8 to 11 are used by the error series of SqlErrorsMetricData. All four series
            // are deltas.
            return new ProfilerGenericMetricManager()
            {
                Name = "SQL Transactions",
                Series1Slot = 5,
                Series1Delta = true,
                Series1Name = "Commits",
                Series1Description = Resources.SQLTransactionsChartCommits,
                Series2Slot = 6,
                Series2Delta = true,
                Series2Name = "Rollbacks",
                Series2Description = Resources.SQLTransactionsChartRollbacks,
                Series3Slot = 7,
                Series3Delta = true,
                Series3Name = "Flushes",
                Series3Description = Resources.SQLTransactionsChartFlushes,
                Series4Slot = 12,
                Series4Delta = true,
                Series4Name = "Enlists",
                Series4Description = Resources.SQLTransactionsChartEnlists
            };
        }        
    }
}
