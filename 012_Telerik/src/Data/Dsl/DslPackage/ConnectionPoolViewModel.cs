/*
 * Edits the connection pool section of the model's backend configuration. Initialize finds the
 * live pool settings object in the dialog session and copies its values into bindable properties,
 * and Finish writes them all back, including the pool type. The list of init SQL statements is
 * shown as a single string joined with ';'. Changing ConnectionPoolType turns off the option
 * groups that the new type does not use and resets their properties to the defaults of a freshly
 * built configuration. The live settings are touched only in UpdateModelFromView.
 */
using System;
using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
	#region ConnectionPoolViewModel

	/// <summary>
	/// Holds one property per pool option. Every setter does nothing when the value is unchanged.
	/// Otherwise it stores the value and raises a change notification under the property's own
	/// name.
	/// </summary>
	public class ConnectionPoolViewModel : PartViewModel<IConnectionPoolView>
	{
		#region Properties

		private int activeConnectionTimeout;

		private bool blockWhenFull;

		private int connectRetryCount;

		private int connectRetryIntervalMSec;

		private string initSQL;

		private int maxActiveConnections;

		private int maxConnectionAge;

		private int maxIdleConnections;

		private int minIdleConnections;

		private bool preparedStatementCacheEnabled;

		private int preparedStatementCacheMax;

		private int reservedConnections;

		private int testInterval;

		private bool testOnAllocation;

		private bool testOnException;

		private bool testOnRelease;

		private bool testWhenIdle;

		/// <summary>
		/// Set only by SetGroupBoxesState or by the public setter. It is true only for the
		/// Integrated pool type.
		/// </summary>
		private bool isOpenAccessConnectionPoolEnabled;

		/// <summary>
		/// True for Integrated and ADOManaged, false for ADONet2. It is set in SetGroupBoxesState.
		/// </summary>
		private bool isOpenAccessConnectionManagementEnabled;

		/// <summary>
		/// Its setter also drives the enabling and resetting of option groups, so a change here has
		/// effects beyond the stored value.
		/// </summary>
		private ConnectionPoolType connectionPoolType;

		/// <summary>
		/// The live configuration object taken from the session, not a copy. It stays null until
		/// Initialize gets past its last check. Finish uses that null to skip writing back.
		/// </summary>
		private BackendConfiguration.ConnectionPoolConfiguration connectionPoolSettings;

		/// <summary>
		/// These tooltip fields stay null until InitializeTooltips fills them. Their getters return
		/// whatever is stored at the time.
		/// </summary>
		private TooltipData tooltipData;

		private TooltipData useOpenAccessConnectionPoolDescription;

		private TooltipData useOpenAccessConnectionManagementDescription;

		private TooltipData useADOConnectionPoolDescription;

		private TooltipData blockWhenFullDescription;

		private TooltipData maxActiveConnectionsDescription;

		private TooltipData connectionTimeoutDescription;

		private TooltipData reservedConnectionsDescription;

		private TooltipData initSQLDescription;

		private TooltipData maxIdleConnectionsDescription;

		private TooltipData minIdleConnectionsDescription;

		private TooltipData preparedStatementCacheDescription;

		private TooltipData preparedStatementCacheMaxDescription;

		private TooltipData testOnAllocationDescription;

		private TooltipData testOnReleaseDescription;

		private TooltipData testOnExceptionDescription;

		private TooltipData testWhenIdleDescription;

		private TooltipData testIntervalDescription;

		private TooltipData maxConnectionAgeDescription;

		private TooltipData connectRetryCountDescription;

		private TooltipData connectRetryIntervalDescription;

		public ConnectionPoolType ConnectionPoolType
		{
			get { return this.connectionPoolType; }
			// The steps run in this order. First the group flags are updated for the new type,
			// then the properties of the disabled groups are reset, and only then is the change
			// announced. Listeners to ConnectionPoolType therefore already see the reset values.
			set
			{
				// Assigning the current type again does nothing, so no reset happens and no
				// notification is raised.
				if (connectionPoolType != value)
				{
					connectionPoolType = value;
					SetGroupBoxesState();
					ResetConnectionPoolSettings(value);

					OnPropertyChanged("ConnectionPoolType");
				}
			}
		}

		public int ActiveConnectionTimeout
		{
			get { return this.activeConnectionTimeout; }
			// Every settable property below follows the same guard, so assigning an equal value
			// raises no change notification.
			set
			{
				if (this.activeConnectionTimeout != value)
				{
					this.activeConnectionTimeout = value;
					this.OnPropertyChanged("ActiveConnectionTimeout");
				}
			}
		}

		public bool BlockWhenFull
		{
			get { return this.blockWhenFull; }
			set
			{
				if (this.blockWhenFull != value)
				{
					this.blockWhenFull = value;
					this.OnPropertyChanged("BlockWhenFull");
				}
			}
		}

		public int ConnectRetryCount
		{
			get { return this.connectRetryCount; }
			set
			{
				if (this.connectRetryCount != value)
				{
					this.connectRetryCount = value;
					this.OnPropertyChanged("ConnectRetryCount");
				}
			}
		}

		public int ConnectRetryIntervalMSec
		{
			get { return this.connectRetryIntervalMSec; }
			set
			{
				if (this.connectRetryIntervalMSec != value)
				{
					this.connectRetryIntervalMSec = value;
					this.OnPropertyChanged("ConnectRetryIntervalMSec");
				}
			}
		}

		public string InitSQL
		{
			get { return this.initSQL; }
			set
			{
				// String inequality compares contents. Null and an empty string count as
				// different, so switching between them still notifies.
				if (this.initSQL != value)
				{
					this.initSQL = value;
					this.OnPropertyChanged("InitSQL");
				}
			}
		}

		/// <summary>
		/// A fixed label that no settings field backs. UpdateModelFromView never writes it back.
		/// </summary>
		public string DefaultTransactionIsolation
		{
			get { return "Read Committed"; }
		}

		public int MaxActiveConnections
		{
			get { return this.maxActiveConnections; }
			set
			{
				if (this.maxActiveConnections != value)
				{
					this.maxActiveConnections = value;
					this.OnPropertyChanged("MaxActiveConnections");
				}
			}
		}

		public int MaxConnectionAge
		{
			get { return this.maxConnectionAge; }
			set
			{
				if (this.maxConnectionAge != value)
				{
					this.maxConnectionAge = value;
					this.OnPropertyChanged("MaxConnectionAge");
				}
			}
		}

		public int MaxIdleConnections
		{
			get { return this.maxIdleConnections; }
			set
			{
				if (this.maxIdleConnections != value)
				{
					this.maxIdleConnections = value;
					this.OnPropertyChanged("MaxIdleConnections");
				}
			}
		}

		public int MinIdleConnections
		{
			get { return this.minIdleConnections; }
			set
			{
				if (this.minIdleConnections != value)
				{
					this.minIdleConnections = value;
					this.OnPropertyChanged("MinIdleConnections");
				}
			}
		}

		public bool PreparedStatementCacheEnabled
		{
			get { return this.preparedStatementCacheEnabled; }
			set
			{
				if (preparedStatementCacheEnabled != value)
				{
					this.preparedStatementCacheEnabled = value;
					this.OnPropertyChanged("PreparedStatementCacheEnabled");
				}
			}
		}

		public int PreparedStatementCacheMax
		{
			get { return this.preparedStatementCacheMax; }
			set
			{
				if (preparedStatementCacheMax != value)
				{
					this.preparedStatementCacheMax = value;
					this.OnPropertyChanged("PreparedStatementCacheMax");
				}
			}
		}

		public int ReservedConnections
		{
			get { return this.reservedConnections; }
			set
			{
				if (this.reservedConnections != value)
				{
					this.reservedConnections = value;
					this.OnPropertyChanged("ReservedConnections");
				}
			}
		}

		public int TestInterval
		{
			get { return this.testInterval; }
			set
			{
				if (this.testInterval != value)
				{
					this.testInterval = value;
					this.OnPropertyChanged("TestInterval");
				}
			}
		}

		public bool TestOnAllocation
		{
			get { return this.testOnAllocation; }
			set
			{
				if (this.testOnAllocation != value)
				{
					this.testOnAllocation = value;
					this.OnPropertyChanged("TestOnAllocation");
				}
			}
		}

		public bool TestOnException
		{
			get { return this.testOnException; }
			set
			{
				if (this.testOnException != value)
				{
					this.testOnException = value;
					this.OnPropertyChanged("TestOnException");
				}
			}
		}

		public bool TestOnRelease
		{
			get { return this.testOnRelease; }
			set
			{
				if (this.testOnRelease != value)
				{
					this.testOnRelease = value;
					this.OnPropertyChanged("TestOnRelease");
				}
			}
		}

		public bool TestWhenIdle
		{
			get { return this.testWhenIdle; }
			set
			{
				if (this.testWhenIdle != value)
				{
					this.testWhenIdle = value;
					this.OnPropertyChanged("TestWhenIdle");
				}
			}
		}

		public bool IsOpenAccessConnectionPoolEnabled
		{
			get { return this.isOpenAccessConnectionPoolEnabled; }
			set
			{
				if (this.isOpenAccessConnectionPoolEnabled != value)
				{
					this.isOpenAccessConnectionPoolEnabled = value;
					this.OnPropertyChanged("IsOpenAccessConnectionPoolEnabled");
				}
			}
		}

		public bool IsOpenAccessConnectionManagementEnabled
		{
			get { return this.isOpenAccessConnectionManagementEnabled; }
			set
			{
				if (this.isOpenAccessConnectionManagementEnabled != value)
				{
					this.isOpenAccessConnectionManagementEnabled = value;
					this.OnPropertyChanged("IsOpenAccessConnectionManagementEnabled");
				}
			}
		}

		/// <summary>
		/// A fixed page title. ShortName returns the same text.
		/// </summary>
		public override string Title
		{
			get { return "Connection Pool"; }
		}

		public override string ShortName
		{
			get { return this.Title; }
		}

		public override TooltipData TooltipData
		{
			get { return this.tooltipData; }
		}

		public TooltipData UseOpenAccessConnectionPoolDescription
		{
			get { return this.useOpenAccessConnectionPoolDescription; }
		}

		public TooltipData UseOpenAccessConnectionManagementDescription
		{
			get { return this.useOpenAccessConnectionManagementDescription; }
		}

		public TooltipData UseADOConnectionPoolDescription
		{
			get { return this.useADOConnectionPoolDescription; }
		}

		public TooltipData BlockWhenFullDescription
		{
			get { return this.blockWhenFullDescription; }
		}

		public TooltipData MaxActiveConnectionsDescription
		{
			get { return this.maxActiveConnectionsDescription; }
		}

		public TooltipData ConnectionTimeoutDescription
		{
			get { return this.connectionTimeoutDescription; }
		}

		public TooltipData ReservedConnectionsDescription
		{
			get { return this.reservedConnectionsDescription; }
		}

		public TooltipData InitSQLDescription
		{
			get { return this.initSQLDescription; }
		}

		public TooltipData MaxIdleConnectionsDescription
		{
			get { return this.maxIdleConnectionsDescription; }
		}

		public TooltipData MinIdleConnectionsDescription
		{
			get { return this.minIdleConnectionsDescription; }
		}

		public TooltipData PreparedStatementCacheDescription
		{
			get { return this.preparedStatementCacheDescription; }
		}

		public TooltipData PreparedStatementCacheMaxDescription
		{
			get { return this.preparedStatementCacheMaxDescription; }
		}

		public TooltipData TestOnAllocationDescription
		{
			get { return this.testOnAllocationDescription; }
		}

		public TooltipData TestOnReleaseDescription
		{
			get { return this.testOnReleaseDescription; }
		}

		public TooltipData TestOnExceptionDescription
		{
			get { return this.testOnExceptionDescription; }
		}

		public TooltipData TestWhenIdleDescription
		{
			get { return this.testWhenIdleDescription; }
		}

		public TooltipData TestIntervalDescription
		{
			get { return this.testIntervalDescription; }
		}

		public TooltipData MaxConnectionAgeDescription
		{
			get { return this.maxConnectionAgeDescription; }
		}

		public TooltipData ConnectRetryCountDescription
		{
			get { return this.connectRetryCountDescription; }
		}

		public TooltipData ConnectRetryIntervalDescription
		{
			get { return this.connectRetryIntervalDescription; }
		}

		/// <summary>
		/// Exposes the live settings object to other internal code. It is null before a successful
		/// Initialize.
		/// </summary>
		internal BackendConfiguration.ConnectionPoolConfiguration ConnectionPoolSettings
		{
			get { return this.connectionPoolSettings; }
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Builds its own ConnectionPoolView. The other constructor lets the caller supply any
		/// IConnectionPoolView instead.
		/// </summary>
		public ConnectionPoolViewModel() : this(new ConnectionPoolView())
		{
		}

		public ConnectionPoolViewModel(IConnectionPoolView view) : base(view)
		{
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Walks the chain session, ModelSettings, backend configuration, connection pool. At the
		/// first null it shows an error and stops, leaving the properties at their current values.
		/// Only when all four are present are the properties loaded from the model.
		/// </summary>
		public override void Initialize(IStoreDataContainer session)
		{
			if (session == null)
			{
				ShowError("The dialog session is not initialized.");
				return;
			}

			// Looked up under the key "ModelSettings". A missing entry is treated the same as a
			// null one.
			var modelSettings = session.GetData<ModelSettings>("ModelSettings");
			if (modelSettings == null)
			{
				ShowError("The model settings are not initialized.");
				return;
			}

			var backendConfigurationSettings = modelSettings.BackendConfigurationSettings.BackendConfiguration;
			if (backendConfigurationSettings == null)
			{
				ShowError("The backend configuration settings are not initialized.");
				return;
			}

			// The field is assigned before the null check. A null pool configuration therefore
			// leaves the field null, and Finish will then skip writing back.
			this.connectionPoolSettings = backendConfigurationSettings.ConnectionPool;
			if (this.connectionPoolSettings == null)
			{
				ShowError("The connection pool settings are not initialized.");
				return;
			}
			
			this.UpdateViewFromModel();
		}

		/// <summary>
		/// Writes the edited values into the live configuration, but only when validation passed
		/// and Initialize found the settings. In any other case the edits are dropped without a
		/// message.
		/// </summary>
		public override void Finish()
		{
			if (!IsDataValid || connectionPoolSettings == null)
			{
				return;
			}

			this.UpdateModelFromView();
		}

		/// <summary>
		/// Accepts every state without checking any field. For example, a minimum idle count above
		/// the maximum idle count still leaves IsDataValid true.
		/// </summary>
		public override void Validate()
		{
			this.IsDataValid = true;
		}

		#endregion Public methods

		#region Private methods
		
		/// <summary>
		/// The pool type must be assigned first. Its setter may reset whole groups to defaults, and
		/// the assignments that follow then overwrite those defaults with the model's real values.
		/// </summary>
		internal virtual void UpdateViewFromModel()
		{
			this.ConnectionPoolType = connectionPoolSettings.Pool;
			// Called explicitly because the ConnectionPoolType setter updates the flags only when
			// the type changes. If the model's type equals the one already held, the flags would
			// otherwise keep their old state.
			this.SetGroupBoxesState();
			this.ActiveConnectionTimeout = connectionPoolSettings.ActiveConnectionTimeout;

			this.MaxActiveConnections = connectionPoolSettings.MaxActive;
			this.MaxConnectionAge = connectionPoolSettings.Integrated.MaxConnectionAge;
			this.MaxIdleConnections = connectionPoolSettings.Integrated.MaxIdle;
			this.MinIdleConnections = connectionPoolSettings.Integrated.MinIdle;
			this.ReservedConnections = connectionPoolSettings.Reserved;
			this.ConnectRetryCount = connectionPoolSettings.Integrated.ConnectRetryCount;
			this.ConnectRetryIntervalMSec = connectionPoolSettings.Integrated.ConnectRetryIntervalMSec;
			
			this.PreparedStatementCacheEnabled = connectionPoolSettings.Integrated.PreparedStatementCacheEnabled;
			this.PreparedStatementCacheMax = connectionPoolSettings.Integrated.PreparedStatementCacheMax;
			this.BlockWhenFull = connectionPoolSettings.BlockWhenFull;
			this.TestOnAllocation = connectionPoolSettings.Integrated.TestOnAlloc;
			this.TestOnRelease = connectionPoolSettings.Integrated.TestOnRelease;
			this.TestWhenIdle = connectionPoolSettings.Integrated.TestWhenIdle;
			this.TestOnException = connectionPoolSettings.Integrated.TestOnException;
			this.TestInterval = connectionPoolSettings.Integrated.TestInterval;
			
			// Runs last because a reset caused by the type change can set InitSQL to null. This
			// call restores the model's statements over that value.
			this.UpdateInitSQLFromSettings();			
		}

		/// <summary>
		/// Copies every property back, including those a type change reset to defaults. For
		/// example, after switching to ADONet2 the integrated pool fields in the model receive the
		/// fresh configuration's defaults.
		/// </summary>
		internal virtual void UpdateModelFromView()
		{
			connectionPoolSettings.Pool = this.ConnectionPoolType;
			connectionPoolSettings.ActiveConnectionTimeout = this.ActiveConnectionTimeout;

			connectionPoolSettings.MaxActive = this.MaxActiveConnections;
			connectionPoolSettings.Integrated.MaxConnectionAge = this.MaxConnectionAge;
			connectionPoolSettings.Integrated.MaxIdle = this.MaxIdleConnections;
			connectionPoolSettings.Integrated.MinIdle = this.MinIdleConnections;
			connectionPoolSettings.Reserved = this.ReservedConnections;
			connectionPoolSettings.Integrated.ConnectRetryCount = this.ConnectRetryCount;
			connectionPoolSettings.Integrated.ConnectRetryIntervalMSec = this.ConnectRetryIntervalMSec;
			
			connectionPoolSettings.Integrated.PreparedStatementCacheEnabled = this.PreparedStatementCacheEnabled;
			connectionPoolSettings.Integrated.PreparedStatementCacheMax = this.PreparedStatementCacheMax;
			connectionPoolSettings.BlockWhenFull = this.BlockWhenFull;
			connectionPoolSettings.Integrated.TestOnAlloc = this.TestOnAllocation;
			connectionPoolSettings.Integrated.TestOnRelease = this.TestOnRelease;
			connectionPoolSettings.Integrated.TestWhenIdle = this.TestWhenIdle;
			connectionPoolSettings.Integrated.TestOnException = this.TestOnException;
			connectionPoolSettings.Integrated.TestInterval = this.TestInterval;
			
			// Rebuilds the model's statement list from the edited text instead of assigning a
			// string.
			this.UpdateInitSQLFromView();
		}

		/// <summary>
		/// Joins the model's statement list into one string. For example, the entries "stmt1" and
		/// "stmt2" become "stmt1;stmt2". A missing or empty list gives null rather than an empty
		/// string.
		/// </summary>
		internal void UpdateInitSQLFromSettings()
		{
			var initSQL = this.connectionPoolSettings.InitSQL;

			if ((initSQL == null) || (initSQL.Count == 0))
			{
				this.InitSQL = null;
				return;
			}

			// We have at least one InitSQL statement in the configuration.            
			this.InitSQL = string.Join(";", initSQL.ToArray());
		}

		/// <summary>
		/// Replaces the contents of the model's existing list; it never creates a new one. If the
		/// list is null, nothing is written and the edited text is lost. For example, " a ; ;b;"
		/// splits into " a ", " ", "b" and "", which after trimming and dropping empty entries
		/// stores "a" and "b".
		/// </summary>
		internal void UpdateInitSQLFromView()
		{
			var initSQL = this.connectionPoolSettings.InitSQL;

			if (initSQL == null)
			{
				return;
			}

			// Cleared first so that empty text leaves an empty list. Earlier statements do not
			// survive the edit.
			initSQL.Clear();

			if (!string.IsNullOrEmpty(this.InitSQL))
			{
				// Every ';' ends a statement, including one inside quoted text. Text read in by
				// UpdateInitSQLFromSettings survives the round trip unchanged only when no
				// statement contains ';' or leading or trailing spaces.
				var splittedInitSQL = this.InitSQL.Split(new[] { ';' });

				foreach (var onEachStatement in splittedInitSQL)
				{
					var trimmedInitSQL = onEachStatement.Trim();

					if (!string.IsNullOrEmpty(trimmedInitSQL))
					{
						initSQL.Add(trimmedInitSQL);
					}
				}
			}
		}

		/// <summary>
		/// Creates a title and text pair for the page and for each option. Each pair is exposed
		/// through the matching Description property for the view to display.
		/// </summary>
		internal override void InitializeTooltips()
		{
			this.tooltipData = new TooltipData("Connection Pool Configuration", "A connection pool is a set of database connections that are re-used by clients. Setting up a connection pool improves performance by eliminating client connection times and it is also the preferred method of handling database connections since it provides a more robust handling of error conditions and lost connections than direct manipulation of the connection objects.");            
			this.useOpenAccessConnectionPoolDescription = new TooltipData("Telerik Data Access Connection Pool", "The connection pool and management features of Telerik Data Access are used. Driver specific connection pooling is turned off and the connection string is modified.");
			this.useOpenAccessConnectionManagementDescription = new TooltipData("Telerik Data Access Connection Pool with Telerik Data Access Connection Management", "Plain ADO connections are used. The management features of Telerik Data Access are used. Driver specific connection pooling is usable.");
			this.useADOConnectionPoolDescription = new TooltipData("ADO Connection Pool", "Plain ADO connections are used. Management features of Telerik Data Access are turned off. Driver specific connection pooling is usable.");

			this.blockWhenFullDescription = new TooltipData("Block When Full", "Threads attempting to obtain a connection will wait, until one is available if this property is set to true, which is its default value. Otherwise an exception will be thrown. ");
			this.maxActiveConnectionsDescription = new TooltipData("Maximum Connections Used", "The maximum number of connections that can be created. This setting is useful when using also Reserved Connections. Telerik Data Access ensures that not more connections are generated, even if the configuration for the driver allows more connections. The default value is 10.");
			this.connectionTimeoutDescription = new TooltipData("Active Connection Timeout (sec)", "Sets the number of seconds after which, active connections that have been busy are closed. The default value is set at 120 milliseconds. If you need connections to remain open for an unlimited time span you can set this property to 0.");
			this.reservedConnectionsDescription = new TooltipData("KeyGen Reserved Connections", "The number of connections to reserve for primary key generation. This prevents deadlocks on commit. The name of this property is reserved and its default value is set at 1.");
			this.initSQLDescription = new TooltipData("Init SQL", "Specifies an SQL statement to be executed on each newly created connection.");

			this.maxIdleConnectionsDescription = new TooltipData("Maximum Idle Connections", "The maximum number of idle connections in the connection pool. The default value is 10.");
			this.minIdleConnectionsDescription = new TooltipData("Minimum Idle Connections", "The minimum number of idle connections in the connection pool. Telerik Data Access ensures that the specified amount of connections is opened. The default value is 2.");
			this.preparedStatementCacheDescription = new TooltipData("Prepared Statement Cache", "Enabled/Disables the prepared statement cache. Statements are prepared once and then stored in the cache. The default value is true.");
			this.preparedStatementCacheMaxDescription = new TooltipData("Prepared Statement Cache Size", "The number of statement to store in the prepared statement cache. The default value is 0 = unlimited.");
			
			this.testOnAllocationDescription = new TooltipData("Test on Allocation", "If this property is set to true, then each connection is validated before leaving the pool. This may have a serious negative impact on performance, so this property is set by default to false.");
			this.testOnReleaseDescription = new TooltipData("Test on Release", "If true then each connection is validated before being returned to the pool. This may have a serious negative impact on performance, so this property is set by default to false.");
			this.testOnExceptionDescription = new TooltipData("Test on Exception", "If true then connections involved in an exception thrown by Telerik Data Access are validated before being returned to the pool. The default value is set to true.");
			this.testWhenIdleDescription = new TooltipData("Test when Idle", "If true then idle connections are tested periodically by a background thread. Connections that fail the validation process are discarded. The default value is set to true.");
			this.testIntervalDescription = new TooltipData("Test when Idle Interval", "Sets the number of seconds between idle connection test runs and active connection timeout checks. The default value is set at 120 seconds.");
			
			this.maxConnectionAgeDescription = new TooltipData("Maximum Connection Age", "Controls the maximum number of times a connection can be returned to the connection pool before it is closed to free accumulated resources. The default value is 1000.");
			this.connectRetryCountDescription = new TooltipData("Connect Retry Count", "If Telerik Data Access throws an exception for a connect() call the operation will be retried for the set number of times (0 for infinite, -1 for no retries). When the retries are exhausted the exception will propagate to the application. The default value is set at 30.");
			this.connectRetryIntervalDescription = new TooltipData("Connect Retry Interval", "The pool will sleep for the set number of milliseconds between retries for connect() exceptions. The default value is set at 1000 milliseconds.");
		}

		/// <summary>
		/// Maps the pool type to the two group flags. Integrated enables both groups, ADOManaged
		/// enables only management, and ADONet2 enables neither. Any other type value leaves both
		/// flags as they were.
		/// </summary>
		internal void SetGroupBoxesState()
		{
			if(this.ConnectionPoolType == ConnectionPoolType.Integrated)
			{
				this.IsOpenAccessConnectionPoolEnabled = true;
				this.IsOpenAccessConnectionManagementEnabled = true;
			}
			else if(this.ConnectionPoolType == ConnectionPoolType.ADOManaged)
			{
				this.IsOpenAccessConnectionPoolEnabled = false;
				this.IsOpenAccessConnectionManagementEnabled = true;
			}			
			else if(this.ConnectionPoolType == ConnectionPoolType.ADONet2)
			{
				this.IsOpenAccessConnectionPoolEnabled = false;
				this.IsOpenAccessConnectionManagementEnabled = false;
			}
		}

		/// <summary>
		/// Restores defaults only for the groups the new type disables. Integrated keeps everything
		/// the user entered, ADOManaged resets the integrated pool group, and ADONet2 resets both
		/// groups. Only the view model properties change; the live settings stay untouched until
		/// Finish.
		/// </summary>
		internal void ResetConnectionPoolSettings(ConnectionPoolType connectionPoolType)
		{
			if(connectionPoolType == ConnectionPoolType.Integrated)
			{
				return;
			}

			// The defaults come from a new configuration object that exists only to be read. That
			// object needs a BackendConfiguration as its parent when it is constructed.
			var tempBackendConfiguration = new BackendConfiguration();
			var tempPoolConfiguration = new BackendConfiguration.ConnectionPoolConfiguration(tempBackendConfiguration);
			
			if(connectionPoolType == ConnectionPoolType.ADOManaged)
			{
				this.ResetOpenAccessConnectionPoolSettings(tempPoolConfiguration);
			}			
			else if(connectionPoolType == ConnectionPoolType.ADONet2)
			{
				this.ResetOpenAccessConnectionManagementSettings(tempPoolConfiguration);
				this.ResetOpenAccessConnectionPoolSettings(tempPoolConfiguration);
			}
		}

		/// <summary>
		/// Resets the options shared by the management features: blocking, the active timeout, the
		/// maximum active connections and the reserved count. InitSQL is set to null directly
		/// rather than taken from the fresh configuration.
		/// </summary>
		private void ResetOpenAccessConnectionManagementSettings(BackendConfiguration.ConnectionPoolConfiguration connectionPoolConfiguration)
		{
			this.BlockWhenFull = connectionPoolConfiguration.BlockWhenFull;
			this.ActiveConnectionTimeout = connectionPoolConfiguration.ActiveConnectionTimeout;
			this.InitSQL = null;
			
			this.MaxActiveConnections = connectionPoolConfiguration.MaxActive;
			this.ReservedConnections = connectionPoolConfiguration.Reserved;
		}

		/// <summary>
		/// Resets the options that apply only to the integrated pool, such as idle limits,
		/// connection age, connect retries, statement cache and connection tests. Each value is
		/// read from the Integrated part of the fresh configuration.
		/// </summary>
		private void ResetOpenAccessConnectionPoolSettings(BackendConfiguration.ConnectionPoolConfiguration connectionPoolConfiguration)
		{
			this.MaxConnectionAge = connectionPoolConfiguration.Integrated.MaxConnectionAge;
			this.MaxIdleConnections = connectionPoolConfiguration.Integrated.MaxIdle;
			this.MinIdleConnections = connectionPoolConfiguration.Integrated.MinIdle;

			this.ConnectRetryCount = connectionPoolConfiguration.Integrated.ConnectRetryCount;
			this.ConnectRetryIntervalMSec = connectionPoolConfiguration.Integrated.ConnectRetryIntervalMSec;

			this.PreparedStatementCacheEnabled = connectionPoolConfiguration.Integrated.PreparedStatementCacheEnabled;
			this.PreparedStatementCacheMax = connectionPoolConfiguration.Integrated.PreparedStatementCacheMax;

			this.TestOnAllocation = connectionPoolConfiguration.Integrated.TestOnAlloc;
			this.TestOnRelease = connectionPoolConfiguration.Integrated.TestOnRelease;
			this.TestWhenIdle = connectionPoolConfiguration.Integrated.TestWhenIdle;
			this.TestOnException = connectionPoolConfiguration.Integrated.TestOnException;
			
			this.TestInterval = connectionPoolConfiguration.Integrated.TestInterval;
		}

		#endregion Private methods
	}

	#endregion ConnectionPoolViewModel
}
