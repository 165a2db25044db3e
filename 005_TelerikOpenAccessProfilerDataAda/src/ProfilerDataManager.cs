using System.Collections.Concurrent;
using Telerik.Windows.Data;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Handles Profiler data Information and Exceptions
    /// </summary>
    public abstract class ProfilerDataManager
    {
        /// <summary>
        /// Gets the information of the source. Provides access to collected performance metrics and profiler information.
        /// </summary>
        public ProfilerInformation Information { get; protected set; }

        /// <summary>
        /// Gets the collected profiler exceptions.
        /// </summary>
        public RadObservableCollection<ExceptionInformation> Exceptions { get; protected set; }

        /// <summary>
        /// Saves the log files to a single file.
        /// </summary>
        /// <param name="fileName">The output file name.</param>
        /// <returns><c>true</c> if successfully saved, <c>false</c> otherwise.</returns>
        public abstract bool Save(string fileName);

        /// <summary>
        /// Starts data fetch only.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Starts statistics from the current time. Data fetch is started and data fetched prior to this call is not registered.
        /// </summary>
        public abstract void StartNow();

        /// <summary>
        /// Pauses data fetch.
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// Stops the data fetch thread and resets all performance counters and information.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Resets all performance counters and information.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Suspends collection changed notifications.
        /// </summary>
        public abstract void SuspendNotifications();

        /// <summary>
        /// Resumes collection changed notifications.
        /// </summary>
        public abstract void ResumeNotifications();

        /// <summary>
        /// Updates profiler data.
        /// </summary>
        public abstract void UpdateProfilerData();

        /// <summary>
        /// Transfers items from concurrent queue to an observable collection.
        /// </summary>
        protected void UpdateCollection<TItem>(RadObservableCollection<TItem> observableCollection, ConcurrentQueue<TItem> concurrentQueue) where TItem : class
        {
            // Drains the queue into the observable collection. This is meant to run on the thread
            // that owns the collection, since each Add raises change notifications.
            if (!concurrentQueue.IsEmpty)
            {
                TItem item;
                // Items enqueued while the loop runs are also moved, because it stops only when
                // TryDequeue fails.
                while (concurrentQueue.TryDequeue(out item))
                {
                    observableCollection.Add(item);
                }
            }
        }
    }
}
