using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents the application configuration storing environment, live data and log file parameters.
    /// </summary>
    [Serializable]
    public class ProfilerConfiguration
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ProfilerConfiguration"/> class.
		/// </summary>
        public ProfilerConfiguration()
        {
            // Every section starts non-null, so a fresh configuration can be merged into without
            // null checks.
            this.Environment = new EnvironmentConfiguration();
            this.LiveData = new LiveDataConfiguration();
            this.LogFileData = new LogFileDataConfiguration();
            this.AlertRulesConfiguration = new AlertRulesConfiguration();
            this.MetricsViewConfiguration = new MetricsViewConfiguration();
        }

        /// <summary>
        /// Gets or sets the configuration for environment parameters.
        /// </summary>
        /// <value>The environment configuration.</value>
        [DefaultValue(null)]
        public EnvironmentConfiguration Environment { get; set; }

        /// <summary>
        /// Gets or sets the configuration for live data parameters.
        /// </summary>
        /// <value>The live data configuration.</value>
        [DefaultValue(null)]
        public LiveDataConfiguration LiveData { get; set; }

        /// <summary>
        /// Gets or sets the configuration for log file parameters.
        /// </summary>
        /// <value>The log file data configuration.</value>
        [DefaultValue(null)]
        public LogFileDataConfiguration LogFileData { get; set; }

        /// <summary>
        /// Gets or sets the configuration for alert rules.
        /// </summary>
        /// <value>The alert rules configuration.</value>        
        [DefaultValue(null)]
        public AlertRulesConfiguration AlertRulesConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the configuration for metrics view 
        /// </summary>
        /// <value>The metrics view configuration.</value>
        [DefaultValue(null)]
        public MetricsViewConfiguration MetricsViewConfiguration { get; set; }

        /// <summary>
        /// Applies the configuration.
        /// </summary>
        /// <param name="config">The given config.</param>
        public void ApplyConfiguration(ProfilerConfiguration config)
        {
            if (config == null)
            {
                return;
            }

            // Each section is created only when the source has one. A null source section leaves
            // the existing section unchanged.
            if (this.Environment == null && config.Environment != null)
            {
                this.Environment = new EnvironmentConfiguration();
            }

            if (this.Environment != null)
            {
                this.Environment.ApplyConfiguration(config.Environment);
            }

            if (this.LiveData == null && config.LiveData != null)
            {
                this.LiveData = new LiveDataConfiguration();
            }

            if (this.LiveData != null)
            {
                this.LiveData.ApplyConfiguration(config.LiveData);
            }

            if (this.LogFileData == null && config.LogFileData != null)
            {
                this.LogFileData = new LogFileDataConfiguration();
            }

            if (this.LogFileData != null)
            {
                this.LogFileData.ApplyConfiguration(config.LogFileData);
            }

            // Alert rules are matched by ordinal, case-sensitive Name, and only rules that already
            // exist here are updated. Rules that exist only in the source are not added.
            foreach (var alertRule in this.AlertRulesConfiguration)
            {
                foreach (var alertRuleFromConfig in config.AlertRulesConfiguration)
                {
                    if (string.CompareOrdinal(alertRule.Name, alertRuleFromConfig.Name) == 0)
                    {
                        alertRule.ApplyConfiguration(alertRuleFromConfig);
                    }
                }
            }

            // Metrics view settings are applied last. Their disabled-chart list is replaced rather
            // than merged.
            if (this.MetricsViewConfiguration == null && config.MetricsViewConfiguration != null)
            {
                this.MetricsViewConfiguration = new MetricsViewConfiguration();
            }

            if (this.MetricsViewConfiguration != null)
            {
                this.MetricsViewConfiguration.ApplyConfiguration(config.MetricsViewConfiguration);
            }
        }
    }
}
