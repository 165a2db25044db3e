using System.Collections.Generic;
using System.Collections.Specialized;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// The points a chart series is bound to.
    /// </summary>
    public interface IChartSeriesDataSource : IEnumerable<ProfilerGenericMetric>, INotifyCollectionChanged
    {
    }
}
