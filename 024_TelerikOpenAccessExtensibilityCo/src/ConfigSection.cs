/*
 * Models a configuration section declaration with name, type, allowLocation and allowDefinition
 * strings. Identity is name plus type only: the typed Equals and GetHashCode both ignore the two
 * allow settings. Two declarations that differ only there are therefore equal and collapse to one
 * in a HashSet. ToString picks the first non-empty of name and type.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ConfigSection : IEquatable<ConfigSection>
    {
        #region Fields

        private string name;
        private string type;
        /// <summary>
        /// Stored and returned as raw text; neither allow setting is used by Equals, GetHashCode or
        /// ToString.
        /// </summary>
        private string allowLocation;
        private string allowDefinition;
        #endregion

        #region Ctors
        public ConfigSection()
        {
        }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (value != this.name)
                {
                    this.name = value;
                }
            }
        }

        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (value != this.type)
                {
                    this.type = value;
                }
            }
        }

        public string AllowLocation
        {
            get
            {
                return this.allowLocation;
            }
            set
            {
                if (value != this.allowLocation)
                {
                    this.allowLocation = value;
                }
            }
        }

        public string AllowDefinition
        {
            get
            {
                return this.allowDefinition;
            }
            set
            {
                if (value != this.allowDefinition)
                {
                    this.allowDefinition = value;
                }
            }
        }

        #endregion

        #region IEquatable<ConfigSection> Members (IEquatable<ConfigSection> defines strong typed Equals(ConfigSection other) method for the type)

        public bool Equals(ConfigSection configSection)
        {
            if (object.ReferenceEquals(this, configSection))
            {
                return true;
            }
            // Any object that is not a ConfigSection reaches here as null through Equals(object)
            // and compares unequal.
            if ((object)configSection == null)
            {
                return false;
            }
            // Ordinal, case-sensitive comparison, where null equals only null.
            return ((this.name == configSection.name)
                    && (this.type == configSection.type));
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as ConfigSection);
        }
        #endregion

        #region Methods

        public override int GetHashCode()
        {
            int hash = 0;

            // XOR of the name and type hashes, skipping empty ones. A section with only type "X"
            // and one with only name "X" get equal hashes, but they differ under Equals.
            if (!string.IsNullOrEmpty(this.name))
            {
                hash ^= this.name.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.type))
            {
                hash ^= this.type.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Falls back from name to type to the empty string, so it never returns null. Name null
        /// with type "X" gives "X".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.name))
            {
                return this.name;
            }

            if (!string.IsNullOrEmpty(this.type))
            {
                return this.type;
            }

            return string.Empty;
        }
        #endregion

    }
}
