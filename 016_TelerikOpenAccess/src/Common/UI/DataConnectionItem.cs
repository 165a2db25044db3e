/*
 * Holds one data connection entry for a list in the UI. The entry either wraps an existing
 * IVsDataConnection or carries a provider name and connection string from which a connection is
 * opened later. GetDataConnection creates that connection on demand by mapping the provider
 * invariant name to a provider GUID and asking the connection manager. It then caches the result
 * in dataConnection, which the DataConnection and ConnectionString properties also read. ToString
 * returns the display name, so the item can be shown directly in list controls.
 */
using System;
using Microsoft.VisualStudio.Data.Services;
using EnvDTE;
using Microsoft.VisualStudio.DataTools.Interop;

namespace Telerik.OpenAccess.Common.UI
{
    public class DataConnectionItem
    {
        string connectionString;
        IVsDataConnection dataConnection;
        string displayName;
        bool isConnectionStringEncrypted;
        string providerName;

        public DataConnectionItem()
        {
        }

        /// <summary>
        /// Copy constructor: copies every field by assignment, so the copy and the original share
        /// the same IVsDataConnection instance.
        /// </summary>
        public DataConnectionItem(DataConnectionItem item)
        {
            this.displayName = item.displayName;
            this.providerName = item.providerName;
            this.dataConnection = item.dataConnection;
            this.connectionString = item.connectionString;
            this.isConnectionStringEncrypted = item.isConnectionStringEncrypted;
        }

        /// <summary>
        /// Used when the connection already exists. providerName and connectionString stay null, so
        /// ConnectionString reads from the connection instead.
        /// </summary>
        public DataConnectionItem(string displayName, IVsDataConnection connection)
        {
            this.displayName = displayName;
            this.dataConnection = connection;
        }

        /// <summary>
        /// Used when only the connection settings are known. dataConnection stays null until
        /// GetDataConnection builds it.
        /// </summary>
        public DataConnectionItem(string displayName, string providerName, string connectionString, bool encrypted)
        {
            this.displayName = displayName;
            this.providerName = providerName;
            this.connectionString = connectionString;
            this.isConnectionStringEncrypted = encrypted;
        }

        internal IVsDataConnection GetDataConnection(IVsDataConnectionManager dataConnectionManager, IDTAdoDotNetProviderMapper mapper)
        {
            // The connection is created at most once. Later calls return the cached one even if
            // other manager or mapper arguments are passed. If either argument is null, null is
            // returned and nothing is cached, so a later call with both can still create it.
            if (dataConnection == null)
            {
                if (dataConnectionManager != null && mapper != null)
                {
                    // ConnectionString here returns the stored string, because dataConnection is
                    // still null at this point.
                    Guid providerFactoryGuid = mapper.MapInvariantNameToGuid(this.ProviderName, this.ConnectionString, false);
                    this.dataConnection = dataConnectionManager.GetConnection(providerFactoryGuid, this.connectionString, this.isConnectionStringEncrypted);
                }
            }

            return dataConnection; 
        }

        public IVsDataConnection DataConnection
        {
            get { return this.dataConnection; }
        }

        public string ProviderName
        {
            get { return this.providerName; }
            set { this.providerName = value; }
        }

       public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        public string ConnectionString
        {
            get 
            {
                // Once a connection exists, its DisplayConnectionString takes priority. Setting
                // this property afterwards therefore has no visible effect on the getter.
                if (this.dataConnection != null)
                {
                    return this.dataConnection.DisplayConnectionString;
                }
                
                return this.connectionString;
            }
           set { this.connectionString = value; }
        }

         public override string ToString()
        {
            return this.displayName;
        }
    }
}
