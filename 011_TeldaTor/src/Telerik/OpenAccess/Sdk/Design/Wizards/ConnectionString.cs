/*
 * Wraps a DbConnectionStringBuilder so a connection string's text can be read, replaced and
 * compared, alongside its config-file name and design-time provider name. The builder parses text
 * when it is assigned, so malformed text throws in the string constructor or in the Text setter.
 * Equals and GetHashCode both use the builder's text under a case-insensitive current-culture
 * comparison, so equal objects hash alike.
 */
using System;
using System.Data.Common;

namespace Telerik.OpenAccess.Sdk.Design.Wizards
{
    public class ConnectionString
    {
        /// <summary>
        /// Keeps the given builder as is. A null builder makes Text return null and GetHashCode
        /// fall back to the object's default hash.
        /// </summary>
        internal ConnectionString(DbConnectionStringBuilder builder)
        {
            this.builder = builder;
        }

        internal ConnectionString(string connStringText)
        {
            builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connStringText;
        }

        DbConnectionStringBuilder builder;

        private string designTimeProviderInvariantName;

        /// <summary>The name the connection string has in a project's config file.</summary>
        public string ConnectionStringName { get; set; }

        public string DesignTimeProviderInvariantName
        {
            get {
                // A null name reads back as an empty string, so callers never receive null.
                if (this.designTimeProviderInvariantName == null) {
                    return string.Empty;
                }
                return this.designTimeProviderInvariantName; 
            }
            set { this.designTimeProviderInvariantName = value; }
        }

        public string Text
        {
            get
            {
                if (this.builder == null)
                    return null;
                return this.builder.ConnectionString;
            }
            set
            {
                // Assigning reparses the text through the builder, so the getter may later return
                // it in the builder's own form rather than verbatim.
                builder.ConnectionString = value;
            }
        }

        public override bool Equals(object obj)
        {
            ConnectionString csObj = obj as ConnectionString;
            if (csObj == null)
            {
                return false;
            }
            return csObj.Text.Equals(this.Text, StringComparison.CurrentCultureIgnoreCase);

        }

        public override int GetHashCode()
        {
            if (this.builder != null && this.builder.ConnectionString != null)
            {
                return StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.builder.ConnectionString);
            }
            // With no text to hash, the hash falls back to object identity.
            return base.GetHashCode();
        }
    }
}
