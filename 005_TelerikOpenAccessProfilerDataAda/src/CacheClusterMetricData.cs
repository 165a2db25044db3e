/*
 * Describes the Cache Cluster chart as a metric manager with two series, messages sent and
 * messages received, each read from a counter slot.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for cluster sent and received data.
    /// </summary>
    public class CacheClusterMetricData : MetricDataBase
    {       
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Only series 1 and 2 are set, on slots 45 and 46, and both have Delta false, unlike
            // the CRUD chart where every series is a delta.
            return new ProfilerGenericMetricManager()
            {
                Name = "Cache Cluster",
                Series1Slot = 45,
                Series1Delta = false,
                Series1Name = "Messages sent",
                Series1Description = Resources.ClusterChartSent,
                Series2Slot = 46,
                Series2Delta = false,
                Series2Name = "Messages received",
                Series2Description = Resources.ClusterChartReceived
            };
        }        
    }
}
