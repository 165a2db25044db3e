/*
 * Edits the runtime settings of a data model's backend configuration in a dialog page, plus the
 * isolation level kept in its connection pool settings. Initialize pulls the ModelSettings out of
 * the session, keeps references to the runtime and connection pool settings, and copies their
 * values into the bindable properties through UpdateViewFromModel. The user then edits those
 * properties, and Finish copies them back through UpdateModelFromView, but only while IsDataValid
 * holds and both settings references are set. The string lists and tooltip objects only feed the
 * view; the lists are built on first read and the tooltips by InitializeTooltips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// Each editable property keeps its own backing field and calls OnPropertyChanged with its name
	/// only when the new value differs, so assigning an equal value sends no notification.
	/// </summary>
	public class RuntimeConfigurationViewModel : PartViewModel<IRuntimeConfigurationView>
	{
		#region Ctor

		/// <summary>
		/// Creates a concrete RuntimeConfigurationView and passes it to the other constructor.
		/// </summary>
		public RuntimeConfigurationViewModel()
			: this(new RuntimeConfigurationView())
		{ 
		}

		/// <summary>
		/// Accepts any IRuntimeConfigurationView, so another view implementation can be supplied;
		/// the view goes straight to the base class.
		/// </summary>
		public RuntimeConfigurationViewModel(IRuntimeConfigurationView view)
			: base(view)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Typed as the CacheReferenceType enum, while CacheReferenceTypeList holds display
		/// strings; the two are separate members and this class does not convert between them.
		/// </summary>
		public CacheReferenceType CacheReferenceType
		{
			get
			{
				return this.cacheReferenceType;
			}
			set
			{
				if (this.cacheReferenceType != value)
				{
					this.cacheReferenceType = value;
					OnPropertyChanged("CacheReferenceType");
				}
			}
		}

		/// <summary>
		/// Returns "Auto", the first entry of CacheReferenceTypeList.
		/// </summary>
		public string DefaultCacheReferenceType
		{
			get
			{
				return "Auto";
			}
		}

		/// <summary>
		/// Built once on first read and then reused, so every read returns the same list instance
		/// with three entries.
		/// </summary>
		public IList<string> CacheReferenceTypeList
		{
			get
			{
				if (this.cacheReferenceTypeList == null)
				{
					this.cacheReferenceTypeList = new List<string>() { "Auto", "Strong", "Weak" };
				}
				return this.cacheReferenceTypeList;
			}
		}

		/// <summary>
		/// Copied from and back to ClassBehavior on the runtime settings; the enum is
		/// DataAccessKind, while the view-facing choices are the strings in ClassBehaviorList.
		/// </summary>
		public DataAccessKind ClassBehavior
		{
			get
			{
				return this.classBehavior;
			}
			set
			{
				if (this.classBehavior != value)
				{
					this.classBehavior = value;
					OnPropertyChanged("ClassBehavior");
				}
			}
		}

		/// <summary>
		/// Returns "Read Write", the second of the four entries in ClassBehaviorList.
		/// </summary>
		public string DefaultClassBehavior
		{
			get
			{
				return "Read Write";
			}
		}

		/// <summary>
		/// Built lazily and cached; the first entry is "Default", which has no item of its own in
		/// the class behavior tooltip.
		/// </summary>
		public IList<string> ClassBehaviorList
		{
			get
			{
				if (this.classBehaviorList == null)
				{
					this.classBehaviorList = new List<string>() { "Default", "Read Write", "Read Only", "Insert Only" };
				}
				return this.classBehaviorList;
			}
		}

		/// <summary>
		/// Copied to and from CompiledQueryCacheSize on the runtime settings with no range check,
		/// so zero or negative numbers pass through as entered.
		/// </summary>
		public int CompiledQueryCacheSize
		{
			get
			{
				return this.compiledQueryCacheSize;
			}
			set
			{
				if (this.compiledQueryCacheSize != value)
				{
					this.compiledQueryCacheSize = value;
					OnPropertyChanged("CompiledQueryCacheSize");
				}
			}
		}

		/// <summary>
		/// Maps to the Concurrency property of the runtime settings, not to a property named
		/// TransactionMode.
		/// </summary>
		public TransactionMode TransactionMode
		{
			get
			{
				return this.transactionMode;
			}
			set
			{
				if (this.transactionMode != value)
				{
					this.transactionMode = value;
					OnPropertyChanged("TransactionMode");
				}
			}
		}

		/// <summary>
		/// Built lazily and cached; its four strings follow the same order as the items of the
		/// transaction mode tooltip.
		/// </summary>
		public IList<String> TransactionModeList
		{
			get
			{
				if (this.transactionModeList == null)
				{
					this.transactionModeList = new List<string>() { "Optimistic", "Pessimistic Explicit", "Pessimistic Locking All", "Pessimistic Locking First" };
				}
				return this.transactionModeList;
			}
		}

		/// <summary>
		/// Unlike the other editable values, this one is read from and written to the connection
		/// pool settings rather than the runtime settings.
		/// </summary>
		public IsolationLevel IsolationLevel
		{
			get
			{
				return this.isolationLevel;
			}
			set
			{
				if (this.isolationLevel != value)
				{
					this.isolationLevel = value;
					OnPropertyChanged("IsolationLevel");
				}
			}
		}

		/// <summary>
		/// Built lazily and cached; its seven strings follow the same order as the items of the
		/// isolation level tooltip.
		/// </summary>
		public IList<String> IsolationLevelList
		{
			get
			{
				if (this.isolationLevelList == null)
				{
					this.isolationLevelList = new List<string>()
                {
                    "Unspecified",
                    "Chaos",
					"Read Uncommitted",
                    "Read Committed",
                    "Repeatable Read",
                    "Serializable",
                    "Snapshot"
                };
				}
				return this.isolationLevelList;
			}
		}

		/// <summary>
		/// Returns "Optimistic", the first entry of TransactionModeList.
		/// </summary>
		public string DefaultTransactionMode
		{
			get
			{
				return "Optimistic";
			}
		}

		/// <summary>
		/// Any string is accepted here; UpdateModelFromView later stores an empty suffix as null.
		/// </summary>
		public string LockSqlSuffix
		{
			get
			{
				return this.lockSqlSuffix;
			}
			set
			{
				if (this.lockSqlSuffix != value)
				{
					this.lockSqlSuffix = value;
					OnPropertyChanged("LockSqlSuffix");
				}
			}
		}

		/// <summary>
		/// Copied to and from LockTimeoutMSec on the runtime settings with no range check.
		/// </summary>
		public int LockTimeoutMSec
		{
			get
			{
				return this.lockTimeoutMSec;
			}
			set
			{
				if (this.lockTimeoutMSec != value)
				{
					this.lockTimeoutMSec = value;
					OnPropertyChanged("LockTimeoutMSec");
				}
			}
		}

		public bool MediumTrust
		{
			get
			{
				return this.mediumTrust;
			}
			set
			{
				if (this.mediumTrust != value)
				{
					this.mediumTrust = value;
					OnPropertyChanged("MediumTrust");
				}
			}
		}

		public bool NullsFirst
		{
			get
			{
				return this.nullsFirst;
			}
			set
			{
				if (this.nullsFirst != value)
				{
					this.nullsFirst = value;
					OnPropertyChanged("NullsFirst");
				}
			}
		}

		public bool ReturnNullForRowNotFound
		{
			get 
			{
				return this.returnNullForRowNotFound;
			}
			set 
			{ 
				if (this.returnNullForRowNotFound != value)
				{
					this.returnNullForRowNotFound = value;
					OnPropertyChanged("ReturnNullForRowNotFound");
				}
			}
		}

		/// <summary>
		/// Changing this value can also overwrite StatementBatchingSize and
		/// StatementBatchingThreshold, so the order in which these three are assigned matters.
		/// </summary>
		public bool StatementBatchingEnabled
		{
			get
			{
				return this.statementBatchingEnabled;
			}
			set
			{
				if (this.statementBatchingEnabled != value)
				{
					this.statementBatchingEnabled = value;
					// Runs before the StatementBatchingEnabled notification, so when batching is
					// turned off the size and threshold notifications are raised first.
					ResetStatementBatchingSettings();
					OnPropertyChanged("StatementBatchingEnabled");
				}
			}
		}

		public bool UseCascadeDelete
		{
			get
			{
				return this.useCascadeDelete;
			}
			set
			{
				if (this.useCascadeDelete != value)
				{
					this.useCascadeDelete = value;
					OnPropertyChanged("UseCascadeDelete");
				}
			}
		}

		public int CommandTimeout
		{
			get
			{
				return this.commandTimeout;
			}
			set
			{
				if (this.commandTimeout != value)
				{
					this.commandTimeout = value;
					OnPropertyChanged("CommandTimeout");
				}
			}
		}

		public bool MultithreadedContext
		{
			get
			{
				return this.multithreadedContext;
			}
			set
			{
				if (this.multithreadedContext != value)
				{
					this.multithreadedContext = value;
					OnPropertyChanged("MultithreadedContext");
				}
			}
		}

		public bool UseUTCForAutoSetValues
		{
			get
			{
				return this.useUTCForAutoSetValues;
			}
			set
			{
				if (this.useUTCForAutoSetValues != value)
				{
					this.useUTCForAutoSetValues = value;
					OnPropertyChanged("UseUTCForAutoSetValues");
				}
			}
		}

		/// <summary>
		/// May be replaced with a default by ResetStatementBatchingSettings whenever
		/// StatementBatchingEnabled changes to false.
		/// </summary>
		public int StatementBatchingThreshold
		{
			get
			{
				return this.statementBatchingThreshold;
			}
			set
			{
				if (this.statementBatchingThreshold != value)
				{
					this.statementBatchingThreshold = value;
					OnPropertyChanged("StatementBatchingThreshold");
				}
			}
		}

		/// <summary>
		/// May be replaced with a default by ResetStatementBatchingSettings whenever
		/// StatementBatchingEnabled changes to false.
		/// </summary>
		public int StatementBatchingSize
		{
			get
			{
				return this.statementBatchingSize;
			}
			set
			{
				if (this.statementBatchingSize != value)
				{
					this.statementBatchingSize = value;
					OnPropertyChanged("StatementBatchingSize");
				}
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Fixed page title; ShortName reuses it.
		/// </summary>
		public override string Title
		{
			get { return "Runtime"; }
		}

		public override string ShortName
		{
			get { return Title; }
		}

		/// <summary>
		/// Stays null until InitializeTooltips runs, like every tooltip property below.
		/// </summary>
		public override TooltipData TooltipData
		{
			get { return this.tooltipData; }
		}

		public TooltipData CacheReferenceTypeDescription
		{
			get { return this.cacheReferenceTypeDescription; }
		}

		public TooltipData ClassBehaviorDescription
		{
			get { return this.classBehaviorDescription; }
		}

		public TooltipData CompiledQueryCacheSizeDescription
		{
			get { return this.compiledQueryCacheSizeDescription; }
		}

		public TooltipData TransactionModeDescription
		{
			get { return this.transactionModeDescription; }
		}

		public TooltipData LockTimeoutMSecDescription
		{
			get { return this.lockTimeoutMSecDescription; }
		}

		public TooltipData LockSQLSuffixDescription
		{
			get { return this.lockSQLSuffixDescription; }
		}

		public TooltipData MediumTrustDescription
		{
			get { return this.mediumTrustDescription; }
		}

		public TooltipData MultithreadedContextDescription
		{
			get { return this.multithreadedContextDescription; }
		}

		/// <summary>
		/// Holds the "Use UTC for DateTime" tooltip, which goes with the UseUTCForAutoSetValues
		/// property.
		/// </summary>
		public TooltipData UseDTCDescription
		{
			get { return this.useDTCDescription; }
		}

		public TooltipData NullsFirstDescription
		{
			get { return this.nullsFirstDescription; }
		}

		public TooltipData ReturnNullDescription
		{
			get { return this.returnNullDescription; }
		}

		public TooltipData UseCascadeDeleteDescription
		{
			get { return this.useCascadeDeleteDescription; }
		}

		public TooltipData IsolationLevelDescription
		{
			get { return this.isolationLevelDescription; }
		}

		public TooltipData StatementBatchingEnabledDescription
		{
			get { return this.statementBatchingEnabledDescription; }
		}

		public TooltipData StatementBatchingThresholdDescription
		{
			get { return this.statementBatchingThresholdDescription; }
		}

		public TooltipData StatementBatchingSizeDescription
		{
			get { return this.statementBatchingSizeDescription; }
		}


		public TooltipData CommandTimeoutDescription
		{
			get { return this.commandTimeoutDescription; }
		}

		/// <summary>
		/// Walks session, ModelSettings, backend configuration, runtime settings and connection
		/// pool settings in turn; the first null stops the walk with an error message and leaves
		/// the properties at their current values.
		/// </summary>
		public override void Initialize(IStoreDataContainer session)
		{
			if (session == null)
			{
				this.ShowError("The dialog session is not initialized.");
				return;
			}
			// Looks the settings up under the key "ModelSettings" and expects an object of type
			// ModelSettings.
			ModelSettings modelSettings = session.GetData<ModelSettings>("ModelSettings");

			if (modelSettings == null)
			{
				this.ShowError("The model settings are not initialized.");
				return;
			}

			// Only BackendConfiguration itself is checked for null; BackendConfigurationSettings
			// is dereferenced without a check.
			BackendConfiguration backendConfiguration = modelSettings.BackendConfigurationSettings.BackendConfiguration;
			if (backendConfiguration == null)
			{
				this.ShowError("The backend configuration settings are not initialized.");
				return;
			}

			// Stored in a field because Finish and UpdateModelFromView write back through it
			// later.
			this.runtimeSettings = backendConfiguration.Runtime;
			if (this.runtimeSettings == null)
			{
				this.ShowError("The runtime settings are not initialized.");
				return;
			}

			// Also stored in a field, since IsolationLevel lives here; a missing pool stops
			// Initialize even when the runtime settings were found.
			this.connectionPoolSettings = backendConfiguration.ConnectionPool;
			if (this.connectionPoolSettings == null)
			{
				this.ShowError("The connection pool settings are not initialized.");
				return;
			}
			// Runs only after both settings fields are set, which UpdateViewFromModel relies on
			// because it reads both without null checks.
			this.UpdateViewFromModel();
		}

		/// <summary>
		/// Writes the edited values back into the settings that Initialize captured; it does
		/// nothing when Initialize stopped early.
		/// </summary>
		public override void Finish()
		{
			// The null checks cover the case where Initialize returned early, since
			// UpdateModelFromView dereferences both fields without checking.
			if (!this.IsDataValid || this.runtimeSettings == null || this.connectionPoolSettings == null)
			{
				return;
			}
			this.UpdateModelFromView();
		}

		/// <summary>
		/// Sets IsDataValid to true with no checks on any property, so the null checks in Finish
		/// decide whether the write-back happens.
		/// </summary>
		public override void Validate()
		{
			this.IsDataValid = true;
		}

		#endregion

		#region Implementation
		/// <summary>
		/// Copies seventeen values, sixteen from the runtime settings and one from the connection
		/// pool settings, through the public setters, so each changed value raises its
		/// notification.
		/// </summary>
		internal virtual void UpdateViewFromModel()
		{
			this.CacheReferenceType = this.runtimeSettings.CacheReferenceType;
			this.ClassBehavior = this.runtimeSettings.ClassBehavior;
			this.CompiledQueryCacheSize = this.runtimeSettings.CompiledQueryCacheSize;
			this.TransactionMode = this.runtimeSettings.Concurrency;
			this.LockTimeoutMSec = this.runtimeSettings.LockTimeoutMSec;
			this.LockSqlSuffix = this.runtimeSettings.LockSqlSuffix;
			this.MediumTrust = this.runtimeSettings.MediumTrust;
			this.MultithreadedContext = this.runtimeSettings.SupportConcurrentThreadsInScope;
			this.UseUTCForAutoSetValues = this.runtimeSettings.UseUTCForAutoSetValues;
			this.NullsFirst = this.runtimeSettings.NullsFirst;
			this.ReturnNullForRowNotFound = this.runtimeSettings.ReturnNullForRowNotFound;
			this.UseCascadeDelete = this.runtimeSettings.AllowCascadeDelete;
			// Must come before the size and threshold lines: if the model holds false and this
			// property was true, the setter resets size and threshold to defaults, and the two
			// following lines then restore the model's own values. In the reverse order the
			// defaults would win.
			this.StatementBatchingEnabled = this.runtimeSettings.StatementBatchingEnabled;
			this.StatementBatchingSize = this.runtimeSettings.StatementBatchingSize;
			this.StatementBatchingThreshold = this.runtimeSettings.StatementBatchingThreshold;
			this.CommandTimeout = this.runtimeSettings.CommandTimeout;
			this.IsolationLevel = this.connectionPoolSettings.IsolationLevel;
		}

		/// <summary>
		/// Mirrors UpdateViewFromModel field by field; here the order does not matter because plain
		/// settings properties are assigned and no setter of this class runs.
		/// </summary>
		internal virtual void UpdateModelFromView()
		{
			this.runtimeSettings.CacheReferenceType = this.CacheReferenceType;
			this.runtimeSettings.ClassBehavior = this.ClassBehavior;
			this.runtimeSettings.CompiledQueryCacheSize = this.CompiledQueryCacheSize;
			this.runtimeSettings.Concurrency = this.TransactionMode;
			this.runtimeSettings.LockTimeoutMSec = this.LockTimeoutMSec;
			// Normalizes the empty suffix, so both "" and null end up as null in the settings,
			// while a suffix such as " " is kept as it is.
			this.runtimeSettings.LockSqlSuffix = string.IsNullOrEmpty(this.LockSqlSuffix) ? null : this.LockSqlSuffix;
			this.runtimeSettings.MediumTrust = this.MediumTrust;
			this.runtimeSettings.SupportConcurrentThreadsInScope = this.MultithreadedContext;
			this.runtimeSettings.UseUTCForAutoSetValues = this.UseUTCForAutoSetValues;
			this.runtimeSettings.NullsFirst = this.NullsFirst;
			this.runtimeSettings.ReturnNullForRowNotFound = this.ReturnNullForRowNotFound;
			this.runtimeSettings.AllowCascadeDelete = this.UseCascadeDelete;
			this.runtimeSettings.StatementBatchingEnabled = this.StatementBatchingEnabled;
			this.runtimeSettings.StatementBatchingThreshold = this.StatementBatchingThreshold;
			this.runtimeSettings.StatementBatchingSize = this.StatementBatchingSize;
			this.runtimeSettings.CommandTimeout = this.CommandTimeout;
			// The only value written to the connection pool settings.
			this.connectionPoolSettings.IsolationLevel = this.IsolationLevel;
		}


		/// <summary>
		/// Fills the page tooltip and every per-setting tooltip; the tooltip properties return null
		/// until this runs. The calls are independent of one another, so their order does not
		/// matter.
		/// </summary>
		internal override void InitializeTooltips()
		{
			this.tooltipData = new TooltipData("Runtime Configuration", "Specifies the runtime configuration settings.");
			this.InitializeCacheReferenceTypeDescription();
			this.InitializeClassBehaviorDescription();
			this.InitializeTransactionModeDescription();
			this.InitializeControlsTooltipData();
			this.InitializeIsolationLevelDescription();
		}

		/// <summary>
		/// Builds the cache reference tooltip with one child item per entry of
		/// CacheReferenceTypeList.
		/// </summary>
		private void InitializeCacheReferenceTypeDescription()
		{
			this.cacheReferenceTypeDescription = new TooltipData("Cache Reference Type", "Specifies the type of the references maintained by the cache of the OpenAccessContext.");
			this.cacheReferenceTypeDescription.Items = new List<TooltipData>()
			{
				new TooltipData("AUTO(default)", "Specifies that references to fetched data are strongly held and references to user instances are weakly held."),
				new TooltipData("STRONG", "Specifies that all references can't be reclaimed."),
				new TooltipData("WEAK", "Specifies that a reference is maintained using a System.WeakReference allowing the garbage collector to reclaim the object.")
			};
		}

		/// <summary>
		/// Builds the class behavior tooltip with items for three of the four entries of
		/// ClassBehaviorList.
		/// </summary>
		private void InitializeClassBehaviorDescription()
		{
			this.classBehaviorDescription = new TooltipData("Class Behavior", "Defines the class behavior - readwrite/readonly/insertonly.");
			this.classBehaviorDescription.Items = new List<TooltipData>()
			{
				new TooltipData("Read Write(default)", "The default setting, it allows every operation(read, insert, delete, update) to be executed against instances of this class."),
				new TooltipData("Read Only", "Objects of this type cannot be inserted, deleted  or changed."),
				new TooltipData("Insert Only", "It allows only insert and read operations for objects of this type.")
			};
		}

		/// <summary>
		/// Builds the transaction mode tooltip with one item per entry of TransactionModeList, in
		/// the same order.
		/// </summary>
		private void InitializeTransactionModeDescription()
		{
			this.transactionModeDescription = new TooltipData("Transaction Mode", "Commit will verify that modified objects have not been updated by another transaction meanwhile.");
			this.transactionModeDescription.Items = new List<TooltipData>()
			{
				new TooltipData("Optimistic(default)", "Concurrency control happens during transaction commit. Transaction conflicts will be detected during Transaction.Commit() and will cause Telerik.OpenAccess.Exceptions.OptimisticVerificationException. Transaction will verify that modified objects have not been updated by another transaction meanwhile. Only available with optimistic transactions."),
				new TooltipData("Pessimistic Explicit", "Concurrency control happens during entire transaction. Transaction conflicts will be detected for all reading/modifying methods and will cause Telerik.OpenAccess.Exceptions.LockNotGrantedException to be thrown. Write locks have to be set explicitly by ITransaction.Lock."),
				new TooltipData("Pessimistic Locking All", "Write locks have to be set explicitly by ITransaction.Lock(). All Objects are write-locked when fetched from the data store. Concurrency control happens during entire transaction. Transaction conflicts will be detected for all reading/modifying methods and will cause Telerik.OpenAccess.Exceptions.LockNotGrantedException to be thrown."),
				new TooltipData("Pessimistic Locking First", "First Object is write-locked when fetched from the data store. Concurrency control happens during entire transaction. Transaction conflicts will be detected for all reading/modifying methods and will cause Telerik.OpenAccess.Exceptions.LockNotGrantedException to be thrown.")
			};
		}

		/// <summary>
		/// Builds the isolation level tooltip with one item per entry of IsolationLevelList, in the
		/// same order.
		/// </summary>
		private void InitializeIsolationLevelDescription()
		{
			this.isolationLevelDescription =  new TooltipData("Isolation Level", "Specifies the transaction locking behavior for the connection.");
			this.isolationLevelDescription.Items = new List<TooltipData>()
			{
				new TooltipData("Unspecified", "A different isolation level than the one specified is being used, but the level cannot be determined."),
				new TooltipData("Chaos", "The pending changes from more highly isolated transactions cannot be overwritten."),
				new TooltipData("Read Uncommitted","The pending changes from more highly isolated transactions cannot be overwritten."),
				new TooltipData("Read Committed", "Shared locks are held while the data is being read to avoid dirty reads, but the data can be changed before the end of the transaction, resulting in non-repeatable reads or phantom data."),
				new TooltipData("Repeatable Read", "Locks are placed on all data that is used in a query, preventing other users from updating the data. Prevents non-repeatable reads but phantom rows are still possible."),
				new TooltipData("Serializable", "A range lock is placed on the System.Data.DataSet, preventing other users from updating or inserting rows into the dataset until the transaction is complete."),
				new TooltipData("Snapshot", "Reduces blocking by storing a version of data that one application can read while another is modifying the same data. Indicates that from one transaction you cannot see changes made in other transactions, even if you re-query.")
			};
		}

		/// <summary>
		/// Creates the plain tooltips that have no child items, one for each remaining setting.
		/// </summary>
		private void InitializeControlsTooltipData()
		{
			this.compiledQueryCacheSizeDescription = new TooltipData("Compiled Query Cache", "Controls the maximum number of queries that are kept in the pre-compiled query cache. The pre-compiled query cache is the one that holds already computed translations from LINQ to the corresponding SQL expressions. This property controls the size of the compiled query cache. The default value is 0, which is internally translated to the default size of 1000. Negative numbers will lead to a size of 1000, too. The only reason to increase the value would be that you have more than 1000 different queries for which you need to store the compiled query information.");
			this.lockTimeoutMSecDescription = new TooltipData("Lock Timeout", "When Telerik Data Access cannot grant a lock to a transaction on a resource because another transaction already owns a conflicting lock on that resource, the first transaction becomes blocked waiting on the resources. The Lock Timeout settings allows Telerik Data Access to set a maximum time that a statement waits on a blocked resources.");
			this.mediumTrustDescription = new TooltipData("Medium Trust", "Controls if medium-trust environments are supported. Under medium trust, some operations cannot be performed and the Telerik Data Access runtime must be made aware of this. This affects things where privileged operations are needed.");
			this.multithreadedContextDescription = new TooltipData("Multithreaded Context", "Controls if the runtime supports concurrent threads within one context. Enabling the support for concurrent threads will turn on additional synchronization which can affect performance.");
			// Stored in useDTCDescription, which UseDTCDescription returns.
			this.useDTCDescription = new TooltipData("Use UTC for DateTime", "Specifies whether to use Coordinated Universal Time format. The default value is False.");
			this.nullsFirstDescription = new TooltipData("Nulls First Sort", "Controls whether the database will use the NULLS FIRST sorting option (when you order by a certain column the position of the records that have null in that column). Not all database servers support this option. (For SQL server it is the default behavior – in oracle nulls are at the end so you have to set it to true to have the same behavior as sql server). ");
			this.returnNullDescription = new TooltipData("Return Null on RowNotFound", "Controls whether null is to be returned when an object references an object that does not exist in the database by foreign key. When false RownNotFoundException is being thrown.");
			this.lockSQLSuffixDescription = new TooltipData("Lock SQL Suffix", "Controls the SQL fragment that is appended for update.");
			this.useCascadeDeleteDescription = new TooltipData("Use Cascade Delete", "When the option is switched ON all constraints between tables part of inheritance hierarchy or multi-table entities will be enabled for cascade deletion. If you change the option an 'Update Database from Model' will be required.");
			this.commandTimeoutDescription = new TooltipData("Command Timeout", "Controls the time in seconds before commands timeout will occur. This setting has effect over all database commands used by Telerik Data Access. The default values is set at 30 seconds");
			this.statementBatchingEnabledDescription = new TooltipData("Enable Statement Batching", "Enables statement batching for INSERT, UPDATE and DELETE operations.");
			this.statementBatchingThresholdDescription = new TooltipData("Batching Threshold", "Maximum similar statements without batching.");
			this.statementBatchingSizeDescription = new TooltipData("Batch Size", "Maximum number of statements per internal batch fragment.");
		}

		/// <summary>
		/// Builds a fresh BackendConfiguration and wraps it in a RuntimeConfiguration only to read
		/// its default batching size and threshold; the new objects are never attached to the
		/// model.
		/// </summary>
		private void ResetStatementBatchingSettings()
		{
			// A new configuration is built on every call, so each reset reads the defaults of a
			// freshly built configuration rather than values the user changed.
			var configuration = new BackendConfiguration();
			BackendConfiguration.RuntimeConfiguration defaultSettings = new BackendConfiguration.RuntimeConfiguration(configuration);
			// Acts only when batching has just become disabled; turning it on keeps the current
			// size and threshold.
			if (!this.StatementBatchingEnabled)
			{
				this.StatementBatchingSize = defaultSettings.StatementBatchingSize;
				this.StatementBatchingThreshold = defaultSettings.StatementBatchingThreshold;
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Backing fields of the editable properties; they keep their type defaults until
		/// Initialize reaches UpdateViewFromModel.
		/// </summary>
		private CacheReferenceType cacheReferenceType;
		private DataAccessKind classBehavior;
		private int compiledQueryCacheSize;
		private TransactionMode transactionMode;
		private IsolationLevel isolationLevel;
		private string lockSqlSuffix;
		private int lockTimeoutMSec;
		private bool mediumTrust;
		private bool nullsFirst;
		private bool multithreadedContext;
		private bool useUTCForAutoSetValues;
		private bool returnNullForRowNotFound;
		private bool useCascadeDelete;
		private bool statementBatchingEnabled;
		private int statementBatchingThreshold;
		private int statementBatchingSize;
		private int commandTimeout;

		/// <summary>
		/// Lazily built caches behind the four choice-list properties; each one stays null until
		/// its property is first read.
		/// </summary>
		private IList<string> classBehaviorList;
		private IList<string> cacheReferenceTypeList;
		private IList<string> transactionModeList;
		private IList<string> isolationLevelList;

		/// <summary>
		/// Set by Initialize and read by UpdateViewFromModel and UpdateModelFromView; Finish writes
		/// nothing back while either one is null.
		/// </summary>
		private BackendConfiguration.RuntimeConfiguration runtimeSettings;
		private BackendConfiguration.ConnectionPoolConfiguration connectionPoolSettings;

		/// <summary>
		/// Tooltip fields, all assigned only inside InitializeTooltips and the helper methods it
		/// calls.
		/// </summary>
		private TooltipData tooltipData;
		private TooltipData cacheReferenceTypeDescription;
		private TooltipData classBehaviorDescription;
		private TooltipData compiledQueryCacheSizeDescription;
		private TooltipData transactionModeDescription;
		private TooltipData lockTimeoutMSecDescription;
		private TooltipData mediumTrustDescription;
		private TooltipData multithreadedContextDescription;
		/// <summary>
		/// Backs UseDTCDescription and holds the UTC tooltip.
		/// </summary>
		private TooltipData useDTCDescription;
		private TooltipData nullsFirstDescription;
		private TooltipData returnNullDescription;
		private TooltipData useCascadeDeleteDescription;
		private TooltipData lockSQLSuffixDescription;
		private TooltipData isolationLevelDescription;
		private TooltipData statementBatchingEnabledDescription;
		private TooltipData statementBatchingThresholdDescription;
		private TooltipData statementBatchingSizeDescription;
		private TooltipData commandTimeoutDescription;

		#endregion
	}
}
