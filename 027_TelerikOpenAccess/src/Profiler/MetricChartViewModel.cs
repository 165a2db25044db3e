using System;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// A chart of one metric manager: its points inside the chosen time interval.
    /// </summary>
    public abstract class MetricChartViewModel<TDataSource> : ViewModelBase<IMetricChartView>, IMetricChartViewModel
        where TDataSource : IChartDataSource, new()
    {
        protected TDataSource dataSource;
        private DateTime? startTime;
        private DateTime? endTime;

        protected MetricChartViewModel(IMetricChartView view)
            : base(view)
        {
        }

        public ProfilerGenericMetricManager MetricManager { get; private set; }

        public void SetMetricManager(ProfilerGenericMetricManager manager)
        {
            MetricManager = manager;
            dataSource = new TDataSource();
            if (manager != null && manager.MaxValue > 0)
            {
                View.SetRangeYMaximum(manager.MaxValue);
            }
            OnMetricManagerSet();
            OnPropertyChanged("MetricManager");
            OnDataUpdated();
        }

        public void SetTimeInterval(DateTime startTime, DateTime endTime)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            OnDataUpdated();
        }

        /// <summary>
        /// Fills the chart again with the manager's points inside the interval (all without one).
        /// </summary>
        public void OnDataUpdated()
        {
            if (dataSource == null || MetricManager == null)
            {
                return;
            }

            dataSource.Clear();
            dataSource.AddRange(MetricManager.Collection.Where(m => (startTime == null || m.Timestamp >= startTime) && (endTime == null || m.Timestamp <= endTime)).ToList());
            View.OnDataSeriesChanged();
        }

        protected virtual void OnMetricManagerSet()
        {
        }
    }
}
