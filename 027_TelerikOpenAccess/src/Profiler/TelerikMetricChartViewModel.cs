/*
 * Chart view model for the chart view, exposing five fixed series from its data source as bindable
 * properties, at indexes 0 through 4. When the base class reports that a metric manager has been
 * set, it raises change notifications for all five properties so that bindings read the series
 * again.
 */
namespace Telerik.OpenAccess.Profiler
{
    public class TelerikMetricChartViewModel : MetricChartViewModel<TelerikChartDataSource>
    {

        public TelerikMetricChartViewModel() : base(new TelerikMetricChartView())
        {
        }

        protected override void OnMetricManagerSet()
        {
            // Each SeriesNData property is computed when it is read, so these notifications are
            // what make bound charts fetch the current series.
            this.OnPropertyChanged("Series1Data");
            this.OnPropertyChanged("Series2Data");
            this.OnPropertyChanged("Series3Data");
            this.OnPropertyChanged("Series4Data");
            this.OnPropertyChanged("Series5Data");
        }

        public IChartSeriesDataSource Series1Data
        {
            get
            {
                // Each series getter returns null until the base class's dataSource is assigned.
                // SeriesN maps to index N-1, so for example Series3Data reads GetSeries(2).
                if (this.dataSource == null)
                    return null;
                    
                return this.dataSource.GetSeries(0);
            }
        }

        public IChartSeriesDataSource Series2Data
        {
            get
            {
                if (this.dataSource == null)
                    return null;

                return this.dataSource.GetSeries(1);
            }
        }

        public IChartSeriesDataSource Series3Data
        {
            get
            {
                if (this.dataSource == null)
                    return null;

                return this.dataSource.GetSeries(2);
            }
        }

        public IChartSeriesDataSource Series4Data
        {
            get
            {
                if (this.dataSource == null)
                    return null;

                return this.dataSource.GetSeries(3);
            }
        }

        public IChartSeriesDataSource Series5Data
        {
            get
            {
                if (this.dataSource == null)
                    return null;

                return this.dataSource.GetSeries(4);
            }
        }

        internal void ResetData()
        {
        }
    }
}
