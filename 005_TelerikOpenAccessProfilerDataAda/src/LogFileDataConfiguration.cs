using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents the configuration for log file data parameters.
    /// </summary>
    [Serializable]
    public class LogFileDataConfiguration : ILogDataConfiguration
    {
		/// <summary>
		/// The default value for the metrics poll interval
		/// </summary>
        public const int DefaultMetricsPollInterval = 100;

		/// <summary>
		/// The default value for the events poll interval
		/// </summary>
        public const int DefaultEventsPollInterval = 100;

		/// <summary>
		/// The default value for the refresh interval
		/// </summary>
        public const int DefaultRefreshInterval = 500;

		/// <summary>
		/// The default value for the retry interval
		/// </summary>
        public const int DefaultRetryInterval = 1000;

		/// <summary>
		/// The default value indicating whether the temp file will be saved.
		/// </summary>
        public const bool DefaultSaveTempFile = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogFileDataConfiguration"/> class.
		/// </summary>
        public LogFileDataConfiguration()
        {
            // Log file data polls metrics faster than live data (100 against 2000), refreshes
            // every 500 and does not save a temp file by default.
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
        public void ApplyConfiguration(LogFileDataConfiguration config)
        {
            // A null source leaves every value unchanged. Otherwise all five values are copied.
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
