// Stands in for the ADO.NET data provider of the VS data designer extensibility
// (Microsoft.VisualStudio.Data.AdoDotNet): a data provider over a served ADO.NET provider factory, and
// the connections it makes.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data.Core;
using Microsoft.VisualStudio.Data.Framework;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Data.Services.SupportEntities;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
    public class AdoDotNetProvider : IVsDataProvider
    {
        public AdoDotNetProvider(Guid guid, string invariantName, DbProviderFactory factory)
        {
            this.Guid = guid;
            this.InvariantName = invariantName;
            this.Factory = factory;
        }

        public Guid Guid { get; private set; }

        public string InvariantName { get; private set; }

        public DbProviderFactory Factory { get; private set; }

        public object GetProperty(string name)
        {
            return name == "InvariantName" ? this.InvariantName : null;
        }

        /// <summary>
        /// The provider has one data source, named by the provider's own guid.
        /// </summary>
        public Guid DeriveSource(string connectionString)
        {
            return this.Guid;
        }

        public T TryCreateObject<T>(Guid source)
        {
            if (source == this.Guid && typeof(T) == typeof(IVsDataConnectionProperties))
            {
                return (T)(object)new DataConnectionProperties(this.Factory.CreateConnectionStringBuilder());
            }
            return default(T);
        }
    }

    public class AdoDotNetConnection : IVsDataConnection
    {
        private readonly AdoDotNetProvider provider;
        private readonly string connectionString;
        private readonly DbConnection connection;

        public AdoDotNetConnection(AdoDotNetProvider provider, string connectionString)
        {
            this.provider = provider;
            this.connectionString = connectionString;
            this.connection = provider.Factory.CreateConnection();
            this.connection.ConnectionString = connectionString;
        }

        public Guid Provider
        {
            get { return this.provider.Guid; }
        }

        public string EncryptedConnectionString
        {
            get { return Services.DataProtection.EncryptString(this.connectionString); }
        }

        /// <summary>
        /// The connection string without its password.
        /// </summary>
        public string DisplayConnectionString
        {
            get
            {
                DbConnectionStringBuilder builder = this.provider.Factory.CreateConnectionStringBuilder();
                builder.ConnectionString = this.connectionString;
                builder.Remove("Password");
                return builder.ConnectionString;
            }
        }

        public DataConnectionState State
        {
            get
            {
                switch (this.connection.State)
                {
                    case ConnectionState.Closed:
                        return DataConnectionState.Closed;
                    case ConnectionState.Broken:
                        return DataConnectionState.Broken;
                    default:
                        return DataConnectionState.Open;
                }
            }
        }

        public void Close()
        {
            this.connection.Close();
        }
    }
}
