using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Points of a metric chart. Every point carries all five series values, so each series is
    /// bound to the same points and reads its own value (SeriesN) from them.
    /// </summary>
    public class TelerikChartDataSource : IChartDataSource
    {
        private readonly Points points = new Points();

        public void Clear()
        {
            points.Clear();
        }

        public void AddRange(IEnumerable<ProfilerGenericMetric> items)
        {
            foreach (ProfilerGenericMetric item in items)
            {
                points.Add(item);
            }
        }

        public IChartSeriesDataSource GetAllSeries()
        {
            return points;
        }

        public IChartSeriesDataSource GetSeries(int index)
        {
            return points;
        }

        private class Points : ObservableCollection<ProfilerGenericMetric>, IChartSeriesDataSource
        {
        }
    }
}
