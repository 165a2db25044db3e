/*
 * Configures one chart of up to five series and holds its data. Each series has a name, a
 * description and a value source: either a function over a DatabaseMetrics sample or a slot index
 * read from it, optionally as a difference to the previous sample. MetricsAnalyzer reads these
 * settings and enqueues computed points into Queue from its worker thread. Collection is a
 * separate observable list, and Reset starts a new queue and empties the collection.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using Telerik.OpenAccess.Diagnostics;
    using Telerik.Windows.Data;

    public class ProfilerGenericMetricManager
    {
        public ProfilerGenericMetricManager()
        {
            Queue = new ConcurrentQueue<ProfilerGenericMetric>();
            Collection = new RadObservableCollection<ProfilerGenericMetric>();
        }

        public string Name
        {
            get;
            set;
        }

        public int MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Filled concurrently by the analyzer thread. Reset replaces the instance rather than
        /// draining it, so readers must fetch Queue again after a Reset.
        /// </summary>
        public ConcurrentQueue<ProfilerGenericMetric> Queue
        {
            get;
            private set;
        }

        public RadObservableCollection<ProfilerGenericMetric> Collection
        {
            get;
            private set;
        }

        public string Series1Name
        {
            get;
            set;
        }

        public string Series1Description
        {
            get;
            set;
        }

        /// <summary>
        /// Applies only to the slot source: the value becomes this sample's slot value minus the
        /// previous accepted sample's. It is ignored when Series1Func is set.
        /// </summary>
        public bool Series1Delta
        {
            get;
            set;
        }

        /// <summary>
        /// Index passed to the DatabaseMetrics indexer; when it is null and no function is set, the
        /// series has no source.
        /// </summary>
        public int? Series1Slot
        {
            get;
            set;
        }

        /// <summary>
        /// When set, it alone decides the value and overrides both Series1Slot and Series1Delta.
        /// </summary>
        public System.Func<DatabaseMetrics, int> Series1Func
        {
            get;
            set;
        }

        /// <summary>
        /// The Series2 to Series5 groups follow the same rules as Series1.
        /// </summary>
        public string Series2Name
        {
            get;
            set;
        }

        public string Series2Description
        {
            get;
            set;
        }

        public bool Series2Delta
        {
            get;
            set;
        }

        public int? Series2Slot
        {
            get;
            set;
        }

        public System.Func<DatabaseMetrics, int> Series2Func
        {
            get;
            set;
        }

        public string Series3Name
        {
            get;
            set;
        }

        public string Series3Description
        {
            get;
            set;
        }

        public bool Series3Delta
        {
            get;
            set;
        }

        public int? Series3Slot
        {
            get;
            set;
        }

        public System.Func<DatabaseMetrics, int> Series3Func
        {
            get;
            set;
        }

        public string Series4Name
        {
            get;
            set;
        }

        public string Series4Description
        {
            get;
            set;
        }

        public bool Series4Delta
        {
            get;
            set;
        }

        public int? Series4Slot
        {
            get;
            set;
        }

        public System.Func<DatabaseMetrics, int> Series4Func
        {
            get;
            set;
        }

        public string Series5Name
        {
            get;
            set;
        }

        public string Series5Description
        {
            get;
            set;
        }

        public bool Series5Delta
        {
            get;
            set;
        }

        public int? Series5Slot
        {
            get;
            set;
        }

        public System.Func<DatabaseMetrics, int> Series5Func
        {
            get;
            set;
        }

        /// <summary>
        /// Replaces Queue and clears Collection in place, so bindings to Collection stay attached.
        /// </summary>
        internal void Reset()
        {
            this.Queue = new ConcurrentQueue<ProfilerGenericMetric>();
            this.Collection.Clear();
        }
    }
}
