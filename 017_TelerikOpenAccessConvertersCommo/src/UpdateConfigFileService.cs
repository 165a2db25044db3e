using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents a service able to update the connectionStrings section of the .config file.
    /// </summary>
    public class UpdateConfigFileService : ProjectService, IUpdateConfigFileService
    {
        /// <summary>
        /// Specifies the configuration file full path.
        /// </summary>
        private string configFileFullPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateConfigFileService" /> class.
        /// </summary>
        /// <param name="configFileFullName">Full name of the config file.</param>
        /// <param name="projectFileFullName">Full name of the project file.</param>
        public UpdateConfigFileService(string configFileFullName, string projectFileFullName)
            : base(projectFileFullName)
        {
            // Goes through the property setter so a missing or empty path fails at construction
            // instead of on the first load.
            this.ConfigFileFullPath = configFileFullName;
        }

        /// <summary>
        /// Gets or sets the configuration file full path.
        /// </summary>
        public string ConfigFileFullPath
        {
            get
            {
                return this.configFileFullPath;
            }

            private set
            {
                // Both failures report the parameter name of the backing field rather than the
                // constructor argument.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("configFileFullPath", "Value cannot be null or empty.");
                }

                if (!File.Exists(value))
                {
                    throw new ArgumentException(string.Format("Cannot find configuration file '{0}'.", value), "configFileFullPath");
                }

                this.configFileFullPath = value;
            }
        }

        /// <summary>
        /// Adds the new connection string.
        /// </summary>
        /// <param name="connectionString">The connection string value.</param>
        /// <param name="connectionStringName">Name of the  new connection string.</param>
        /// <param name="providerName">Name of the provider.</param>
        public void AddNewConnectionString(string connectionString, string connectionStringName, string providerName)
        {
            // The whole file is reloaded on every call, so edits made by other code between calls
            // are kept.
            var configFileDocument = XDocument.Load(this.configFileFullPath);
            XElement configRootElement = configFileDocument.Root;
            var connectionStringsSections = configRootElement.Elements("connectionStrings");

            // Only direct children of the root are searched; a connectionStrings element nested
            // deeper is not seen, and a new section is appended to the root.
            if (connectionStringsSections.Count() == 0)
            {
                // no connection strings section element was found, new one should be created
                XElement connectionStringsSection = new XElement("connectionStrings");
                configRootElement.Add(connectionStringsSection);
                connectionStringsSection.Add(this.CreateConnectionString(connectionString, connectionStringName, providerName));
                configFileDocument.Save(this.configFileFullPath);
                return;
            }

            // A duplicate counts only when name, value and provider all match ignoring case; same
            // name with a different value still adds a second entry.
            bool connectionStringExists = false;
            foreach (var connectionStringsSection in connectionStringsSections)
            {
                connectionStringExists = this.IsConnectionStringExists(connectionStringsSection, connectionString, connectionStringName, providerName);
                if (connectionStringExists)
                {
                    break;
                }
            }

            // The file is saved only when something was added, leaving its timestamp untouched
            // otherwise.
            if (!connectionStringExists)
            {
                // add connection string to the first connectionStrings section
                var firstconnectionStringsSection = connectionStringsSections.First();
                firstconnectionStringsSection.Add(this.CreateConnectionString(connectionString, connectionStringName, providerName));
                configFileDocument.Save(this.configFileFullPath);
            }
        }

        /// <summary>
        /// Deletes the connection string if it exists.
        /// </summary>
        /// <param name="connectionStringName">Name of the connection string.</param>
        /// <returns>True if the connection string was deleted; otherwise false.</returns>
        public bool DeleteConnectionString(string connectionStringName)
        {
            // check if the connection string exists in the configuration files
            // if exists we should not modify the configuration file.
            var configFileDocument = XDocument.Load(this.configFileFullPath);
            // Returns the first match across all sections, so only one entry is removed even if
            // the name appears several times.
            var connEmentent = ConnectionStringElementByName(configFileDocument, connectionStringName);
            if (connEmentent == null)
            {
                // A missing entry or a missing section leaves the file unsaved and unchanged.
                return false; // the connection string is not exists
            }

            connEmentent.Remove();
            configFileDocument.Save(this.ConfigFileFullPath);

            return true; // the connection string was removed.
        }

        /// <summary>
        /// Gets the connection string from configuration file located by the given full path.
        /// </summary>
        /// <param name="configFileFullPath">Configuration file full path.</param>
        /// <param name="connectionStringName">Connection string name.</param>
        /// <returns>The connection string value.</returns>
        public static string ConnectionStringByName(string configFileFullPath, string connectionStringName)
        {
            if (string.IsNullOrEmpty(configFileFullPath))
            {
                throw new ArgumentNullException("configFileFullPath", "Value cannot be null or empty.");
            }

            // Same checks as the instance setter, needed because this static overload does not go
            // through it.
            if (!File.Exists(configFileFullPath))
            {
                throw new ArgumentException(string.Format("Cannot find configuration file '{0}'.", configFileFullPath), "configFileFullPath");
            }

            var configFileDocument = XDocument.Load(configFileFullPath);
            return ConnectionStringByName(configFileDocument, connectionStringName);
        }

        /// <summary>
        /// Gets the connection string from the configuration file by using given XDocument.
        /// </summary>
        /// <param name="configFileDocument">Configuration file XML Document.</param>
        /// <param name="connectionStringName">Connection string name.</param>
        /// <returns>The connection string value.</returns>
        public static string ConnectionStringByName(XDocument configFileDocument, string connectionStringName)
        {
            if (configFileDocument == null)
            {
                throw new ArgumentNullException("configFileDocument", "Value cannot be null.");
            }

            var connectionStringElement = ConnectionStringElementByName(configFileDocument, connectionStringName);
            if (connectionStringElement == null)
            {
                // Null means either no element with that name or an element without a
                // connectionString attribute.
                return null;
            }

            var connectionStringAttribute = connectionStringElement.Attribute("connectionString");
            return connectionStringAttribute != null ? connectionStringAttribute.Value : null;
        }

        /// <summary>
        /// Determines whether the connection strings section element contains connection string.
        /// </summary>
        /// <param name="connectionStringsSection">The connection strings section.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectionStringName">Name of the connection string.</param>
        /// <param name="providerName">Name of the db provider.</param>
        /// <returns><c>True</c> if connection string exists in connection strings section element; otherwise <c>false</c>.</returns>
        private bool IsConnectionStringExists(XElement connectionStringsSection, string connectionString, string connectionStringName, string providerName)
        {
            // Every child element is checked, not only add elements; missing attributes count as
            // an empty string.
            foreach (var connectionStringElement in connectionStringsSection.Elements())
            {
                var currentConnectionStringName = string.Empty;
                var nameAttribute = connectionStringElement.Attribute("name");
                if (nameAttribute != null)
                {
                    currentConnectionStringName = nameAttribute.Value;
                }

                var currentConnectionString = string.Empty;
                var valueAttribute = connectionStringElement.Attribute("connectionString");
                if (valueAttribute != null)
                {
                    currentConnectionString = valueAttribute.Value;
                }

                var currentProviderName = string.Empty;
                var providerNameAttribute = connectionStringElement.Attribute("providerName");
                if (providerNameAttribute != null)
                {
                    currentProviderName = providerNameAttribute.Value;
                }

                if (string.Equals(currentConnectionStringName, connectionStringName, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(currentConnectionString, connectionString, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(currentProviderName, providerName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectionStringName">Connection string name.</param>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>XML element that represents a connection string.</returns>
        private XElement CreateConnectionString(string connectionString, string connectionStringName, string providerName)
        {
            // Attributes with a null value are not written, because SetAttributeValue removes the
            // attribute in that case.
            var connStringElement = new XElement("add");
            connStringElement.SetAttributeValue("name", connectionStringName);
            connStringElement.SetAttributeValue("connectionString", connectionString);
            connStringElement.SetAttributeValue("providerName", providerName);

            return connStringElement;
        }

        /// <summary>
        /// Gets the connection string element from the configuration file by using given XDocument.
        /// </summary>
        /// <param name="configFileDocument">The configuration file document.</param>
        /// <param name="connectionStringName">Name of the connection string.</param>
        /// <returns>The connection string XML element.</returns>
        private static XElement ConnectionStringElementByName(XDocument configFileDocument, string connectionStringName)
        {
            XElement configRootElement = configFileDocument.Root;
            var connectionStringsSections = configRootElement.Elements("connectionStrings");

            if (connectionStringsSections.Count() == 0)
            {
                return null; // we cannot find connection strings section in the configuration file
            }

            foreach (var connectionStringsSection in connectionStringsSections)
            {
                foreach (var connectionStringElement in connectionStringsSection.Elements())
                {
                    var currentConnectionStringName = string.Empty;
                    var nameAttribute = connectionStringElement.Attribute("name");
                    if (nameAttribute != null)
                    {
                        currentConnectionStringName = nameAttribute.Value;
                    }

                    // Exact, case sensitive comparison, unlike the case insensitive duplicate
                    // check used when adding.
                    if (currentConnectionStringName == connectionStringName)
                    {
                        return connectionStringElement;
                    }
                }
            }

            return null;
        }
    }
}
