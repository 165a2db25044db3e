using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents the configuration storing live data parameters.
    /// </summary>
    [Serializable]
    public class LiveDataConfiguration : ILogDataConfiguration
    {
		/// <summary>
		/// The default value for the metrics poll interval value.
		/// </summary>
        public const int DefaultMetricsPollInterval = 2000;

		/// <summary>
		/// The default value for the events poll interval value.
		/// </summary>
        public const int DefaultEventsPollInterval = 100;

		/// <summary>
		/// The default value for the refresh interval value.
		/// </summary>
        public const int DefaultRefreshInterval = 2000;

		/// <summary>
		/// The default value for the retry interval value.
		/// </summary>
        public const int DefaultRetryInterval = 1000;

		/// <summary>
		/// The default value for the save temp file.
		/// </summary>
        public const bool DefaultSaveTempFile = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="LiveDataConfiguration"/> class.
		/// </summary>
        public LiveDataConfiguration()
        {
            // Live data polls metrics every 2000, events every 100, refreshes every 2000 and
            // retries every 1000. It saves a temp file by default. These must match the
            // DefaultValue attributes for XML serialization to omit them.
            this.MetricsPollInterval = DefaultMetricsPollInterval;
            this.EventsPollInterval = DefaultEventsPollInterval;
            this.RefreshInterval = DefaultRefreshInterval;
            this.RetryInterval = DefaultRetryInterval;
            this.SaveTempFile = DefaultSaveTempFile;
        }

        /// <summary>
        /// Gets or sets the poll interval for metrics.
        /// </summary>
        /// <value>The poll interval.</value>
        [DefaultValue(DefaultMetricsPollInterval)]
        public int MetricsPollInterval { get; set; }

        /// <summary>
        /// Gets or sets the poll interval for events.
        /// </summary>
        /// <value>The poll interval.</value>
        [DefaultValue(DefaultEventsPollInterval)]
        public int EventsPollInterval { get; set; }

        /// <summary>
        /// Gets or sets the refresh interval.
        /// </summary>
        /// <value>The refresh interval.</value>
        [DefaultValue(DefaultRefreshInterval)]
        public int RefreshInterval { get; set; }

        /// <summary>
        /// Gets or sets the wait time out.
        /// </summary>
        /// <value>The refresh interval.</value>
        [DefaultValue(DefaultRetryInterval)]
        public int RetryInterval { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to save temp file.
        /// </summary>
        /// <value><c>true</c> to save temp file; otherwise, <c>false</c>.</value>
        [DefaultValue(DefaultSaveTempFile)]
        public bool SaveTempFile { get; set; }

        /// <summary>
        /// Applies the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void ApplyConfiguration(LiveDataConfiguration config)
        {
            // A null source leaves every value unchanged. Otherwise all five values are copied,
            // and none are merged.
            if (config == null)
            {
                return;
            }

            this.MetricsPollInterval = config.MetricsPollInterval;
            this.EventsPollInterval = config.EventsPollInterval;
            this.RefreshInterval = config.RefreshInterval;
            this.RetryInterval = config.RetryInterval;
            this.SaveTempFile = config.SaveTempFile;
        }
    }
}
