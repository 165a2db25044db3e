/*
 * Describes the Second Level Cache chart with hits and misses for cached objects and for cached
 * queries, each read from its own counter slot.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for object hits and misses, and query hits and misses data.
    /// </summary>
    public class SecondLevelCacheMetricData : MetricDataBase
    {        
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Object hits and misses use slots 31 and 32, and query hits and misses use slots 37
            // and 38. All four series are deltas. SecondLevelCacheLoadMetricData charts the hit
            // and fill ratios instead of these counts.
            return new ProfilerGenericMetricManager()
            {
                Name = "Second Level Cache",
                Series1Slot = 31,
                Series1Delta = true,
                Series1Name = "Cache hits",
                Series1Description = Resources.L2CacheChartObjectHits,
                Series2Slot = 32,
                Series2Delta = true,
                Series2Name = "Cache misses",
                Series2Description = Resources.L2CacheChartObjectMisses,
                Series3Slot = 37,
                Series3Delta = true,
                Series3Name = "Query cache hits",
                Series3Description = Resources.L2CacheChartQueryHits,
                Series4Slot = 38,
                Series4Delta = true,
                Series4Name = "Query cache misses",
                Series4Description = Resources.L2CacheChartQueryMisses
            };
        }        
    }
}
