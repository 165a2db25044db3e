using System;
using System.Linq;
using System.Threading;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Class used to coordinate the unit tests workflow.
    /// </summary>
    public class TestStudioProfilerDataManager : ProfilerEventsManager
    {
        /// <summary>
        /// Separate from the base class's analyzer. This class overrides Start, Stop and
        /// UpdateProfilerData to use this one, while the base constructor that builds the other
        /// analyzer is not chained here.
        /// </summary>
        private TestStudioEventLogAnalyzer eventAnalyzer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestStudioProfilerDataManager"/> class. Used only by the unit tests.
        /// </summary>
        /// <param name="onlineSourceConfiguration">Application which profiler events to display.</param>
        /// <param name="logDataConfiguration">DataAdapter configuration parameters.</param>
        public TestStudioProfilerDataManager(OnlineSourceConfiguration onlineSourceConfiguration, ILogDataConfiguration logDataConfiguration)
        {
            // Information already exists at this point, because the protected base constructor
            // runs first.
            this.eventAnalyzer = new TestStudioEventLogAnalyzer(onlineSourceConfiguration, logDataConfiguration, this.Information);
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.ProfilerDataManager.Start"/>
        public override void Start()
        {
            this.eventAnalyzer.StartTime = DateTime.UtcNow;
            this.eventAnalyzer.Start();
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.ProfilerDataManager.Stop"/>
        public override void Stop()
        {
            this.eventAnalyzer.Stop();
        }

        /// <summary>
        /// Wait for the executed SQL statements to be fetched before stopping the profiling.
        /// </summary>
        /// <param name="lastEventTimestamp">The timestamp of the last SQL statement executed prior to unit test execution.</param>
        /// <param name="timeoutMs">Maximum time to wait for the SQL statements to be fetched.</param>
        public void WaitForDataAndStop(DateTime lastEventTimestamp, int timeoutMs)
        {
            if (timeoutMs < 0)
            {
                throw new ArgumentException("Value cannot be negative.", "timeoutMs");
            }

            // The wait is polled in 10 steps. For example, timeoutMs 2000 polls every 200 ms, and
            // 0 polls 10 times without sleeping.
            int sleepTime = timeoutMs / 10;
            for (int i = 0; i < 10; i++)
            {
                this.UpdateProfilerData();

                var lastTs = this.SqlEvents.LastOrDefault();
                // Waiting ends as soon as any event newer than the given timestamp has arrived.
                if (lastTs != null && lastTs.Timestamp > lastEventTimestamp)
                {
                    break;
                }

                Thread.Sleep(sleepTime);
            }

            this.Stop();
            // Trimming happens after Stop, so that nothing fetched later can re-add entries past
            // the cut-off.
            this.RemoveExcessiveEntries(lastEventTimestamp);
        }

        /// <summary>
        /// There might be SQL statements executed between the moment we take a snapshot of current time and 
        /// profiler is stopped. This method removes those extra statements. 
        /// </summary>
        /// <param name="lastEventTimestamp">The timestamp of the last SQL statement executed prior to unit test execution.</param>
        private void RemoveExcessiveEntries(DateTime lastEventTimestamp)
        {
            // Walks back from the newest entry and stops at the first one at or before the
            // timestamp. This assumes SqlEvents are in ascending timestamp order.
            for (int i = SqlEvents.Count - 1; i >= 0; i--)
            {
                if (SqlEvents[i].Timestamp <= lastEventTimestamp)
                {
                    break;
                }

                SqlEvents.RemoveAt(i);
            }
        }

        /// <summary>
        /// Updates the collection of events according to the events queue.
        /// </summary>
        public override void UpdateProfilerData()
        {
            // Only SQL events are transferred. Linq events, alerts and exceptions are not updated
            // by this class.
            this.UpdateCollection(this.SqlEvents, this.eventAnalyzer.SqlEventQueue);
        }
    }
}
