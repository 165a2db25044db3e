/*
 * Base for adapters that fill Queue from a worker thread. Start spawns a background thread running
 * the subclass's Run; Stop raises Done, joins that thread and then calls OnStopped. Done is the
 * flag the caller and the worker share, and the online Run loops until it is set. The static
 * factories pick a file adapter when a directory is given and an online adapter otherwise.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter.Adapter
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Fills <see cref="Queue"/> on a worker thread from log files or from a live profiler service.
    /// </summary>
    public abstract partial class DataAdapter<T>
    {
        public const string LogFileExtension = ".oalog";
        public const string MetricsFileExtension = ".oametrics";

        protected readonly ILogDataConfiguration configuration;
        protected readonly ProfilerInformation information;
        private Thread thread;
        /// <summary>
        /// Volatile so the worker sees the write made by Stop; it starts true, so an adapter that
        /// was never started reads as done.
        /// </summary>
        private volatile bool done = true;

        protected DataAdapter(ILogDataConfiguration configuration, ProfilerInformation information)
        {
            this.configuration = configuration;
            this.information = information;
            this.Queue = new ConcurrentQueue<T>();
        }

        public ConcurrentQueue<T> Queue { get; protected set; }

        public bool Done
        {
            get { return this.done; }
            set { this.done = value; }
        }

        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Metrics come from files with the metrics extension, or from the online source polled at
        /// the metrics poll interval, with the running state mirrored into
        /// information.MetricLoaderRunning.
        /// </summary>
        public static DataAdapter<DatabaseMetrics> CreateDatabaseTrafficAdapter(DirectoryInfo directory, OnlineSourceConfiguration sourceInfo, ILogDataConfiguration configuration, ProfilerInformation information)
        {
            Action<bool> running = value => information.MetricLoaderRunning = value;
            if (directory != null)
            {
                return new FileDataAdapter<DatabaseMetrics>(directory, MetricsFileExtension, running, configuration, information);
            }

            return new OnlineDataAdapter<DatabaseMetrics>(sourceInfo, MetricsFileExtension, running, configuration.MetricsPollInterval, (client, last) =>
            {
                var metrics = new System.Collections.Generic.List<DatabaseMetrics>();
                foreach (DatabaseMetrics metric in (System.Collections.IEnumerable)client.GetMetrics(sourceInfo.DatabaseName, last == null ? DateTime.MinValue : last.Timestamp))
                {
                    // Metrics are requested from the last timestamp read, and any that are not
                    // strictly later are dropped, so a boundary metric the service returns again
                    // is not queued twice.
                    if (last == null || metric.Timestamp > last.Timestamp)
                    {
                        metrics.Add(metric);
                    }
                }
                return metrics;
            }, configuration, information);
        }

        /// <summary>
        /// How far the source's clock is ahead of the local one.
        /// </summary>
        protected internal virtual TimeSpan GetServerOffset()
        {
            return TimeSpan.Zero;
        }

        public DateTime GetTimestampWithServerOffset(DateTime timestamp)
        {
            // A source running 5 s ahead turns a timestamp of 12:00:05 into 12:00:00 local time.
            return timestamp.Subtract(GetServerOffset());
        }

        public virtual void Start()
        {
            // Background, so a running adapter does not keep the process alive.
            this.thread = new Thread(Run) { IsBackground = true };
            this.thread.Start();
        }

        /// <summary>
        /// Ends the worker, waits for it and then calls <see cref="OnStopped"/>.
        /// </summary>
        public virtual void Stop()
        {
            Done = true;
            // The thread field is cleared before joining, and the join is skipped when Stop runs
            // on the worker itself, which would otherwise wait for itself forever.
            Thread worker = this.thread;
            this.thread = null;
            if (worker != null && worker != Thread.CurrentThread)
            {
                worker.Join();
            }

            OnStopped();
        }

        public virtual void OnStopped()
        {
        }

        public virtual void SaveTempFilesTo(string filename)
        {
        }

        protected abstract void Run();

        protected static int SetWithCheckPositive(int value)
        {
            // -5 becomes 0; 0 and 7 pass through unchanged.
            return value < 0 ? 0 : value;
        }
    }
}
