namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using Microsoft.VisualStudio.Data.Core;
    using Microsoft.VisualStudio.Data.Services;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Telerik.VS.Data.Design;

    /// <summary>
    /// Wizard page shown before the shared pages when the model's connection settings do not
    /// validate, so that the user sets up the database connection first: a Server Explorer
    /// connection gives the backend, the connection string and the database, which the page
    /// writes to the model settings, with the name of the connection in the application's
    /// config, and the session for the next page.
    /// </summary>
    public class SetupDatabaseConnectionViewModel : PartViewModel<ISetupDatabaseConnectionView>
    {
        private ModelSettings modelSettings;
        private IVsDataProviderManager providerManager;
        private IList<IVsDataExplorerConnection> connections = new List<IVsDataExplorerConnection>();
        private IVsDataExplorerConnection selectedConnection;
        private string providerName;
        private string backend;
        private string connectionString;
        private string initialCatalog;
        private string connectionStringName;

        public SetupDatabaseConnectionViewModel()
            : base(new SetupDatabaseConnectionView())
        {
            string[] names;
            Backend[] kinds;
            BackendUtils.GetBackendLists(out names, out kinds);
            this.Backends = kinds.Select(kind => kind.ToString()).ToList();
        }

        public override string Title
        {
            get
            {
                return "Setup Database Connection";
            }
        }

        public override string ShortName
        {
            get
            {
                return "Database Connection";
            }
        }

        public IList<string> Backends { get; private set; }

        public IList<IVsDataExplorerConnection> Connections
        {
            get { return this.connections; }
        }

        /// <summary>
        /// Choosing a connection takes its backend, connection string and database.
        /// </summary>
        public IVsDataExplorerConnection SelectedConnection
        {
            get
            {
                return this.selectedConnection;
            }
            set
            {
                this.selectedConnection = value;
                if (value != null)
                {
                    IVsDataProvider provider;
                    this.providerName = this.providerManager != null && this.providerManager.Providers.TryGetValue(value.Provider, out provider) ? provider.GetProperty("InvariantName") as string : null;
                    string backendName = ConnectionManager.GetBackendForProviderName(this.providerName);
                    this.Backend = this.Backends.FirstOrDefault(name => string.Equals(name, backendName, StringComparison.OrdinalIgnoreCase)) ?? this.Backend;
                    this.ConnectionString = DataProtection.DecryptString(value.Connection.EncryptedConnectionString);
                    DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = this.ConnectionString };
                    object database;
                    if (builder.TryGetValue("Initial Catalog", out database) || builder.TryGetValue("Database", out database))
                    {
                        this.InitialCatalog = database as string;
                    }
                }
                this.OnPropertyChanged("SelectedConnection");
            }
        }

        public string Backend
        {
            get { return this.backend; }
            set { this.backend = value; this.OnPropertyChanged("Backend"); }
        }

        public string ConnectionString
        {
            get { return this.connectionString; }
            set { this.connectionString = value; this.OnPropertyChanged("ConnectionString"); }
        }

        public string InitialCatalog
        {
            get { return this.initialCatalog; }
            set { this.initialCatalog = value; this.OnPropertyChanged("InitialCatalog"); }
        }

        /// <summary>The name under which the connection string is saved in the application's config.</summary>
        public string ConnectionStringName
        {
            get { return this.connectionStringName; }
            set { this.connectionStringName = value; this.OnPropertyChanged("ConnectionStringName"); }
        }

        public override bool IsDataValid
        {
            get { return !string.IsNullOrEmpty(this.Backend) && !string.IsNullOrEmpty(this.ConnectionString); }
            set { base.IsDataValid = value; }
        }

        /// <summary>
        /// Takes the model's settings and lists the connections of Server Explorer.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            this.modelSettings = session.GetData<ModelSettings>("ModelSettings");
            IServiceProvider services = session.GetData<IServiceProvider>("ServiceProvider") ?? ServiceLocator.ServiceProvider;
            IVsDataExplorerConnectionManager explorer = services == null ? null : services.GetService(typeof(IVsDataExplorerConnectionManager)) as IVsDataExplorerConnectionManager;
            this.providerManager = services == null ? null : services.GetService(typeof(IVsDataProviderManager)) as IVsDataProviderManager;
            this.connections = explorer == null ? new List<IVsDataExplorerConnection>() : explorer.Connections.Values.ToList();
            this.OnPropertyChanged("Connections");
            base.Initialize(session);
        }

        /// <summary>
        /// Shows the connection the model settings hold now (an earlier page may have chosen the
        /// backend).
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (this.modelSettings != null)
            {
                this.Backend = this.modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
                this.ConnectionString = this.modelSettings.AppConfigConnectionString;
                this.InitialCatalog = this.modelSettings.InitialCatalog;
                this.ConnectionStringName = this.modelSettings.AppConfigConnectionPropertyName;
            }
            base.Activate(session);
        }

        /// <summary>
        /// Leaving the page hands the connection to the next one, which reads the backend and the
        /// connection string from the model settings and the database from the session.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (this.modelSettings != null)
            {
                BackendConfiguration configuration = this.modelSettings.BackendConfigurationSettings.BackendConfiguration;
                configuration.Backend = this.Backend;
                configuration.ProviderName = ConnectionManager.GetProviderNameForBackend(this.Backend, this.providerName ?? configuration.ProviderName);
                this.modelSettings.AppConfigConnectionString = this.ConnectionString;
                this.modelSettings.InitialCatalog = this.InitialCatalog;
                this.modelSettings.AppConfigConnectionPropertyName = this.ConnectionStringName;
            }
            session.SetData("InitialCatalog", this.InitialCatalog);
            base.Deactivate(session);
        }
    }
}
