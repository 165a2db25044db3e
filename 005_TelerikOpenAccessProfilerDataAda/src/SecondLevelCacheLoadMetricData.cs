/*
 * Describes the second-level cache load chart, which shows four ratios as percentages: object hit
 * and object fill, query hit and query fill.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for object hit and fill, and query hit and fill ratio.
    /// </summary>
    public class SecondLevelCacheLoadMetricData : MetricDataBase
    {        
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Unlike the other metric providers in this set, every series here has a null slot and
            // supplies a Func that reads a ratio property straight from the metric object.
            // MaxValue is set to 100, matching the percentage named in the chart's title, and all
            // four series have Delta false.
            return new ProfilerGenericMetricManager()
            {
                Name = "Second Level Cache Load (%)",
                MaxValue = 100,
                Series1Slot = null,
                Series1Name = "Object hit",
                Series1Delta = false,
                Series1Description = Resources.L2CacheLoadChartObjectHit,
                Series1Func = (metric) => metric.L2Cache_Object_HitRatio,
                Series2Slot = null,
                Series2Name = "Object fill",
                Series2Delta = false,
                Series2Description = Resources.L2CacheLoadChartObjectFill,
                Series2Func = (metric) => metric.L2Cache_Object_FillRatio,
                Series3Slot = null,
                Series3Name = "Query hit",
                Series3Delta = false,
                Series3Description = Resources.L2CacheLoadChartQueryHit,
                Series3Func = (metric) => metric.L2Cache_Query_HitRatio,
                Series4Slot = null,
                Series4Name = "Query fill",
                Series4Delta = false,
                Series4Description = Resources.L2CacheLoadChartQueryFill,
                Series4Func = (metric) => metric.L2Cache_Query_FillRatio
            };
        }        
    }
}
