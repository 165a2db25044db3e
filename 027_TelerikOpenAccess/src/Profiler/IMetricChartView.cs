/*
 * Chart view contract told of series changes and given a Y maximum.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IMetricChartView : IView
    {
        void OnDataSeriesChanged();
        void SetRangeYMaximum(int maximum);
    }
}
