using System;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// One chart per metric manager of the metrics data manager.
    /// </summary>
    public class MetricsViewModel<TChart> : ViewModelBase<IMetricsView>
        where TChart : IMetricChartViewModel, new()
    {
        private ProfilerMetricsManager dataManager;
        private DateTime? startTime;
        private DateTime? endTime;

        public MetricsViewModel()
            : this(new MetricsView())
        {
        }

        public MetricsViewModel(IMetricsView view)
            : base(view)
        {
            Charts = new ObservableCollection<TChart>();
        }

        public ObservableCollection<TChart> Charts { get; private set; }

        public void SetDataManager(ProfilerMetricsManager manager)
        {
            dataManager = manager;
            OnChartSettingsChanged();
        }

        /// <summary>
        /// Builds the charts again from the manager's current metric managers.
        /// </summary>
        public void OnChartSettingsChanged()
        {
            Charts.Clear();
            if (dataManager == null)
            {
                return;
            }

            foreach (ProfilerGenericMetricManager metricManager in dataManager.MetricManagers)
            {
                TChart chart = new TChart();
                chart.SetMetricManager(metricManager);
                if (startTime.HasValue && endTime.HasValue)
                {
                    chart.SetTimeInterval(startTime.Value, endTime.Value);
                }
                Charts.Add(chart);
            }
        }

        public void SetTimeInterval(DateTime start, DateTime end)
        {
            startTime = start;
            endTime = end;
            foreach (TChart chart in Charts)
            {
                chart.SetTimeInterval(start, end);
            }
        }

        public void OnDataUpdated()
        {
            foreach (TChart chart in Charts)
            {
                chart.OnDataUpdated();
            }
        }
    }
}
