/*
 * Contract for a chart's data store that takes profiler metrics and returns all its series or one
 * by index.
 */
using System.Collections.Generic;

using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public interface IChartDataSource
    {
        void Clear();
        void AddRange(IEnumerable<ProfilerGenericMetric> items);
        IChartSeriesDataSource GetAllSeries();
        IChartSeriesDataSource GetSeries(int index);
    }
}
