using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents a general alert rule configuration.
    /// </summary>
    [Serializable]
    public class AlertRuleConfiguration
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AlertRuleConfiguration"/> class.
		/// </summary>
        public AlertRuleConfiguration()
        {
            // New rules start enabled, which matches the DefaultValue(true) below, so XML
            // serialization can omit the attribute when it is true.
            this.IsEnabled = true;
        }

        /// <summary>
        /// Gets or sets the name of the alert rule configuration.
        /// </summary>
        /// <value>The name.</value>
        [DefaultValue(null)]
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current alert rule is enabled.
        /// </summary>
        /// <value><c>true</c> if the current alert rule is enabled; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [XmlAttribute]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the low threshold value for the current alert rule.
        /// </summary>
        /// <value>The low threshold value.</value>
        [DefaultValue(null)]
        public AlertThresholdConfiguration LowThreshold { get; set; }

        /// <summary>
        /// Gets or sets the medium threshold value for the current alert rule.
        /// </summary>
        /// <value>The medium threshold value.</value>
        [DefaultValue(null)]
        public AlertThresholdConfiguration MediumThreshold { get; set; }

        /// <summary>
        /// Gets or sets the high threshold value for the current alert rule.
        /// </summary>
        /// <value>The high threshold value.</value>
        [DefaultValue(null)]
        public AlertThresholdConfiguration HighThreshold { get; set; }

        /// <summary>
        /// Applies the configuration.
        /// </summary>
        /// <param name="config">The config.</param>
        public void ApplyConfiguration(AlertRuleConfiguration config)
        {
            // A null source leaves this rule unchanged.
            if (config == null)
            {
                return;
            }

            // Name and IsEnabled are overwritten, while each threshold is merged through
            // TryGetMergedConfiguration.
            this.Name = config.Name;
            this.IsEnabled = config.IsEnabled;
            this.LowThreshold = this.TryGetMergedConfiguration(this.LowThreshold, config.LowThreshold);
            this.MediumThreshold = this.TryGetMergedConfiguration(this.MediumThreshold, config.MediumThreshold);
            this.HighThreshold = this.TryGetMergedConfiguration(this.HighThreshold, config.HighThreshold);
        }

        /// <summary>
        /// Creates a target threshold only when there is a source to copy from. A null source keeps
        /// the existing target unchanged, and it does not null it out.
        /// </summary>
        private AlertThresholdConfiguration TryGetMergedConfiguration(AlertThresholdConfiguration toConfig, AlertThresholdConfiguration fromConfig)
        {
            if (toConfig == null && fromConfig != null)
            {
                toConfig = new AlertThresholdConfiguration();
            }

            if (toConfig != null)
            {
                toConfig.ApplyConfiguration(fromConfig);
            }

            return toConfig;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if <paramref name="obj"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var config = obj as AlertRuleConfiguration;            
            if (config == null)
            {
                return false;
            }

            if (ReferenceEquals(this, config))
            {
                return true;
            }

            // Thresholds are compared with Object.Equals, so two null thresholds count as equal,
            // and a null on one side only makes the rules unequal.
            return this.IsEnabled == config.IsEnabled &&
                this.Name == config.Name &&
                Object.Equals(this.LowThreshold, config.LowThreshold) &&
                Object.Equals(this.MediumThreshold, config.MediumThreshold) &&
                Object.Equals(this.HighThreshold, config.HighThreshold);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
