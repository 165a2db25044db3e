using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents the configuration for environment parameters.
    /// </summary>
    [Serializable]
    public class EnvironmentConfiguration
    {
		/// <summary>
		/// The default value for the log files history count
		/// </summary>
        public const int DefaultLogFilesHistoryCount = 5;

		/// <summary>
		/// The default value for the live connections history count
		/// </summary>
        public const int DefaultLiveConnectionsHistoryCount = 5;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnvironmentConfiguration"/> class.
		/// </summary>
        public EnvironmentConfiguration()
        {
            // The defaults set here must match the DefaultValue attributes, because the XML
            // serializer skips writing a property that holds its declared default.
            this.LogFilesHistoryCount = DefaultLogFilesHistoryCount;
            this.LiveConnectionsHistoryCount = DefaultLiveConnectionsHistoryCount;
            this.LogFilesHistory = new List<string>();
            this.LiveConnectionsHistory = new List<OnlineSourceConfiguration>();
        }

        /// <summary>
        /// Gets or sets the log file history count.
        /// </summary>
        /// <value>The log file history count.</value>
        [DefaultValue(DefaultLogFilesHistoryCount)]
        public int LogFilesHistoryCount { get; set; }

        /// <summary>
        /// Gets or sets the connections history count.
        /// </summary>
        /// <value>The connections history count.</value>
        [DefaultValue(DefaultLiveConnectionsHistoryCount)]
        public int LiveConnectionsHistoryCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether application should open last logged data source on startup.
        /// </summary>
        /// <value>
        ///   <c>true</c> if application should open last logged data source on startup, otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false)]
        public bool OpenLastSourceOnStartup { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the last used file should be opened on startup.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the last used file should be opened on startup, otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false)]
        public bool LoadFileAsLastSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to open the metrics view on startup.
        /// </summary>
        /// <value><c>true</c> to open the metrics view on startup; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ShowMetricsViewOnStartup { get; set; }

        /// <summary>
        /// Gets or sets the log files history.
        /// </summary>
        /// <value>The log files history.</value>
        [DefaultValue(null)]
        public List<string> LogFilesHistory { get; set; }

        /// <summary>
        /// Gets or sets the connections history.
        /// </summary>
        /// <value>
        /// The connections history.
        /// </value>
        [DefaultValue(null)]
        public List<OnlineSourceConfiguration> LiveConnectionsHistory { get; set; }

        /// <summary>
        /// Applies the specified environment configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void ApplyConfiguration(EnvironmentConfiguration config)
        {
            if (config == null)
            {
                return;
            }

            this.LogFilesHistoryCount = config.LogFilesHistoryCount;
            this.LiveConnectionsHistoryCount = config.LiveConnectionsHistoryCount;
            this.OpenLastSourceOnStartup = config.OpenLastSourceOnStartup;
            this.LoadFileAsLastSource = config.LoadFileAsLastSource;
            this.ShowMetricsViewOnStartup = config.ShowMetricsViewOnStartup;

            // History entries are appended and never replace existing ones. Applying the same
            // configuration twice therefore duplicates them, and the HistoryCount limits are not
            // enforced here.
            this.LogFilesHistory.AddRange(config.LogFilesHistory);

            // Each connection is copied into a new instance, so later edits to the source list's
            // items do not affect this configuration.
            foreach (var logConnection in config.LiveConnectionsHistory)
            {
                var connectionConfiguration = new OnlineSourceConfiguration();
                connectionConfiguration.ApplyConfiguration(logConnection);
                this.LiveConnectionsHistory.Add(connectionConfiguration);
            }
        }
    }
}
