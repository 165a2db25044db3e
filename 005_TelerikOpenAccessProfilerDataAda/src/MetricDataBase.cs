namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents a base provider for the different type of data that could be shown as metrics.
    /// </summary>
    public abstract class MetricDataBase
    {
        /// <summary>
        /// Lazily created on first access and then reused, so GetMetricManager runs at most once
        /// per instance.
        /// </summary>
        private ProfilerGenericMetricManager metricManager;

        #region Methods

        /// <summary>
        /// Builds the chart definition. Callers should go through MetricManager to get the cached
        /// instance rather than call this repeatedly.
        /// </summary>
        public abstract ProfilerGenericMetricManager GetMetricManager();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the MetricManager item from this provider. 
        /// </summary>
        public ProfilerGenericMetricManager MetricManager
        {
            get
            {
                if (this.metricManager == null)
                {
                    this.metricManager = this.GetMetricManager();
                }

                return this.metricManager;
            }
        }

        #endregion
    }
}
