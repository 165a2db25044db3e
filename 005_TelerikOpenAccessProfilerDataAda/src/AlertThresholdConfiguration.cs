using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents a single threshold configuration.
    /// </summary>
    [Serializable]
    public class AlertThresholdConfiguration
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AlertThresholdConfiguration"/> class.
		/// </summary>
        public AlertThresholdConfiguration()
        {
            // Thresholds start enabled, which matches DefaultValue(true), so the XML serializer
            // omits the attribute in that case.
            this.IsEnabled = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current alert rule is enabled.
        /// </summary>
        /// <value><c>true</c> if the current alert rule is enabled; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [XmlAttribute]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the value of the current alert rule.
        /// </summary>
        /// <value>The value.</value>
        [XmlAttribute]
        [DefaultValue(0)]
        public int Value { get; set; }
        
        /// <summary>
        /// Applies the configuration.
        /// </summary>
        /// <param name="config">The config.</param>
        public void ApplyConfiguration(AlertThresholdConfiguration config)
        {
            // A null source leaves this threshold unchanged.
            if (config == null)
            {
                return;
            }
            
            this.IsEnabled = config.IsEnabled;
            this.Value = config.Value;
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
            var config = obj as AlertThresholdConfiguration;
            if (config == null)
            {
                return false;
            }

            // Two thresholds are equal when both IsEnabled and Value match.
            return this.IsEnabled == config.IsEnabled && this.Value == config.Value;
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
