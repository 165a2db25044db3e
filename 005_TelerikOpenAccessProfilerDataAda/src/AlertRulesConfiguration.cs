using System.Collections.Generic;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{    
    /// <summary>
    /// Represents the configuration for all alert rules.
    /// </summary>
    public class AlertRulesConfiguration : List<AlertRuleConfiguration>
    {
        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if <paramref name="obj"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var config = obj as AlertRulesConfiguration;
            if (config == null)
            {
                return false;
            }

            // Only rules with the same Name are compared with each other. Rules that exist on one
            // side only, and differences in count or order, do not make the lists unequal. Two
            // empty lists are equal.
            foreach (var alertRuleConfiguration in this)
            {
                foreach (var fromConfigAlertRuleConfiguration in config)
                {
                    if (alertRuleConfiguration.Name == fromConfigAlertRuleConfiguration.Name &&
                        !alertRuleConfiguration.Equals(fromConfigAlertRuleConfiguration))
                    {
                        return false;
                    }
                }
            }

            return true;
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
