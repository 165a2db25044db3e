/*
 * Describes the Connection Pool chart with five series: active, idle and maximum active
 * connections, checked connections and blocked connection requests, each bound to a counter slot.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for active, idle, max active, checked, and blocked connections data.
    /// </summary>
    public class ConnectionPoolMetricData : MetricDataBase
    {       
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Slots run 23, 22, 24, 17 and 13 for series 1 to 5. Only series 4, checked
            // connections, has Delta true and the other four have Delta false. Keep each Delta
            // flag with its slot when moving a series.
            return new ProfilerGenericMetricManager()
            {
                Name = "Connection Pool",
                Series1Slot = 23,
                Series1Delta = false,
                Series1Name = "Active conn.",
                Series1Description = Resources.ConnectionPoolChartActive,
                Series2Slot = 22,
                Series2Delta = false,
                Series2Name = "Idle conn.",
                Series2Description = Resources.ConnectionPoolChartIdle,
                Series3Slot = 24,
                Series3Delta = false,
                Series3Name = "Max Active conn.",
                Series3Description = Resources.ConnectionPoolChartMaxActive,
                Series4Slot = 17,
                Series4Delta = true,
                Series4Name = "Checked conn.",
                Series4Description = Resources.ConnectionPoolChartChecked,
                Series5Slot = 13,
                Series5Delta = false,
                Series5Name = "Blocked conn. requests",
                Series5Description = Resources.ConnectionPoolChartBlocked
            };
        }       
    }
}
