/*
 * Builds the connection string for one oa:connection element. Update takes a literal
 * connectionString child when present; otherwise it composes one from separate child elements
 * through a backend-specific provider. It then sets the design-time provider name from the backend
 * and reads the connection name from the id attribute. ConnectionStringName and ConnectionString
 * stay null until Update has run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Config.Sql;
using Telerik.VS.Data.Design;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    internal class ConnectionItem : UpdateItem
    {
        // constants
        private const string baseXPath = "oa:";

        // fields
        private string connectionName;
        /// <summary>
        /// Null until Update runs; callers that read Text or the provider name before then get a
        /// NullReferenceException.
        /// </summary>
        private ConnectionString connectionString;
        private string backend;
        private string driver;
        private XmlElement connectionNode;


        public ConnectionItem(UpdateContext context, XmlElement connectionNode, string backend, string driver)
            : base(context)
        {
            // driver is not checked and may be null, while backend must be non-empty because the
            // provider lookups depend on it.
            if (connectionNode == null) throw new ArgumentNullException("connectionNode");
            if (String.IsNullOrEmpty(backend)) throw new ArgumentNullException("backend");

            this.connectionNode = connectionNode;
            this.backend = backend;
            this.driver = driver;
        }

        public override void Update()
        {
            // Stays empty, so the provider name depends on the backend alone.
            string extraProperties = string.Empty;
            XmlNode node = connectionNode.SelectSingleNode(baseXPath + "connectionString", this.UpdateContext.ConfigFileManager);
            if (node != null)
            {
                // A literal connectionString element takes precedence over the separate
                // servername, databasename and similar elements.
                connectionString = new ConnectionString(node.InnerText);
            }
            else
            {
                connectionString = new ConnectionString(ComposeConnectionString());
            }

            connectionString.DesignTimeProviderInvariantName = ConnectionManager.GetProviderNameForBackend(backend, extraProperties);
            connectionName = connectionNode.GetAttribute("id");
        }

        private string ComposeConnectionString()
        {
            AdoConnectionStringProvider provider = ConnectionStringProviderFactory.GetConnectionStringProvider(backend);
            // An empty result still produces a ConnectionString, built from empty text.
            if (provider == null)
            {
                return string.Empty;
            }

            // A missing element comes back as an empty string rather than null, so the provider
            // always gets six non-null arguments.
            string serverName = GetConnectionStringAttribute("servername");
            string dbName = GetConnectionStringAttribute("databasename");
            string user = GetConnectionStringAttribute("user");
            string password = GetConnectionStringAttribute("password");
            string integrated = GetConnectionStringAttribute("integratedSecurity");
            string extraProps = GetConnectionStringAttribute("connectionParams");

            return provider.GetConnectionString(serverName, dbName, user, password, integrated, extraProps);
        }

        private string GetConnectionStringAttribute(string attributeName)
        {
            XmlNode serverNode = connectionNode.SelectSingleNode(baseXPath + attributeName, this.UpdateContext.ConfigFileManager);
            if (serverNode == null)
            {
                return string.Empty;
            }

            return serverNode.InnerText;
        }

        /// <summary>
        /// A connection has no nested update items.
        /// </summary>
        protected override IList<UpdateItem> GetItemsForUpdate()
        {
            return new List<UpdateItem>();
        }

        public string ConnectionStringName
        {
            get { return connectionName; }
        }

        public ConnectionString ConnectionString
        {
            get { return connectionString; }
        }

        public string Backend
        {
            get { return this.backend; }
        }

        public string Driver
        {
            get { return this.driver; }
        }
    }
}
