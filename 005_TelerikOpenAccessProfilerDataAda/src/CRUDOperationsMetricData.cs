/*
 * Describes the CRUD chart as a metric manager with five series, each bound to a counter slot, a
 * short name and a description from the resources. MetricDataBase calls GetMetricManager once and
 * caches the result in its MetricManager property.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Provider for select, insert, update, delete, and rows fetched data.
    /// </summary>
    public class CRUDOperationsMetricData : MetricDataBase
    {        
        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.MetricDataBase.GetMetricManager"/>
        public override ProfilerGenericMetricManager GetMetricManager()
        {
            // Series numbers do not follow slot order: Selects read slot 0, Deletes slot 1,
            // Inserts slot 2, Updates slot 3 and Rows Fetched slot 4. All five series have Delta
            // set to true, and Name is left as an empty string.
            return new ProfilerGenericMetricManager()
            {
                Name = string.Empty,
                Series1Slot = 0,
                Series1Delta = true,
                Series1Name = "Selects",
                Series1Description = Resources.CRUDChartSelect,
                Series2Slot = 2,
                Series2Delta = true,
                Series2Name = "Inserts",
                Series2Description = Resources.CRUDChartInsert,
                Series3Slot = 3,
                Series3Delta = true,
                Series3Name = "Updates",
                Series3Description = Resources.CRUDChartUpdate,
                Series4Slot = 1,
                Series4Delta = true,
                Series4Name = "Deletes",
                Series4Description = Resources.CRUDChartDelete,
                Series5Slot = 4,
                Series5Delta = true,
                Series5Name = "Rows Fetched",
                Series5Description = Resources.CRUDChartRowsFetched
            };
        }        
    }
}
