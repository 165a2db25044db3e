// Stands in for the data-access runtime's configuration: the backends it knows with their
// ADO.NET provider names, and the reader of the "openaccess" section of a config file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Config.Xml;
using Telerik.OpenAccess.Exceptions;

namespace Telerik.OpenAccess.Config
{
    public static class ConfigDefs
    {
        public enum BackendType
        {
            SQL,
        }

        private static readonly Dictionary<string, List<string>> providerNamesForBackend = new Dictionary<string, List<string>>
        {
            { "mssql", new List<string> { "System.Data.SqlClient" } },
            { "azure", new List<string> { "System.Data.SqlClient" } },
            { "sqlce", new List<string> { "System.Data.SqlServerCe.4.0", "System.Data.SqlServerCe.3.5" } },
            { "mysql", new List<string> { "MySql.Data.MySqlClient", "MySqlConnector" } },
            { "postgresql", new List<string> { "Npgsql" } },
            { "oracle", new List<string> { "Oracle.ManagedDataAccess.Client", "Oracle.DataAccess.Client", "System.Data.OracleClient" } },
            { "sqlite", new List<string> { "System.Data.SQLite" } },
            { "firebird", new List<string> { "FirebirdSql.Data.FirebirdClient" } },
            { "sqlanywhere", new List<string> { "iAnywhere.Data.SQLAnywhere" } },
            { "ads", new List<string> { "Advantage.Data.Provider" } },
            { "vistadb", new List<string> { "System.Data.VistaDB5", "System.Data.VistaDB" } },
        };

        /// <summary>Backend name (lower case) to the ADO.NET provider invariant names that serve it, preferred first.</summary>
        public static Dictionary<string, List<string>> ProviderNamesForBackendMap
        {
            get { return providerNamesForBackend; }
        }

        /// <summary>Provider invariant name to the first backend it serves.</summary>
        public static Dictionary<string, string> BackendNameForProviderMap
        {
            get
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                foreach (KeyValuePair<string, List<string>> pair in providerNamesForBackend)
                {
                    foreach (string provider in pair.Value.Where(p => !map.ContainsKey(p)))
                    {
                        map.Add(provider, pair.Key);
                    }
                }
                return map;
            }
        }
    }

    /// <summary>Gives the config reader the assemblies that referenced configs live in; none here.</summary>
    public abstract class AssemblyProvider
    {
    }

    /// <summary>Reads the "openaccess" section of a config file: connections, backend configurations and mappings.</summary>
    public class ConfigManager
    {
        private readonly string configFileName;
        private readonly string connectionId;
        private XmlElement root;

        public ConfigManager(string configFileName, bool includeReferences, Assembly assembly, object assemblyProvider, string connectionId)
        {
            this.configFileName = configFileName;
            this.connectionId = connectionId;
        }

        /// <summary>A reader of a section already read (as an assembly embeds it).</summary>
        internal ConfigManager(XmlElement root)
        {
            this.root = root;
        }

        public static string[] SupportedProviderNames
        {
            get { return ConfigDefs.ProviderNamesForBackendMap.Values.SelectMany(v => v).Distinct().ToArray(); }
        }

        public XmlElement GetOpenAccessRootElement()
        {
            if (this.root == null)
            {
                if (!File.Exists(this.configFileName))
                {
                    throw new ConfigurationException("Config file not found: " + this.configFileName, null, ConfigurationException.ConfigErrorType.CONFIG_FILE_NOT_FOUND);
                }
                XmlDocument document = new XmlDocument();
                try
                {
                    document.Load(this.configFileName);
                }
                catch (XmlException e)
                {
                    throw new ConfigurationException("Error parsing config file " + this.configFileName + ": " + e.Message, e, ConfigurationException.ConfigErrorType.PARSING_CONFIG_FILE);
                }
                this.root = document.DocumentElement != null && document.DocumentElement.Name == "openaccess"
                    ? document.DocumentElement
                    : document.GetElementsByTagName("openaccess").OfType<XmlElement>().FirstOrDefault();
                if (this.root == null)
                {
                    this.root = document.CreateElement("openaccess");
                    (document.DocumentElement ?? (XmlNode)document).AppendChild(this.root);
                }
            }
            return this.root;
        }

        /// <summary>The connection named by the connection id, read from its element; null when it is missing and <paramref name="partial"/> allows it.</summary>
        public ConnectionData GetConnectionData(string id, string backendConfigurationName, bool partial)
        {
            string connection = id ?? this.connectionId;
            if (string.IsNullOrEmpty(connection))
            {
                throw new ConfigurationException("No connection id is set.", null, ConfigurationException.ConfigErrorType.CONNECTION_ID_NOT_SET);
            }
            XmlElement element = XPathQueries.GetConnection(this.GetOpenAccessRootElement(), connection);
            if (element == null)
            {
                if (partial)
                {
                    return null;
                }
                throw new ConfigurationException("Connection '" + connection + "' not found.", null, ConfigurationException.ConfigErrorType.NO_DATASOURCE_NAME);
            }
            ConnectionData data = ConnectionData.FromElement(element);
            if (!string.IsNullOrEmpty(backendConfigurationName))
            {
                data.BackendConfigurationName = backendConfigurationName;
            }
            XmlElement configuration = string.IsNullOrEmpty(data.BackendConfigurationName) ? null : XPathQueries.GetBackendConfiguration(this.GetOpenAccessRootElement(), data.BackendConfigurationName);
            if (data.Backend == null && configuration != null && configuration.HasAttribute("backend"))
            {
                data.Backend = configuration.GetAttribute("backend");
            }
            return data;
        }

        public XmlNode GetBackendConfigurationNode()
        {
            ConnectionData data = this.GetConnectionData(null, null, true);
            string name = data == null ? null : data.BackendConfigurationName;
            return string.IsNullOrEmpty(name) ? null : XPathQueries.GetBackendConfiguration(this.GetOpenAccessRootElement(), name);
        }

        /// <summary>The connection's URL ("valvirel:&lt;backend&gt;:&lt;connection string&gt;") and the settings of the backend configuration, one per child element; a configuration problem goes into <paramref name="exceptions"/>.</summary>
        public Telerik.OpenAccess.SPI.PropertySet GetGenieConfigProps(string id, string backendConfigurationName, System.Collections.IList exceptions, System.Collections.IList warnings)
        {
            Telerik.OpenAccess.SPI.PropertySet props = new Telerik.OpenAccess.SPI.PropertySet();
            try
            {
                ConnectionData data = this.GetConnectionData(id, backendConfigurationName, true);
                string text = data == null ? null : data.ConnectionString ? data.ConnectionParams
                    : "Server=" + data.ServerName + ";Database=" + data.DatabaseName + ";User Id=" + data.User + ";Password=" + data.Password;
                if (text != null)
                {
                    props["Telerik.OpenAccess.RT.option.ConnectionURL"] = TeldaTor.common.Utils.isValvirelURL(text) ? text : TeldaTor.common.Utils.URL_PREFIX + data.Backend + ":" + text;
                }
                XmlNode node = this.GetBackendConfigurationNode();
                foreach (XmlNode child in node == null ? new XmlElement[0] : node.ChildNodes.OfType<XmlElement>())
                {
                    props[child.Name] = child.InnerText;
                }
            }
            catch (ConfigurationException e)
            {
                exceptions?.Add(e);
            }
            return props;
        }

        /// <summary>The mapping elements the backend configuration refers to by its "mappingname" children.</summary>
        public XmlElement[] GetMappingNodesFromBackendConfiguration(XmlNode backendConfigurationNode, bool includeDefault)
        {
            List<XmlElement> nodes = new List<XmlElement>();
            if (backendConfigurationNode != null)
            {
                foreach (XmlNode name in backendConfigurationNode.SelectNodes("*[local-name()='mappingname']"))
                {
                    XmlNode mapping = XPathQueries.GetMapping(this.GetOpenAccessRootElement(), name.InnerText);
                    if (mapping != null)
                    {
                        nodes.Add((XmlElement)mapping);
                    }
                }
            }
            if (includeDefault && nodes.Count == 0)
            {
                XmlNode mapping = this.GetOpenAccessRootElement().SelectSingleNode("mappings/mapping[not(@id)]");
                if (mapping != null)
                {
                    nodes.Add((XmlElement)mapping);
                }
            }
            return nodes.ToArray();
        }
    }
}

namespace Telerik.OpenAccess.Config.Xml
{
    public static class XPathQueries
    {
        public static XmlElement GetConnection(XmlNode root, string connectionId)
        {
            return Find(root, "connections/connection", connectionId);
        }

        public static XmlElement GetBackendConfiguration(XmlNode root, string name)
        {
            return Find(root, "backendconfigurations/backendconfiguration", name);
        }

        /// <summary>The mapping of that id, in the section's namespace or in the one the tooling saves it in.</summary>
        public static XmlNode GetMapping(XmlNode root, string name)
        {
            return Find(root, "*[local-name()='mappings']/*[local-name()='mapping']", name);
        }

        private static XmlElement Find(XmlNode root, string path, string id)
        {
            foreach (XmlElement element in root.SelectNodes(path).OfType<XmlElement>())
            {
                if (element.GetAttribute("id") == id)
                {
                    return element;
                }
            }
            return null;
        }
    }
}

namespace Telerik.OpenAccess.Config.Connection
{
    /// <summary>One connection of the config: its id, backend, driver and connection settings.</summary>
    public class ConnectionData
    {
        public string ConnectionId { get; set; }

        public string Backend { get; set; }

        public string Driver { get; set; }

        /// <summary>True when the connection gives a whole connection string (kept in ConnectionParams).</summary>
        public bool ConnectionString { get; set; }

        public string ConnectionParams { get; set; }

        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public string SchemaName { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public bool IntegratedSecurity { get; set; }

        public string BackendConfigurationName { get; set; }

        internal static ConnectionData FromElement(XmlElement element)
        {
            Func<string, string> read = name =>
            {
                if (element.HasAttribute(name))
                {
                    return element.GetAttribute(name);
                }
                XmlNode child = element[name, element.NamespaceURI];
                return child == null ? null : child.InnerText;
            };
            bool integrated;
            return new ConnectionData
            {
                ConnectionId = element.GetAttribute("id"),
                Backend = read("backend"),
                Driver = read("driver"),
                ConnectionString = !string.IsNullOrEmpty(read("connectionString")),
                ConnectionParams = read("connectionParams") ?? read("connectionString"),
                DatabaseName = read("databasename"),
                ServerName = read("servername"),
                // A connection that names no schema has the empty one (the create command asks for a set name).
                SchemaName = read("schemaname") ?? string.Empty,
                User = read("user"),
                Password = read("password"),
                IntegratedSecurity = bool.TryParse(read("integratedSecurity"), out integrated) && integrated,
                BackendConfigurationName = read("backendconfigurationname"),
            };
        }
    }
}
