/*
 * Describes the Context Pool chart with four series, active, idle, obtained and maximum active
 * contexts, each read from a counter slot and described from the resources.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for active, idle, obtained, and max active context data.
    /// </summary>
    public class ContextMetricData : MetricDataBase
    {
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Slots 30, 27, 28 and 26 back series 1 to 4. Only Obtained, on slot 28, has Delta
            // true and the rest are false. No fifth series is set here.
            return new ProfilerGenericMetricManager()
            {
                Name = "Context Pool",
                Series1Slot = 30,
                Series1Delta = false,
                Series1Name = "Active",
                Series1Description = Resources.ContextsChartActive,
                Series2Slot = 27,
                Series2Delta = false,
                Series2Name = "Idle",
                Series2Description = Resources.ContextsChartIdle,
                Series3Slot = 28,
                Series3Delta = true,
                Series3Name = "Obtained",
                Series3Description = Resources.ContextsChartObtained,
                Series4Slot = 26,
                Series4Delta = false,
                Series4Name = "Max active",
                Series4Description = Resources.ContextsChartMaxActive
            };
        } 
    }
}
