using System;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Telerik.OpenAccess.ProfilerClient;
using Telerik.Windows.Data;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Handles events Information and Exceptions
    /// </summary>
    public class ProfilerEventsManager : ProfilerDataManager
    {
        private EventLogAnalyzer eventLogAnalyzer;

        #region Properties

        /// <summary>
        /// Gets the collected analyzed sql events.
        /// </summary>
        public RadObservableCollection<AnalyzedSqlEventEntry> AnalyzedSQLEvents { get; private set; }

        /// <summary>
        /// Gets the collected profiler alerts.
        /// </summary>
        public RadObservableCollection<IEventAlert> Alerts { get; private set; }

        /// <summary>
        /// Gets the collected profiler Linq events.
        /// </summary>
        public RadObservableCollection<LinqEventEntry> LinqEvents { get; private set; }

        /// <summary>
        /// Gets the collected profiler SQL events.
        /// </summary>
        public RadObservableCollection<SqlEventEntry> SqlEvents { get; private set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this data provider's source is online or not.
        /// </summary>
        public bool IsOnlineType { get; private set; }

        #endregion

        #region Instancing

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilerEventsManager"/> class.
        /// </summary>
        /// <param name="logFilesDirectory">Directory containing log files to process.</param>
        /// <param name="adapterConfiguration">DataAdapter configuration parameters.</param>
        public ProfilerEventsManager(DirectoryInfo logFilesDirectory, ILogDataConfiguration adapterConfiguration)
            : this()
        {
            // Information is created by the parameterless constructor chained through this(), so
            // it already exists when passed here. The analyzer records into that same instance.
            this.eventLogAnalyzer = new EventLogAnalyzer(logFilesDirectory, adapterConfiguration, this.Information);
            // Binds the analyzer to the dispatcher of the constructing thread, so a manager should
            // be created on the UI thread.
            this.eventLogAnalyzer.Dispatcher = Dispatcher.CurrentDispatcher;

            this.IsOnlineType = false;
            this.Information.OnlineMode = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilerEventsManager"/> class.
        /// By default the manager is not started. Start appdomain-local profiler manager.
        /// </summary>
        /// <param name="onlineSourceConfiguration">Application which profiler events to display.</param>
        /// <param name="adapterConfiguration">DataAdapter configuration parameters.</param>
        public ProfilerEventsManager(OnlineSourceConfiguration onlineSourceConfiguration, ILogDataConfiguration adapterConfiguration)
            : this()
        {
            this.eventLogAnalyzer = new EventLogAnalyzer(onlineSourceConfiguration, adapterConfiguration, this.Information);
            this.eventLogAnalyzer.Dispatcher = Dispatcher.CurrentDispatcher;

            this.IsOnlineType = true;
            this.Information.OnlineMode = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilerEventsManager"/> class.
        /// </summary>
        protected ProfilerEventsManager()
        {
            this.SqlEvents = new RadObservableCollection<SqlEventEntry>();
            this.LinqEvents = new RadObservableCollection<LinqEventEntry>();
            this.Alerts = new RadObservableCollection<IEventAlert>();
            this.AnalyzedSQLEvents = new RadObservableCollection<AnalyzedSqlEventEntry>();
            this.Exceptions = new RadObservableCollection<ExceptionInformation>();
            this.Information = new ProfilerInformation();
        }
        #endregion

        #endregion

        #region Static members

        /// <summary>
        /// Gets a value indicating whether successfully connected to a profiler source now.
        /// </summary>
        /// <param name="onlineSourceConfiguration">Profiler source configuration.</param>
        /// <param name="thrownException">The exception which may be set.</param>
        /// <returns>true if connection test successful, otherwise false.</returns>
        public static bool TestConnection(OnlineSourceConfiguration onlineSourceConfiguration, out Exception thrownException)
        {
            // A connection failure is reported through thrownException. In that case dbNames is
            // null and is never enumerated.
            var dbNames = ProfilerEventsManager.GetDatabasesForServer(onlineSourceConfiguration, out thrownException);
            if (thrownException != null)
            {
                return false;
            }

            // With no database name configured, reaching the server is enough to pass.
            if (string.IsNullOrEmpty(onlineSourceConfiguration.DatabaseName))
            {
                return true;
            }

            foreach (var name in dbNames)
            {
                // Database names must match exactly, using case-sensitive ordinal equality.
                if (name == onlineSourceConfiguration.DatabaseName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the list of database names form the try connection.
        /// </summary>
        /// <param name="onlineSourceConfiguration">The online source configuration.</param>
        /// <param name="thrownException">The exception which may be set.</param>
        /// <returns>List of database names</returns>
        public static string[] GetDatabasesForServer(OnlineSourceConfiguration onlineSourceConfiguration, out Exception thrownException)
        {
            try
            {
                thrownException = null;
                string[] dbNames = null;
                // The client is disposed after the names are read, even when GetDatabaseNames
                // throws.
                using (var client = new ClientService(onlineSourceConfiguration.Server, onlineSourceConfiguration.Port))
                {
                    dbNames = client.GetDatabaseNames();
                }
                return dbNames;
            }
            catch (Exception ex)
            {
                // Every exception, including one from the constructor, is returned to the caller
                // instead of thrown.
                thrownException = ex;
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Starts statistics data fetch.
        /// </summary>
        public override void Start()
        {
            this.eventLogAnalyzer.Start();
        }

        /// <summary>
        /// Starts statistics from current time. Data fetch is started and data fetched prior to this call is not registered.
        /// </summary>
        public override void StartNow()
        {
            // The start time is set before Start so that events earlier than now are not
            // registered.
            this.eventLogAnalyzer.StartTime = DateTime.UtcNow;
            this.eventLogAnalyzer.Start();
        }

        /// <summary>
        /// Gets a value indicating whether the data fetch can be started.
        /// </summary>
        public bool CanStart
        {
            get { return this.eventLogAnalyzer.Done; }
        }

        /// <summary>
        /// Gets a value indicating whether the data fetch can be stopped.
        /// </summary>
        public bool CanStop
        {
            get { return !this.eventLogAnalyzer.Done; }
        }

        /// <summary>
        /// Stops data fetch.
        /// </summary>
        public override void Stop()
        {
            // Unlike Pause, Stop also clears every collected collection and the Information
            // counters.
            this.eventLogAnalyzer.Stop();
            this.Reset();
        }

        /// <summary>
        /// Resets all performance counters.
        /// </summary>
        public override void Reset()
        {
            this.SqlEvents.Clear();
            this.LinqEvents.Clear();
            this.AnalyzedSQLEvents.Clear();
            this.Alerts.Clear();
            this.Exceptions.Clear();
            this.Information.Reset();
        }

        /// <summary>
        /// Pauses data fetch.
        /// </summary>
        public override void Pause()
        {
            // Only stops fetching. Collected data is kept so that fetching can continue later.
            this.eventLogAnalyzer.Stop();
        }

        /// <summary>
        /// Updates profiler data.
        /// </summary>
        public override void UpdateProfilerData()
        {
            this.UpdateCollection(this.SqlEvents, this.eventLogAnalyzer.SqlEventQueue);
            this.UpdateCollection(this.AnalyzedSQLEvents, this.eventLogAnalyzer.AnalyzedSqlEventQueue);
            this.UpdateCollection(this.LinqEvents, this.eventLogAnalyzer.LinqEventQueue);
            this.UpdateCollection(this.Alerts, this.eventLogAnalyzer.AlertEventQueue);
            // Exceptions are gathered by Information rather than by the analyzer, so they are
            // drained from there.
            this.UpdateCollection(this.Exceptions, this.Information.Exceptions);
        }
        
        /// <summary>
        /// Suspends collection changed notifications.
        /// </summary>
        public override void SuspendNotifications()
        {
            this.SqlEvents.SuspendNotifications();
            this.AnalyzedSQLEvents.SuspendNotifications();
            this.LinqEvents.SuspendNotifications();
            this.Alerts.SuspendNotifications();
            this.Exceptions.SuspendNotifications();
        }

        /// <summary>
        /// Resumes collection changed notifications.
        /// </summary>
        public override void ResumeNotifications()
        {
            this.SqlEvents.ResumeNotifications();
            this.AnalyzedSQLEvents.ResumeNotifications();
            this.LinqEvents.ResumeNotifications();
            this.Alerts.ResumeNotifications();
            this.Exceptions.ResumeNotifications();
        }

        /// <summary>
        /// Clears collected alerts and reruns the alert analysis rules.
        /// </summary>
        public void RerunAlertAnalysisRules()
        {
            // Both the visible alerts and the pending queue are cleared, so no alerts from the
            // previous run survive.
            this.Alerts.Clear();
            this.eventLogAnalyzer.ClearAlertEventQueue();
            // The rules are registered again before the stored events are re-analysed, so rule
            // state such as sequence counts starts over.
            this.eventLogAnalyzer.RegisterRules();
            this.eventLogAnalyzer.AnalyzeSqlEvents(this.SqlEvents);
            this.eventLogAnalyzer.AnalyzeLinqEvents(this.LinqEvents);
            // Drained directly rather than through UpdateProfilerData, so only alerts are
            // transferred here.
            this.UpdateCollection(this.Alerts, this.eventLogAnalyzer.AlertEventQueue);
        }

        /// <summary>
        /// Saves log files to a single file.
        /// </summary>
        /// <param name="fileName">An output file name.</param>
        /// <returns><c>true</c> if successfully saved, <c>false</c> otherwise.</returns>
        public override bool Save(string fileName)
        {
            if (this.eventLogAnalyzer != null)
            {
                try
                {
                    this.eventLogAnalyzer.SaveTempFilesTo(fileName);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
