/*
 * Shared status of a profiling run: running flags for the metric and event loaders and analyzers,
 * online mode, and counts of analyzed and missing metrics and events. It also holds a
 * per-connection summary and a concurrent queue of exceptions. Worker threads such as
 * MetricsAnalyzer write these members, and each property setter raises PropertyChanged only when
 * the value actually changes. Reset returns counters and flags to their start values and swaps in
 * a new exception queue.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System.ComponentModel;

    public class ProfilerInformation : INotifyPropertyChanged
    {
        private bool metricLoaderRunning;

        private bool metricAnalyzerRunning;

        private bool eventLoaderRunning;

        private bool eventAnalyzerRunning;

        private bool onlineMode;

        private int analyzedMetrics;

        private int missingMetrics;

        private int analyzedEvents;

        private int missingEvents;

        private ProfilerSummary summary;

        /// <summary>
        /// Workers enqueue ExceptionInformation here from their own threads. Reset replaces the
        /// queue without raising PropertyChanged for Exceptions.
        /// </summary>
        private ConcurrentQueue<ExceptionInformation> exceptions;

        public ProfilerInformation()
        {
            exceptions = new ConcurrentQueue<ExceptionInformation>();
            summary = new ProfilerSummary();
        }

        /// <summary>
        /// A plain property with no change notification. Reset does not touch it, so summary
        /// entries outlive a Reset.
        /// </summary>
        public ProfilerSummary Summary
        {
            get
            {
                return summary;
            }

            set
            {
                summary = value;
            }
        }
        
        public bool MetricLoaderRunning
        {
            get
            {
                return this.metricLoaderRunning;
            }

            set
            {
                // All setters here compare first, so assigning the current value raises no
                // notification.
                if (this.metricLoaderRunning != value)
                {
                    this.metricLoaderRunning = value;
                    OnPropertyChanged("MetricLoaderRunning");
                }
            }
        }

        /// <summary>
        /// MetricsAnalyzer sets this to true when Run starts and to false in its finally block,
        /// also after an exception.
        /// </summary>
        public bool MetricAnalyzerRunning
        {
            get
            {
                return this.metricAnalyzerRunning;
            }

            set
            {
                if (this.metricAnalyzerRunning != value)
                {
                    this.metricAnalyzerRunning = value;
                    OnPropertyChanged("MetricAnalyzerRunning");
                }
            }
        }

        public bool EventLoaderRunning
        {
            get
            {
                return this.eventLoaderRunning;
            }

            set
            {
                if (this.eventLoaderRunning != value)
                {
                    this.eventLoaderRunning = value;
                    OnPropertyChanged("EventLoaderRunning");
                }
            }
        }

        public bool EventAnalyzerRunning
        {
            get
            {
                return this.eventAnalyzerRunning;
            }

            set
            {
                if (this.eventAnalyzerRunning != value)
                {
                    this.eventAnalyzerRunning = value;
                    OnPropertyChanged("EventAnalyzerRunning");
                }
            }
        }

        public bool OnlineMode
        {
            get
            {
                return this.onlineMode;
            }

            set
            {
                if (this.onlineMode != value)
                {
                    this.onlineMode = value;
                    OnPropertyChanged("OnlineMode");
                }
            }
        }

        /// <summary>
        /// MetricsAnalyzer increments this once per accepted sample. The resulting PropertyChanged
        /// is raised on that worker thread, since the handler is invoked synchronously by the
        /// setter.
        /// </summary>
        public int AnalyzedMetrics
        {
            get
            {
                return this.analyzedMetrics;
            }

            set
            {
                if (this.analyzedMetrics != value)
                {
                    this.analyzedMetrics = value;
                    OnPropertyChanged("AnalyzedMetrics");
                }
            }
        }

        public int MissingMetrics
        {
            get
            {
                return this.missingMetrics;
            }

            set
            {
                if (this.missingMetrics != value)
                {
                    this.missingMetrics = value;
                    OnPropertyChanged("MissingMetrics");
                }
            }
        }

        public int AnalyzedEvents
        {
            get
            {
                return this.analyzedEvents;
            }

            set
            {
                if (this.analyzedEvents != value)
                {
                    this.analyzedEvents = value;
                    OnPropertyChanged("AnalyzedEvents");
                }
            }
        }

        public int MissingEvents
        {
            get
            {
                return this.missingEvents;
            }

            set
            {
                if (this.missingEvents != value)
                {
                    this.missingEvents = value;
                    OnPropertyChanged("MissingEvents");
                }
            }
        }

        public ConcurrentQueue<ExceptionInformation> Exceptions
        {
            get { return exceptions; }
        }

        /// <summary>
        /// Each setter call raises a notification only for values that actually change, so a Reset
        /// from the start state raises none.
        /// </summary>
        internal void Reset()
        {
            AnalyzedEvents = 0;
            AnalyzedMetrics = 0;
            EventAnalyzerRunning = false;
            EventLoaderRunning = false;
            MetricAnalyzerRunning = false;
            MetricLoaderRunning = false;
            MissingEvents = 0;
            MissingMetrics = 0;
            OnlineMode = false;
            // Code that kept the old queue keeps its reference, while Exceptions now returns the
            // new, empty queue.
            exceptions = new ConcurrentQueue<ExceptionInformation>();
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
