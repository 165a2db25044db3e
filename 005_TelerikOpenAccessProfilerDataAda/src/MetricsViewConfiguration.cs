using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// A configuration that contains preferences for the metric viewer
    /// </summary>
    [Serializable]
    public class MetricsViewConfiguration
    {
        /// <summary>
        /// The list is built lazily on first access and shared by all instances. The lazy
        /// initialization has no locking.
        /// </summary>
        private static List<Type> availableChartTypes;

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricsViewConfiguration"/> class.
		/// </summary>
		public MetricsViewConfiguration()
		{
		    this.DisabledCharts = new List<string>();
		}

        /// <summary>
        /// Gets or sets a list of disabled charts
        /// </summary>
        /// <value>The charts.</value>
        [DefaultValue(null)]
		public List<string> DisabledCharts { get; set; }

        /// <summary>
        /// Gets a list of available charts
        /// </summary>
        /// <value>The available chart types.</value>
        public static IList<Type> AvailableChartTypes
        {
            get
            {
                if (availableChartTypes == null)
                {
                    // The order of this list is the order in which the chart types are exposed to
                    // callers.
                    availableChartTypes = new List<Type>()
                                              {
                                                  typeof(SqlTransactionsMetricData),
                                                  typeof(SqlErrorsMetricData),
                                                  typeof(ConnectionPoolMetricData),
                                                  typeof(ContextMetricData),
                                                  typeof(SecondLevelCacheMetricData),
                                                  typeof(SecondLevelCacheLoadMetricData)
                                              };
                }

                return availableChartTypes;
            }
        }

		/// <summary>
		/// Applies the configuration.
		/// </summary>
		/// <param name="config">The config.</param>
		public void ApplyConfiguration(MetricsViewConfiguration config)
		{
		    if (config == null)
		    {
		        return;
		    }

		    // A list is created only when the source has one to copy.
		    if (this.DisabledCharts == null && config.DisabledCharts != null)
		    {
		        this.DisabledCharts = new List<string>();
		    }

		    if (this.DisabledCharts != null)
		    {
		        // The disabled charts are replaced, not merged, and null or empty names are
		        // dropped.
		        this.DisabledCharts.Clear();

		        foreach (var chart in config.DisabledCharts ?? new List<string>())
		        {
		            if (!string.IsNullOrEmpty(chart))
		            {
		                this.DisabledCharts.Add(chart);
		            }
		        }
		    }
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
            var config = obj as MetricsViewConfiguration;
            if (config == null)
            {
                return false;
            }

            // Equal references, or both lists null, count as equal.
            if (ReferenceEquals(this, config) || Object.Equals(this.DisabledCharts, config.DisabledCharts))
            {
                return true;
            }

            if (this.DisabledCharts == null || config.DisabledCharts == null)
            {
                return false;
            }

            // This is a set-like comparison: the counts must match and every chart here must
            // appear in the other list, so order does not matter. Duplicates can still make {a,a}
            // equal {a,b}.
            if (this.DisabledCharts.Count == config.DisabledCharts.Count)
            {
                foreach (var chart in this.DisabledCharts)
                {
                    if (!config.DisabledCharts.Contains(chart))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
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
