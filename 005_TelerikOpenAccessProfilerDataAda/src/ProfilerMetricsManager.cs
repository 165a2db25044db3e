/*
 * Drives the metrics side of the profiler. A MetricsAnalyzer built from either log files or an
 * online server source is handed the metric managers, and this class copies each manager's Queue
 * into its observable Collection while tracking the overall time range covered. The chart managers
 * come from the configured chart types minus disabled ones, and Start always puts the separate
 * CRUD operations manager first. StartNow, Pause and Stop only move the analyzer's start time or
 * run state. UpdateProfilerData moves queued metrics and exceptions into the bound collections and
 * widens FirstTimestamp and LastTimestamp, raising PropertyChanged when they change.
 */
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.ProfilerClient;
using Telerik.Windows.Data;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class ProfilerMetricsManager : ProfilerDataManager, INotifyPropertyChanged
    {
        #region Fields
        
        /// <summary>
        /// Each public constructor creates this only after the private one has run, so it is still
        /// null while InitializeFromSettings runs.
        /// </summary>
        private MetricsAnalyzer metricsAnalyzer;

        /// <summary>
        /// Covered time range, reset to MaxValue and MinValue so the first metrics seen set both
        /// ends.
        /// </summary>
        private DateTime firstTimestamp;
        private DateTime lastTimestamp;

        /// <summary>
        /// Kept outside MetricManagers, so settings changes never drop it and it is always handed
        /// to the analyzer first.
        /// </summary>
        private ProfilerGenericMetricManager crudOperationsMetricManager;

        #endregion

        #region Properties

        /// <summary>
        /// InitializeFromSettings rebuilds the contents in place, and the list instance stays the
        /// same.
        /// </summary>
        public List<ProfilerGenericMetricManager> MetricManagers { get; private set; }

        /// <summary>
        /// Pause toggles this, Start and StartNow clear it, and Stop leaves it unchanged.
        /// </summary>
        public bool Paused { get; private set; }

        #endregion

        #region Init and Clean

        public ProfilerMetricsManager(DirectoryInfo logFilesDirectory, ILogDataConfiguration adapterConfiguration)
            : this()
        {
            // Information comes from the private constructor, which runs first.
            metricsAnalyzer = new MetricsAnalyzer(logFilesDirectory, adapterConfiguration, Information);
            Information.OnlineMode = false;
        }

        public ProfilerMetricsManager(OnlineSourceConfiguration onlineSourceConfiguration, ILogDataConfiguration adapterConfiguration)
            : this()
        {
            metricsAnalyzer = new MetricsAnalyzer(onlineSourceConfiguration, adapterConfiguration, Information);
            Information.OnlineMode = true;
        }

        private ProfilerMetricsManager()
        {
            Paused = false;

            FirstTimestamp = DateTime.MaxValue;
            LastTimestamp = DateTime.MinValue;

            crudOperationsMetricManager = new CRUDOperationsMetricData().GetMetricManager();

            MetricManagers = new List<ProfilerGenericMetricManager>();

            Exceptions = new RadObservableCollection<ExceptionInformation>();
            Information = new ProfilerInformation();

            // Throws when the metrics view configuration is null, so construction fails as well.
            InitializeFromSettings();
        }

        public void InitializeFromSettings()
        {
            MetricsViewConfiguration config = ProfilerSettingsManager.CustomConfiguration.MetricsViewConfiguration;
            if (config == null)
                throw new InvalidOperationException("The configuration of the Metrics View is null.");

            // A null disabled list means every available chart type is enabled.
            List<string> disabledCharts = config.DisabledCharts != null ? config.DisabledCharts : new List<string>();

            List<ProfilerGenericMetricManager> newManagers = new List<ProfilerGenericMetricManager>();
            IList<Type> availableChartTypes = MetricsViewConfiguration.AvailableChartTypes;
            
            MetricDataBase metricDataBase;
            ProfilerGenericMetricManager metricManager;
            foreach (Type type in availableChartTypes)
            {
                // The match is on the full type name, exact and case-sensitive.
                if (disabledCharts.Contains(type.FullName))
                    continue;

                // Each chart type must derive from MetricDataBase and have a public parameterless
                // constructor, or this throws.
                metricDataBase = (MetricDataBase)Activator.CreateInstance(type);
                metricManager = metricDataBase.MetricManager;
                if (metricManager != null)
                    newManagers.Add(metricManager);
            }

            ProfilerGenericMetricManager newMetricManager;
            {
                // Update or add:
                List<ProfilerGenericMetricManager> oldManagers = new List<ProfilerGenericMetricManager>(MetricManagers);
                // The copy is taken before Clear so that existing managers and their collected
                // data can be reused.
                MetricManagers.Clear();

                foreach (ProfilerGenericMetricManager newManager in newManagers)
                {
                    string managerName = newManager.Name;
                    // An existing manager with the same Name is kept instead of the new one, and
                    // managers of now-disabled charts are dropped. For example, old [A, B] and new
                    // [B, C] give [old B, new C].
                    newMetricManager = oldManagers.FirstOrDefault(m => string.CompareOrdinal(m.Name, managerName) == 0);
                    if (newMetricManager != null)
                        MetricManagers.Add(newMetricManager);
                    else
                        MetricManagers.Add(newManager);
                }
            }
        }

        /// <summary>
        /// True only when the server answers and either no database name is set or the name appears
        /// exactly in the server's list. Connection errors come back through thrownException.
        /// </summary>
        public static bool TestConnection(OnlineSourceConfiguration onlineSourceConfiguration, out Exception thrownException)
        {
            string[] databases = GetDatabasesForServer(onlineSourceConfiguration, out thrownException);

            if (thrownException != null)
                return false;

            if (string.IsNullOrEmpty(onlineSourceConfiguration.DatabaseName))
                return true;

            foreach (string name in databases)
            {
                if (name == onlineSourceConfiguration.DatabaseName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Any exception while connecting or listing is caught and passed out through
        /// thrownException, with a null result.
        /// </summary>
        public static string[] GetDatabasesForServer(OnlineSourceConfiguration onlineSourceConfiguration, out Exception thrownException)
        {
            try
            {
                thrownException = null;

                string[] names = null;
                // The client is disposed as soon as the names are read.
                using (ClientService clientService = new ClientService(onlineSourceConfiguration.Server, onlineSourceConfiguration.Port))
                    names = clientService.GetDatabaseNames();

                return names;
            }
            catch (Exception exc)
            {
                thrownException = exc;
                return null;
            }
        }

        /// <summary>
        /// Start calls this each time, so changes from InitializeFromSettings reach the analyzer on
        /// the next Start.
        /// </summary>
        public void InitializeMetricAnalyzer()
        {
            List<ProfilerGenericMetricManager> metricManagers = new List<ProfilerGenericMetricManager>();
            metricManagers.Add(crudOperationsMetricManager);
            metricManagers.AddRange(MetricManagers);

            metricsAnalyzer.InitializeChartDataList(metricManagers);
        }

        #endregion

        #region Control Methods

        public override void Start()
        {
            InitializeMetricAnalyzer();
            metricsAnalyzer.Start();
            Paused = false;
        }

        /// <summary>
        /// Unlike Start, this keeps the analyzer's existing manager list and sets its start time to
        /// the current UTC time.
        /// </summary>
        public override void StartNow()
        {
            DateTime endTime = DateTime.UtcNow;

            metricsAnalyzer.StartTime = endTime;
            metricsAnalyzer.Start();
            Paused = false;
        }

        public override void Stop()
        {
            metricsAnalyzer.Stop();

            // Stopping also clears all collected data, the exceptions and the time range.
            Reset();
        }

        public override void Reset()
        {
            this.Exceptions.Clear();
            Information.Reset();
            FirstTimestamp = DateTime.MaxValue;
            LastTimestamp = DateTime.MinValue;
            CRUDOperationsMetricManager.Reset();
            foreach (ProfilerGenericMetricManager metricManager in MetricManagers)
                metricManager.Reset();
        }

        /// <summary>
        /// The CRUD collection is left out here, because UpdateProfilerData suspends it around its
        /// own copy.
        /// </summary>
        public override void SuspendNotifications()
        {
            foreach (ProfilerGenericMetricManager metricManager in MetricManagers)
                metricManager.Collection.SuspendNotifications();

            Exceptions.SuspendNotifications();
        }

        public override void ResumeNotifications()
        {
            foreach (ProfilerGenericMetricManager metricManager in MetricManagers)
                metricManager.Collection.ResumeNotifications();

            Exceptions.ResumeNotifications();
        }

        public override void Pause()
        {
            // Works as a toggle: one call stops the analyzer, and the next restarts it from the
            // current UTC time.
            if (!Paused)
            {
                metricsAnalyzer.Stop();
            }
            else
            {
                metricsAnalyzer.StartTime = DateTime.UtcNow;
                metricsAnalyzer.Start();
            }

            Paused = !Paused;
        }

        public override void UpdateProfilerData()
        {
            // Notifications of the CRUD collection are held during the copy and resumed right
            // after it.
            CRUDOperationsMetricManager.Collection.SuspendNotifications();
            UpdateDataFromMetricsManager(CRUDOperationsMetricManager);
            CRUDOperationsMetricManager.Collection.ResumeNotifications();
           
            foreach (ProfilerGenericMetricManager metricManager in MetricManagers)
                UpdateDataFromMetricsManager(metricManager);

            // Exceptions gathered in Information are copied into the bound Exceptions collection.
            UpdateCollection<ExceptionInformation>(Exceptions, Information.Exceptions);
        }

        private void UpdateDataFromMetricsManager(ProfilerGenericMetricManager manager)
        {
            if (manager == null)
                return;

            UpdateCollection<ProfilerGenericMetric>(manager.Collection, manager.Queue);

            // The first and last items are taken as the earliest and latest, so the collection is
            // expected to be in time order.
            UpdateTimeInterval(manager.Collection.FirstOrDefault(), manager.Collection.LastOrDefault());
        }

        internal void UpdateTimeInterval(ProfilerGenericMetric firstMetric, ProfilerGenericMetric lastMetric)
        {
            // The range only widens. For example, 10:00 to 10:05 with metrics from 09:58 to 10:03
            // becomes 09:58 to 10:05.
            if (firstMetric != null && FirstTimestamp > firstMetric.Timestamp)
                FirstTimestamp = firstMetric.Timestamp;

            if (lastMetric != null && LastTimestamp < lastMetric.Timestamp)
                LastTimestamp = lastMetric.Timestamp;
        }

        #endregion

        #region Properties

        public DateTime FirstTimestamp
        {
            get
            {
                return firstTimestamp;
            }
            set
            {
                // PropertyChanged is raised only on a real change.
                if (firstTimestamp != value)
                {
                    firstTimestamp = value;
                    OnPropertyChanged("FirstTimestamp");
                }
            }
        }

        public DateTime LastTimestamp
        {
            get
            {
                return lastTimestamp;
            }
            set
            {
                if (lastTimestamp != value)
                {
                    lastTimestamp = value;
                    OnPropertyChanged("LastTimestamp");
                }
            }
        }

        public ProfilerGenericMetricManager CRUDOperationsMetricManager
        {
            get { return crudOperationsMetricManager; }
        }

        /// <summary>
        /// Exposes only the CRUD collection; the per-chart data is reached through MetricManagers.
        /// </summary>
        public RadObservableCollection<ProfilerGenericMetric> MetricsData { get { return CRUDOperationsMetricManager.Collection; } }

        #endregion
        
        #region INotifyPropertyChanged Members

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so that it cannot become null between the check and the
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Returns false when there is no analyzer or when copying the temporary files throws, and
        /// the exception is discarded.
        /// </summary>
        public override bool Save(string fileName)
        {
            if (metricsAnalyzer != null)
            {
                try
                {
                    metricsAnalyzer.SaveTempFilesTo(fileName);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }
    }
}
