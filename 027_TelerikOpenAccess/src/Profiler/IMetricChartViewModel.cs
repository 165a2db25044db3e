/*
 * Chart view model contract given a profiler metric manager, a start and end time window, and
 * update notices.
 */
using System;

using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public interface IMetricChartViewModel
    {
        void SetMetricManager(ProfilerGenericMetricManager manager);
        void SetTimeInterval(DateTime startTime, DateTime endTime);
        void OnDataUpdated();
    }
}
