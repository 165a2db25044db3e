/*
 * Models a configuration reference as an action string and an assembly string, with value equality
 * over both. The typed Equals holds the comparison, Equals(object) forwards to it, and GetHashCode
 * combines the same fields so hashing stays consistent with equality. ToString shows only the
 * assembly.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ConfigReference : IEquatable<ConfigReference>
    {
        #region Fields

        private string action;
        private string assembly;
        #endregion

        #region Ctors
        public ConfigReference()
        {
        }
        #endregion

        #region Properties

        public string Action
        {
            get
            {
                return this.action;
            }
            set
            {
                if (value != this.action)
                {
                    this.action = value;
                }
            }
        }

        public string Assembly
        {
            get
            {
                return this.assembly;
            }
            set
            {
                if (value != this.assembly)
                {
                    this.assembly = value;
                }
            }
        }

        #endregion

        #region IEquatable<ConfigReference> Members (IEquatable<ConfigReference> defines strong typed Equals(ConfigReference other) method for the type)

        public bool Equals(ConfigReference configReference)
        {
            if (object.ReferenceEquals(this, configReference))
            {
                return true;
            }
            // A null argument, or any object that is not a ConfigReference passed through
            // Equals(object), arrives here as null and gives false.
            if ((object)configReference == null)
            {
                return false;
            }

            // Both fields must match by ordinal, case-sensitive comparison. Null matches only
            // null, so a null action differs from an empty one.
            return ((this.action == configReference.action)
                    && (this.assembly == configReference.assembly));
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as ConfigReference);
        }
        #endregion

        #region Methods

        public override int GetHashCode()
        {
            int hash = 0;

            // Empty and null fields add nothing, so null and "" give the same hash. This is
            // allowed, because equal objects still hash alike.
            if (!string.IsNullOrEmpty(this.action))
            {
                hash ^= this.action.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.assembly))
            {
                hash ^= this.assembly.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Returns the assembly as is, which is null when none was set.
        /// </summary>
        public override string ToString()
        {
            return this.assembly;
        }
        #endregion
    }
}
