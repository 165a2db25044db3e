// Stands in for the connection services that the VS data package registers (connection manager, Server
// Explorer connections, provider registry, ADO.NET provider mapper) and for the connection properties of
// Microsoft.VisualStudio.Data.Framework. The providers are the served ADO.NET providers; Server Explorer
// holds the connection strings of the program's settings (its configuration file's connectionStrings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data.Core;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Data.Services.SupportEntities;
using Microsoft.VisualStudio.DataTools.Interop;
using MySqlConnector;

namespace Microsoft.VisualStudio.Data.Framework
{
    public class DataConnectionServices : IServiceProvider, IVsDataConnectionManager, IVsDataExplorerConnectionManager, IVsDataProviderManager, IDTAdoDotNetProviderMapper2
    {
        public static readonly Guid MySqlConnectorProvider = new Guid("5bd2c2a4-6f1e-4d3b-9c1a-2f7b8e0d4a61");

        private readonly Dictionary<Guid, IVsDataProvider> providers = new Dictionary<Guid, IVsDataProvider>();
        private readonly Dictionary<string, IVsDataExplorerConnection> connections = new Dictionary<string, IVsDataExplorerConnection>();

        public DataConnectionServices()
        {
            this.providers.Add(MySqlConnectorProvider, new AdoDotNetProvider(MySqlConnectorProvider, "MySqlConnector", MySqlConnectorFactory.Instance));
            foreach (ConnectionStringSettings settings in ConfigurationManager.ConnectionStrings)
            {
                AdoDotNetProvider provider = this.FindProvider(settings.ProviderName);
                if (provider != null)
                {
                    this.AddConnection(settings.Name, provider.Guid, settings.ConnectionString, false);
                }
            }
        }

        public IDictionary<Guid, IVsDataProvider> Providers
        {
            get { return this.providers; }
        }

        public IDictionary<string, IVsDataExplorerConnection> Connections
        {
            get { return this.connections; }
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public IVsDataConnection GetConnection(Guid provider, string connectionString, bool encryptedString)
        {
            IVsDataProvider dataProvider;
            if (!this.providers.TryGetValue(provider, out dataProvider))
            {
                throw new ArgumentException("Unknown data provider " + provider, "provider");
            }
            return new AdoDotNetConnection((AdoDotNetProvider)dataProvider, encryptedString ? DataProtection.DecryptString(connectionString) : connectionString);
        }

        /// <summary>
        /// A connection added without a name is named by its connection string without the password.
        /// </summary>
        public IVsDataExplorerConnection AddConnection(string name, Guid provider, string connectionString, bool encryptedString)
        {
            IVsDataConnection connection = this.GetConnection(provider, connectionString, encryptedString);
            ExplorerConnection explorerConnection = new ExplorerConnection(name ?? connection.DisplayConnectionString, connection);
            this.connections[explorerConnection.DisplayName] = explorerConnection;
            return explorerConnection;
        }

        public Guid MapInvariantNameToGuid(string invariantName, string connectionString, bool encrypted)
        {
            AdoDotNetProvider provider = this.FindProvider(invariantName);
            return provider != null ? provider.Guid : Guid.Empty;
        }

        /// <summary>
        /// The served providers have one invariant name at design time and at run time.
        /// </summary>
        public string MapInvariantToRuntimeInvariantName(string invariantName, string connectionString, bool encrypted)
        {
            AdoDotNetProvider provider = this.FindProvider(invariantName);
            return provider != null ? provider.InvariantName : null;
        }

        public string MapRuntimeInvariantToInvariantName(string runtimeInvariantName, string connectionString, bool encrypted)
        {
            return this.MapInvariantToRuntimeInvariantName(runtimeInvariantName, connectionString, encrypted);
        }

        private AdoDotNetProvider FindProvider(string invariantName)
        {
            return this.providers.Values.Cast<AdoDotNetProvider>().FirstOrDefault(p => string.Equals(p.InvariantName, invariantName, StringComparison.OrdinalIgnoreCase));
        }

        private class ExplorerConnection : IVsDataExplorerConnection
        {
            public ExplorerConnection(string displayName, IVsDataConnection connection)
            {
                this.DisplayName = displayName;
                this.Connection = connection;
            }

            public string DisplayName { get; private set; }

            public Guid Provider
            {
                get { return this.Connection.Provider; }
            }

            public IVsDataConnection Connection { get; private set; }
        }
    }

    /// <summary>
    /// The keys and values of a connection string, parsed by the provider's connection string builder.
    /// </summary>
    public class DataConnectionProperties : IVsDataConnectionProperties
    {
        private readonly DbConnectionStringBuilder builder;

        public DataConnectionProperties(DbConnectionStringBuilder builder)
        {
            this.builder = builder;
        }

        public void Parse(string connectionString)
        {
            this.builder.ConnectionString = connectionString;
        }

        public object this[string key]
        {
            get { return this.builder[key]; }
            set { this.builder[key] = value; }
        }

        public ICollection<string> Keys
        {
            get { return this.builder.Keys.Cast<string>().ToList(); }
        }

        public ICollection<object> Values
        {
            get { return this.builder.Values.Cast<object>().ToList(); }
        }

        public int Count
        {
            get { return this.builder.Count; }
        }

        public bool IsReadOnly
        {
            get { return this.builder.IsReadOnly; }
        }

        public void Add(string key, object value)
        {
            this.builder.Add(key, value);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            this.builder.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            this.builder.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            object value;
            return this.builder.TryGetValue(item.Key, out value) && Equals(value, item.Value);
        }

        public bool ContainsKey(string key)
        {
            return this.builder.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            this.ToList().CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return this.Keys.Select(key => new KeyValuePair<string, object>(key, this.builder[key])).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public bool Remove(string key)
        {
            return this.builder.Remove(key);
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return this.Contains(item) && this.builder.Remove(item.Key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return this.builder.TryGetValue(key, out value);
        }
    }
}
