/*
 * Models a connection string entry as an id, its content and a provider name, with a copy
 * constructor and CopyTo for duplicating entries. The copy constructor delegates to CopyTo on the
 * source, so both share one copying path through the public setters. Equality here is a one-sided
 * match rather than a field-by-field comparison.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ConnectionString : IEquatable<ConnectionString>
    {
        #region Fields

        private string id;
        private string content;
        private string providerName;

        #endregion

        #region Ctors

        public ConnectionString()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null source; otherwise the new instance receives the
        /// three values from copyFrom.
        /// </summary>
        public ConnectionString(ConnectionString copyFrom)
        {
            if (copyFrom == null)
            {
                throw new ArgumentNullException("copyFrom", "The given parameter cannot be null.");
            }

            copyFrom.CopyTo(this);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each field that is null or empty on this instance matches anything on other. Example:
        /// this has only Content "x", and other has Content "x" and Id "a", giving true.
        /// other.Equals(this) gives false, because other's Id "a" must equal a null Id.
        /// </summary>
        public bool Equals(ConnectionString other)
        {
            bool idEqual = string.IsNullOrEmpty(this.id) || this.id.Equals(other.id);
            bool contentEqual = string.IsNullOrEmpty(this.content) || this.content.Equals(other.content);
            bool providerNameEqual = string.IsNullOrEmpty(this.providerName) || this.providerName.Equals(other.providerName);

            return idEqual
                && contentEqual
                && providerNameEqual;
        }

        /// <summary>
        /// Copies the three strings by reference. Strings are immutable, so a later change to
        /// either object does not affect the other.
        /// </summary>
        public void CopyTo(ConnectionString other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other", "The given parameter cannot be null.");
            }

            other.Id = this.Id;
            other.ProviderName = this.ProviderName;
            other.Content = this.Content;
        }
        #endregion

        #region Properties
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (value != this.id)
                {
                    this.id = value;
                }
            }
        }

        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                if (value != this.content)
                {
                    this.content = value;
                }
            }
        }

        public string ProviderName
        {
            get
            {
                return this.providerName;
            }
            set
            {
                if (value != this.providerName)
                {
                    this.providerName = value;
                }
            }
        }
        #endregion
    }
}
