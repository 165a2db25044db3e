// Stands in for the data-access runtime's backend configuration: the backend and provider of a
// model and its runtime, connection-pool, logging and second-level-cache settings.
using System;
using System.Data;

namespace Telerik.OpenAccess
{
    public class BackendConfiguration
    {
        public BackendConfiguration()
        {
            this.Runtime = new RuntimeConfiguration();
            this.ConnectionPool = new ConnectionPoolConfiguration();
            this.Logging = new LoggingConfiguration();
            this.SecondLevelCache = new SecondLevelCacheConfiguration();
        }

        public string Backend { get; set; }

        public string ProviderName { get; set; }

        public string Driver { get; set; }

        public RuntimeConfiguration Runtime { get; private set; }

        public ConnectionPoolConfiguration ConnectionPool { get; private set; }

        public LoggingConfiguration Logging { get; private set; }

        public SecondLevelCacheConfiguration SecondLevelCache { get; private set; }

        public class RuntimeConfiguration
        {
            public RuntimeConfiguration()
            {
            }

            /// <summary>A copy of the given configuration's settings of this group.</summary>
            public RuntimeConfiguration(BackendConfiguration configuration)
            {
                foreach (System.Reflection.PropertyInfo property in typeof(RuntimeConfiguration).GetProperties())
                {
                    property.SetValue(this, property.GetValue(configuration.Runtime, null), null);
                }
            }

            public bool AllowCascadeDelete { get; set; }

            public CacheReferenceType CacheReferenceType { get; set; }

            public DataAccessKind ClassBehavior { get; set; }

            public int CommandTimeout { get; set; }

            public int CompiledQueryCacheSize { get; set; }

            public TransactionMode Concurrency { get; set; }

            public int DefaultStreamBufferSize { get; set; }

            public string KeyGenerator { get; set; }

            public string LockSqlSuffix { get; set; }

            public int LockTimeoutMSec { get; set; }

            public bool MediumTrust { get; set; }

            public bool NullsFirst { get; set; }

            public bool OnlyMetadata { get; set; }

            public bool PrepareCommands { get; set; }

            public bool ReturnNullForRowNotFound { get; set; }

            public bool StatementBatchingEnabled { get; set; }

            public int StatementBatchingSize { get; set; }

            public int StatementBatchingThreshold { get; set; }

            public bool SupportConcurrentThreadsInScope { get; set; }

            public bool UseUTCForAutoSetValues { get; set; }

            public bool UseUTCForReadValues { get; set; }
        }

        public class ConnectionPoolConfiguration
        {
            public ConnectionPoolConfiguration()
            {
                this.Integrated = new IntegratedPoolConfiguration();
                this.InitSQL = new System.Collections.Generic.List<string>();
            }

            /// <summary>A copy of the given configuration's pool settings.</summary>
            public ConnectionPoolConfiguration(BackendConfiguration configuration)
                : this()
            {
                ConnectionPoolConfiguration other = configuration.ConnectionPool;
                this.ActiveConnectionTimeout = other.ActiveConnectionTimeout;
                this.BlockWhenFull = other.BlockWhenFull;
                this.IsolationLevel = other.IsolationLevel;
                this.MaxActive = other.MaxActive;
                this.Pool = other.Pool;
                this.Reserved = other.Reserved;
                this.InitSQL = new System.Collections.Generic.List<string>(other.InitSQL);
            }

            public int ActiveConnectionTimeout { get; set; }

            public bool BlockWhenFull { get; set; }

            public IsolationLevel IsolationLevel { get; set; }

            public int MaxActive { get; set; }

            public ConnectionPoolType Pool { get; set; }

            public int Reserved { get; set; }

            public System.Collections.Generic.IList<string> InitSQL { get; private set; }

            public IntegratedPoolConfiguration Integrated { get; private set; }
        }

        public class IntegratedPoolConfiguration
        {
            public int ConnectRetryCount { get; set; }

            public int ConnectRetryIntervalMSec { get; set; }

            public int MaxConnectionAge { get; set; }

            public int MaxIdle { get; set; }

            public int MinIdle { get; set; }

            public bool PreparedStatementCacheEnabled { get; set; }

            public int PreparedStatementCacheMax { get; set; }

            public int TestInterval { get; set; }

            public bool TestOnAlloc { get; set; }

            public bool TestOnException { get; set; }

            public bool TestOnRelease { get; set; }

            public bool TestWhenIdle { get; set; }
        }

        public class LoggingConfiguration
        {
            public LoggingConfiguration()
            {
                this.Downloader = new LogDownloaderConfiguration();
            }

            /// <summary>A copy of the given configuration's settings of this group.</summary>
            public LoggingConfiguration(BackendConfiguration configuration)
            {
                foreach (System.Reflection.PropertyInfo property in typeof(LoggingConfiguration).GetProperties())
                {
                    property.SetValue(this, property.GetValue(configuration.Logging, null), null);
                }
                this.Downloader = new LogDownloaderConfiguration();
                foreach (System.Reflection.PropertyInfo property in typeof(LogDownloaderConfiguration).GetProperties())
                {
                    property.SetValue(this.Downloader, property.GetValue(configuration.Logging.Downloader, null), null);
                }
            }

            public LogDownloaderConfiguration Downloader { get; private set; }

            public int EventStoreCapacity { get; set; }

            public bool LogErrorsToWindowsEventLog { get; set; }

            public LoggingLevel LogEvents { get; set; }

            public bool LogEventsToSysOut { get; set; }

            public bool LogEventsToTrace { get; set; }

            public int MetricStoreCapacity { get; set; }

            public int MetricStoreSnapshotInterval { get; set; }

            public bool StackTrace { get; set; }
        }

        /// <summary>Where and how the log downloader writes the event and metric logs.</summary>
        public class LogDownloaderConfiguration
        {
            public string Filename { get; set; }

            public int MaxFileSizeKB { get; set; }

            public int NumberOfBackups { get; set; }

            public bool EventText { get; set; }

            public int EventPollSeconds { get; set; }

            public int MetricPollSeconds { get; set; }

            public bool EventBinary { get; set; }

            public bool MetricBinary { get; set; }

            public bool Append { get; set; }
        }

        public class SecondLevelCacheConfiguration
        {
            public SecondLevelCacheConfiguration()
            {
            }

            /// <summary>A copy of the given configuration's settings of this group.</summary>
            public SecondLevelCacheConfiguration(BackendConfiguration configuration)
            {
                foreach (System.Reflection.PropertyInfo property in typeof(SecondLevelCacheConfiguration).GetProperties())
                {
                    property.SetValue(this, property.GetValue(configuration.SecondLevelCache, null), null);
                }
            }

            public bool CacheQueryResults { get; set; }

            public bool Enabled { get; set; }

            public int NumberOfObjects { get; set; }

            public int NumberOfQueryResults { get; set; }
        }
    }
}
