/*
 * Models a named parameter with a string value, where identity is the name alone. Equals(object),
 * the typed Equals and GetHashCode all ignore Value. Two parameters with the same name and
 * different values are therefore equal, and a HashSet keeps only the first one added.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ExtensionParameter : IEquatable<ExtensionParameter>
    {
        #region Fields

        private string name;
        private string value;
        #endregion

        #region Ctors
        public ExtensionParameter()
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

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (value != this.value)
                {
                    this.value = value;
                }
            }
        }

        #endregion

        #region IEquatable<ExtensionParameter> Members (IEquatable<ExtensionParameter> defines strong typed Equals(ExtensionParameter other) method for the type)

        public bool Equals(ExtensionParameter extensionParameter)
        {
            if (object.ReferenceEquals(this, extensionParameter))
            {
                return true;
            }
            if ((object)extensionParameter == null)
            {
                return false;
            }

            // Compares only the name, ordinally; Value plays no part.
            return (this.name == extensionParameter.name);
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as ExtensionParameter);
        }
        #endregion

        #region Methods

        public override int GetHashCode()
        {
            // Null and empty names both hash as the empty string, although Equals treats null and
            // "" as different. Equal hashes for unequal objects are allowed.
            if (string.IsNullOrEmpty(this.name))
            {
                return string.Empty.GetHashCode();
            }
            else
            {
                return this.name.GetHashCode();
            }
        }

        /// <summary>
        /// Returns the name, which is null when unset.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

        #endregion
    }
}
