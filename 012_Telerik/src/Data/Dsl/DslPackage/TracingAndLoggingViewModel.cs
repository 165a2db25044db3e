/*
 * Backs a tracing-and-logging settings page. It copies a backend LoggingConfiguration into
 * bindable properties, lets the view edit them, and writes them back. Initialize finds the
 * configuration through the session's ModelSettings and calls UpdateViewFromModel. Finish calls
 * UpdateModelFromView only when IsDataValid is true and a configuration was found. Setters raise
 * PropertyChanged only on a real change, and most output flags cascade: they recompute
 * EnableLogging, reset file options to defaults, or set store thresholds to default or disabled
 * values. Filename is the only property validated, through both Validate and ValidateProperty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.ComponentModel;

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess;

namespace Telerik.Data.Dsl.DslPackage
{
    public class TracingAndLoggingViewModel : PartViewModel<ITracingAndLoggingView>, IDataErrorInfo
    {

        /// <summary>
        /// Name passed to OnPropertyChanged for Filename and matched case-insensitively in
        /// ValidateProperty, so a change here affects both notification and validation.
        /// </summary>
        public const string FilenamePropertyName = "Filename";

        /// <summary>
        /// Builds a concrete TracingAndLoggingView. The other constructor takes any
        /// ITracingAndLoggingView and hands it to the base class.
        /// </summary>
        public TracingAndLoggingViewModel()
            : this (new TracingAndLoggingView())
        {
        }

		public TracingAndLoggingViewModel(ITracingAndLoggingView view)
            : base(view)
        {
        }

        public LoggingLevel LogLevel
        {
            get { return this.logLevel; }
            set
            {
                // The guard stops PropertyChanged from firing when a binding writes back the same
                // value. The other setters use the same check, so their cascades also run only on
                // a real change.
                if (this.logLevel != value)
                {
                    this.logLevel = value;
                    OnPropertyChanged("LogLevel");
                }
            }
        }


        /// <summary>
        /// Fixed text naming the default entry of LogLevelList. It is not derived from the current
        /// LogLevel.
        /// </summary>
        public string DefaultLogLevel
        {
            get { return "Errors"; }
        }


        public IList<string> LogLevelList
        {
            get {
                // Built on first read and then reused, so every later read returns the same list
                // instance.
                if (this.logLevelList == null)
                {
                    this.logLevelList = new List<string> {"None","Errors","Normal","Verbose","All"};
                }

                return this.logLevelList;
            }
        }

        public string Filename
        {
            get { return this.filename; }
            set
            {

                if (this.filename != value)
                {
                    this.filename = value;
                    OnPropertyChanged(FilenamePropertyName);
                }

            }
        }

        /// <summary>
        /// Acts as a master switch. Turning it off clears every output flag and sets LogLevel to
        /// None. Turning it on enables trace output, so at least one flag backs the switch.
        /// </summary>
        public bool EnableLogging
        {
            get { return this.enableLogging; }
            set
            {
                if (this.enableLogging != value)
                {
                    this.enableLogging = value;
                    OnPropertyChanged("EnableLogging");

                    // ResetLoggingSettings clears the flags one by one. Each setter calls
                    // SetEnableLogging, which writes the field directly and so never re-enters
                    // this setter.
                    if (value == false)
                    {
                        this.ResetLoggingSettings();
                    }
                    else
                    {
                        // If LogEventsToTrace is already true nothing else changes. Otherwise its
                        // setter recomputes enableLogging, which comes out true.
                        LogEventsToTrace = true;
                    }
                }
            }
        }

        public bool LogEventsToConsole
        {
            get { return this.logEventsToConsole; }
            set
            {
                if (this.logEventsToConsole != value)
                {
                    this.logEventsToConsole = value;
                    OnPropertyChanged("LogEventsToConsole");
                    // Recomputes the master flag from all output flags. Enabling any output turns
                    // EnableLogging on, and clearing the last one turns it off.
                    this.SetEnableLogging();
                }
            }
        }

        public bool LogEventsToTrace
        {
            get { return this.logEventsToTrace; }
            set
            {
                if (this.logEventsToTrace != value)
                {
                    this.logEventsToTrace = value;
                    OnPropertyChanged("LogEventsToTrace");
                    this.SetEnableLogging();
                }
            }
        }

        /// <summary>
        /// ShowStackTrace counts as an output in SetEnableLogging, so checking it alone turns
        /// EnableLogging on.
        /// </summary>
        public bool ShowStackTrace
        {
            get { return this.showStackTrace; }
            set
            {
                if (this.showStackTrace != value)
                {
                    this.showStackTrace = value;
                    OnPropertyChanged("ShowStackTrace");
                    this.SetEnableLogging();
                }
            }
        }

        public bool LogEventsToTextFile
        {
            get { return this.logEventsToTextFile; }
            set
            {
                if (this.logEventsToTextFile != value)
                {
                    this.logEventsToTextFile = value;
                    // Runs before this property's event is raised. When this was the last file
                    // option to be cleared, the restored file values are already in place when the
                    // view hears of the change.
                    this.DisableFileSettings(value);
                    OnPropertyChanged("LogEventsToTextFile");
                    this.SetEnableLogging();
                }
            }
        }

        public bool LogEventsToBinaryFile
        {
            get { return this.logEventsToBinaryFile; }
            set
            {
                if (this.logEventsToBinaryFile != value)
                {
                    this.logEventsToBinaryFile = value;
                    DisableFileSettings(value);
                    // Passes !KeepEventsForProfiler as canExecute, so the events threshold changes
                    // only when the profiler option is not already holding it. Example: with
                    // KeepEventsForProfiler false, setting this true makes EventsThreshold 10000.
                    // With it true, EventsThreshold is left as it is.
                    SetEventsData(!KeepEventsForProfiler, value);

                    OnPropertyChanged("LogEventsToBinaryFile");
                    this.SetEnableLogging();
                }
            }
        }

        public bool LogMetricsToBinaryFile
        {
            get { return this.logMetricsToBinaryFile; }
            set
            {
                if (this.logMetricsToBinaryFile != value)
                {
                    this.logMetricsToBinaryFile = value;
                    DisableFileSettings(value);
                    // Same rule for metrics. With KeepMetricsForProfiler false, setting this true
                    // gives MetricsThreshold 3600 and MetricsSnapshot 1000, and clearing it gives
                    // 0 and 0.
                    SetMetricsData(!KeepMetricsForProfiler, value);

                    OnPropertyChanged("LogMetricsToBinaryFile");
                    this.SetEnableLogging();
                }
            }
        }

        public bool KeepEventsForProfiler
        {
            get { return this.keepEventsForProfiler; }
            set
            {
                if (this.keepEventsForProfiler != value)
                {
                    this.keepEventsForProfiler = value;
                    // Mirror of LogEventsToBinaryFile: the threshold changes only while binary
                    // event logging is off. Clearing one of the two options therefore keeps the
                    // threshold while the other still needs it.
                    SetEventsData(!LogEventsToBinaryFile, value);

                    OnPropertyChanged("KeepEventsForProfiler");
                    this.SetEnableLogging();
                }
            }
        }

        public bool KeepMetricsForProfiler
        {
            get { return this.keepMetricsForProfiler; }
            set
            {
                if (this.keepMetricsForProfiler != value)
                {
                    this.keepMetricsForProfiler = value;
                    // Metrics counterpart: the threshold and snapshot change only while binary
                    // metrics logging is off.
                    SetMetricsData(!LogMetricsToBinaryFile, value);
                    
                    OnPropertyChanged("KeepMetricsForProfiler");
                    this.SetEnableLogging();
                }
            }
        }


        public bool AlwaysAppendNewSessions
        {
            get { return this.alwaysAppendNewSessions; }
            set
            {
                if (this.alwaysAppendNewSessions != value)
                {
                    this.alwaysAppendNewSessions = value;
                    OnPropertyChanged("AlwaysAppendNewSessions");
                }
            }
        }

        /// <summary>
        /// Kilobytes, as it is copied to and from the downloader's MaxFileSizeKB.
        /// </summary>
        public int MaxFileSize
        {
            get { return this.maxFileSize; }
            set
            {
                if (this.maxFileSize != value)
                {
                    this.maxFileSize = value;
                    OnPropertyChanged("MaxFileSize");
                }
            }
        }

        public int NumberOfBackups
        {
            get { return this.numberOfBackups; }
            set
            {
                if (this.numberOfBackups != value)
                {
                    this.numberOfBackups = value;
                    OnPropertyChanged("NumberOfBackups");
                }
            }
        }

        /// <summary>
        /// Seconds, matching the downloader's EventPollSeconds. MetricsStoreInterval below maps to
        /// MetricPollSeconds the same way.
        /// </summary>
        public int EventsStoreInterval
        {
            get { return this.eventsStoreInterval; }
            set
            {
                if (this.eventsStoreInterval != value)
                {
                    this.eventsStoreInterval = value;
                    OnPropertyChanged("EventsStoreInterval");
                }
            }
        }

        public int MetricsStoreInterval
        {
            get { return this.metricsStoreInterval; }
            set
            {
                if (this.metricsStoreInterval != value)
                {
                    this.metricsStoreInterval = value;
                    OnPropertyChanged("MetricsStoreInterval");
                }
            }
        }

        /// <summary>
        /// Holds DisabledEventsThresholdValue unless binary event logging or the profiler option is
        /// on. SetEventsData and UpdateViewFromModel change it.
        /// </summary>
        public int EventsThreshold
        {
            get { return this.eventsThreshold; }
            set
            {
                if (this.eventsThreshold != value)
                {
                    this.eventsThreshold = value;
                    OnPropertyChanged("EventsThreshold");
                }
            }
        }

        public int MetricsThreshold
        {
            get { return this.metricsThreshold; }
            set
            {
                if (this.metricsThreshold != value)
                {
                    this.metricsThreshold = value;
                    OnPropertyChanged("MetricsThreshold");
                }
            }
        }

        /// <summary>
        /// Reset together with MetricsThreshold by SetMetricsData, so the two move as a pair.
        /// </summary>
        public int MetricsSnapshot
        {
            get { return this.metricsSnapshot; }
            set
            {
                if (this.metricsSnapshot != value)
                {
                    this.metricsSnapshot = value;
                    OnPropertyChanged("MetricsSnapshot");
                }
            }
        }

        public override string Title
        {
            get { return "Tracing & Logging"; }
        }

        /// <summary>
        /// Reuses the fixed Title text.
        /// </summary>
        public override string ShortName
        {
            get { return Title; }
        }

        /// <summary>
        /// This and the description getters below return objects built by InitializeTooltips, and
        /// are null until it has run.
        /// </summary>
        public override TooltipData TooltipData
        {
            get { return this.tooltipData; }
        }

        public  TooltipData LogLevelDescription
        {
            get { return this.logLevelDescription; }
        }

        public TooltipData FileNameDescription
        {
            get { return this.fileNameDescription; }
        }

        public TooltipData MaxFileSizeDescription
        {
            get { return this.maxFileSizeDescription; }
        }

        public TooltipData MaxNumberBackupFilesDescription
        {
            get { return this.maxNumberBackupFilesDescription; }
        }

        public TooltipData EventsStoreIntervalDescription
        {
            get { return this.eventsStoreIntervalDescription; }
        }

        public TooltipData MetricsStoreIntervalDescription
        {
            get { return this.metricsStoreIntervalDescription; }
        }

        public TooltipData LogToConsoleDescription
        {
            get { return this.logToConsoleDescription; }
        }

        public TooltipData LogToTraceDescription
        {
            get { return this.logToTraceDescription; }
        }

        public TooltipData ShowStackTraceDescription
        {
            get { return this.showStackTraceDescription; }
        }

        public TooltipData EnableLoggingDescription
        {
            get { return this.enableLoggingDescription; }
        }

        public TooltipData EventTextDescription
        {
            get { return this.eventTextDescription; }
        }

        public TooltipData EventsThresholdDescription
        {
            get { return this.eventsThresholdDescription; }
        }

        public TooltipData MetricsThresholdDescription
        {
            get { return this.metricsThresholdDescription; }
        }

        public TooltipData MetricsSnapshotDescription
        {
            get { return this.metricsSnapshotDescription; }
        }

        public TooltipData AlwaysAppendNewSessionsDescription
        {
            get { return this.alwaysAppendNewSessionsDescription; }
        }

        public TooltipData LogEventsToBinaryFileDescription
        {
            get { return this.logEventsToBinaryFileDescription; }
        }

        public TooltipData LogMetricsToBinaryFileDescription
        {
            get { return this.logMetricsToBinaryFileDescription; }
        }

        public TooltipData KeepEventsForProfilerDescription
        {
            get { return this.keepEventsForProfilerDescription; }
        }

        public TooltipData KeepMetricsForProfilerDescription
        {
            get { return this.keepMetricsForProfilerDescription; }
        }

        /// <summary>
        /// Each missing link (session, ModelSettings or backend configuration) shows an error and
        /// returns early. loggingSettings then stays unset, so Finish later writes nothing.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
			if (session == null)
			{
				ShowError("The dialog session is not initialized.");
				return;
			}

            var modelSettings = session.GetData<ModelSettings>("ModelSettings");
            if (modelSettings == null)
            {
                ShowError("The model settings are not initialized.");
                return;
            }

            var backendConfiguration = modelSettings.BackendConfigurationSettings.BackendConfiguration;
            if (backendConfiguration == null)
            {
                ShowError("The backend configuration settings are not initialized.");
                return;
            }

            // UpdateModelFromView later writes the edited values into this loggingSettings object.
            this.loggingSettings = backendConfiguration.Logging;

            this.UpdateViewFromModel();
        }

        /// <summary>
        /// Writes back only when IsDataValid is true (Validate sets it from ValidateFilename) and
        /// Initialize obtained a configuration; otherwise the model is left untouched.
        /// </summary>
        public override void Finish()
        {
            if (this.IsDataValid == false)
                return;

            if (this.loggingSettings == null)
                return;

            this.UpdateModelFromView();
        }

        /// <summary>
        /// Unlike ValidateProperty, this does not clear errorMessage before checking.
        /// </summary>
        public override void Validate()
        {
            this.IsDataValid = this.ValidateFilename();
        }

        /// <summary>
        /// Returns an empty string when valid. Any property other than Filename yields an empty
        /// string, because errorMessage is cleared first and only the Filename check sets it.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            this.errorMessage = string.Empty;

            if (string.Equals(propertyName, FilenamePropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
                this.ValidateFilename();
            }

            return this.errorMessage;
        }

        /// <summary>
        /// Requires loggingSettings to be set. Thresholds are first put to their disabled values.
        /// The flag setters then run and may apply defaults through SetEventsData and
        /// SetMetricsData. Finally the stored capacities replace those defaults when an option that
        /// uses them is on, so model values win.
        /// </summary>
        internal virtual void UpdateViewFromModel()
        {
            this.LogLevel = loggingSettings.LogEvents;
            this.LogEventsToConsole = loggingSettings.LogEventsToSysOut;
            this.LogEventsToTrace = loggingSettings.LogEventsToTrace;
            this.ShowStackTrace = loggingSettings.StackTrace;
            this.EventsThreshold = DisabledEventsThresholdValue;
            this.MetricsThreshold = DisabledMetricsThresholdValue;
            this.MetricsSnapshot = DisabledMetricsSnapshotValue;

            // Without a downloader the file properties keep whatever values they already had.
            var downloader = this.loggingSettings.Downloader;

            if (downloader != null)
            {
                this.Filename = downloader.Filename;
                this.MaxFileSize = downloader.MaxFileSizeKB;
                this.NumberOfBackups = downloader.NumberOfBackups;
                this.EventsStoreInterval = downloader.EventPollSeconds;
                this.MetricsStoreInterval = downloader.MetricPollSeconds;
                this.LogEventsToTextFile = downloader.EventText;
                this.LogEventsToBinaryFile = downloader.EventBinary;
                this.LogMetricsToBinaryFile = downloader.MetricBinary;
                this.AlwaysAppendNewSessions = downloader.Append;
            }

            // These write the profiler fields directly, so the thresholds are not reset here. They
            // must run after the binary flags are loaded, because their rules read
            // LogEventsToBinaryFile and LogMetricsToBinaryFile.
            this.SetProfilerEvents();
            this.SetProfilerMetrics();

            // Example: EventStoreCapacity 5000 with EventBinary true. The setter first sets
            // EventsThreshold to 10000 if KeepEventsForProfiler was still false, then this line
            // replaces it with 5000.
            if (this.LogEventsToBinaryFile || this.KeepEventsForProfiler)
            {
                this.EventsThreshold = loggingSettings.EventStoreCapacity;
            }

            if (this.LogMetricsToBinaryFile || this.KeepMetricsForProfiler)
            {
                this.MetricsThreshold = loggingSettings.MetricStoreCapacity;
                this.MetricsSnapshot = loggingSettings.MetricStoreSnapshotInterval;
            }

            // Final recompute, needed because the profiler fields were set without their setters.
            this.SetEnableLogging();
        }

        /// <summary>
        /// Copies every property back into loggingSettings. Thresholds are written even when no
        /// option uses them, carrying their disabled values.
        /// </summary>
        internal virtual void UpdateModelFromView()
        {
            this.loggingSettings.LogEvents = this.LogLevel;
            this.loggingSettings.LogEventsToSysOut = this.LogEventsToConsole;
            this.loggingSettings.LogEventsToTrace = this.LogEventsToTrace;
            this.loggingSettings.StackTrace = this.ShowStackTrace;
            this.loggingSettings.EventStoreCapacity = this.EventsThreshold;
            this.loggingSettings.MetricStoreCapacity = this.MetricsThreshold;
            this.loggingSettings.MetricStoreSnapshotInterval = this.MetricsSnapshot;

            var downloader = this.loggingSettings.Downloader;

            // File settings are saved only if the configuration has a downloader.
            if (downloader != null)
            {
                downloader.MaxFileSizeKB = this.MaxFileSize;
                downloader.NumberOfBackups = this.NumberOfBackups;
                downloader.EventPollSeconds = this.EventsStoreInterval;
                downloader.MetricPollSeconds = this.MetricsStoreInterval;
                downloader.EventText = this.LogEventsToTextFile;
                // Stores the normalised name, so runs of backslashes are collapsed and an empty
                // name is stored as null.
                downloader.Filename = this.ProcessFilename();
                downloader.EventBinary = this.LogEventsToBinaryFile;
                downloader.MetricBinary = this.LogMetricsToBinaryFile;
                downloader.Append = this.AlwaysAppendNewSessions;
            }
        }

        /// <summary>
        /// Checks the normalised name, and null or empty is accepted. Any character from
        /// Path.GetInvalidPathChars fails, with a message left in errorMessage for ValidateProperty
        /// to return.
        /// </summary>
        internal virtual bool ValidateFilename()
        {
            string filename = this.ProcessFilename();

            if (string.IsNullOrEmpty(filename))
            {
                return true;
            }
            else
            {
                if (filename.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    this.errorMessage = "The filename is invalid.";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The pattern matches two or more backslashes in a row. The replacement is two literal
        /// backslashes, since .NET replacement strings give a backslash no special meaning.
        /// Example: four backslashes between folder and file become two, and a single backslash is
        /// left alone. Null or empty input returns null.
        /// </summary>
        internal string ProcessFilename()
        {
            if (string.IsNullOrEmpty(this.Filename) == false)
            {
                string regexPattern = @"\\\\+";
                string replaceString = @"\\";
                return Regex.Replace(this.Filename, regexPattern, replaceString);
            }

            return null;
        }

        /// <summary>
        /// Builds the page tooltip, then the log level tooltip and the per-control tooltips. Until
        /// this runs, the tooltip getters return null.
        /// </summary>
        internal override void InitializeTooltips()
        {
            this.tooltipData = new TooltipData("Tracing and Logging Configuration",
                "Allows the user to configure the event logging properties, such as specifying the log file name and controlling the amount of logging information to be generated, etc.");

            this.InitializeLogLevelDescriptions();
            this.InitializeControlsTooltipData();
        }

        /// <summary>
        /// canExecute is false when the other option that uses the events store is already on, and
        /// then nothing changes. Otherwise newValue true gives DefaultEventsThresholdValue (10000)
        /// and false gives DisabledEventsThresholdValue (1000).
        /// </summary>
        internal void SetEventsData(bool canExecute, bool newValue)
        {
            if (canExecute)
            {
                if (newValue == false)
                {
                    this.EventsThreshold = DisabledEventsThresholdValue;
                }
                else
                {
                    this.EventsThreshold = DefaultEventsThresholdValue;
                }
            }
        }

        /// <summary>
        /// Same rule as SetEventsData, but sets both threshold and snapshot: true gives 3600 and
        /// 1000, false gives 0 and 0.
        /// </summary>
        internal void SetMetricsData(bool canExecute, bool newValue)
        {
            if (canExecute)
            {
                if (newValue == false)
                {
                    this.MetricsThreshold= DisabledMetricsThresholdValue;
                    this.MetricsSnapshot = DisabledMetricsSnapshotValue;
                }
                else
                {
                    this.MetricsThreshold = DefaultMetricsThresholdValue;
                    this.MetricsSnapshot = DefaultMetricsSnapshotValue;
                }
            }
        }

        /// <summary>
        /// Order matters for the store values. LogMetricsToBinaryFile is cleared while
        /// KeepMetricsForProfiler may still be true, so SetMetricsData may skip. Clearing
        /// KeepMetricsForProfiler next finds binary off and sets metrics to 0 and 0. Events end at
        /// 1000 the same way whenever either option was on. Clearing the last file option also
        /// restores default file settings through DisableFileSettings.
        /// </summary>
        internal void ResetLoggingSettings()
        {
            this.ShowStackTrace = false;
            this.LogEventsToConsole = false;
            this.LogEventsToTrace = false;
            this.LogEventsToTextFile = false;
            this.LogEventsToBinaryFile = false;
            this.LogMetricsToBinaryFile = false;
            this.KeepMetricsForProfiler = false;
            this.KeepEventsForProfiler = false;
            this.LogLevel = LoggingLevel.None;
        }

        /// <summary>
        /// Writes the field rather than the property, so the setter's threshold and EnableLogging
        /// updates are skipped. The event is raised by hand so the view still refreshes.
        /// </summary>
        internal void SetProfilerEvents()
        {
            this.keepEventsForProfiler = this.ShouldKeepEventsForProfiler();
            OnPropertyChanged("KeepEventsForProfiler");
        }

        internal void SetProfilerMetrics()
        {
            this.keepMetricsForProfiler = this.ShouldKeepMetricsForProfiler();
            OnPropertyChanged("KeepMetricsForProfiler");
        }

        /// <summary>
        /// Reads the model's stored capacity, so loggingSettings must be set. Binary event logging
        /// takes precedence and yields false. Otherwise any capacity other than 1000 means the
        /// profiler option was on. Example: EventStoreCapacity 10000 gives true, and 1000 gives
        /// false.
        /// </summary>
        private bool ShouldKeepEventsForProfiler()
        {
            bool keepForProfiler = false;

            if (this.LogEventsToBinaryFile)
            {
                return keepForProfiler;
            }

            if (this.loggingSettings.EventStoreCapacity != DisabledEventsThresholdValue)
            {
                keepForProfiler = true;
            }

            return keepForProfiler;
        }

        /// <summary>
        /// False when binary metrics are on. Otherwise false only for capacity 0 with a snapshot
        /// interval of 1000 or 0, and true for anything else. Example: capacity 0 with interval 500
        /// gives true, and capacity 3600 gives true whatever the interval.
        /// </summary>
        private bool ShouldKeepMetricsForProfiler()
        {
            bool keepForProfiler = false;

            if (this.LogMetricsToBinaryFile)
            {
                return keepForProfiler;
            }

            int metricStoreCapacity = this.loggingSettings.MetricStoreCapacity;
            int snapshotInterval = this.loggingSettings.MetricStoreSnapshotInterval;

            if (metricStoreCapacity == 0)
            {
                if (snapshotInterval == DefaultMetricsSnapshotValue || snapshotInterval == 0)
                {
                    return keepForProfiler;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the Log Level tooltip with one child item for each of the five level names
        /// offered by LogLevelList.
        /// </summary>
        private void InitializeLogLevelDescriptions()
        {
            this.logLevelDescription = new TooltipData("Log Level", "Specifies the amount of logging information to be generated. The event logging levels for the events to log property are as follows:");
            this.logLevelDescription.Items =  new List<TooltipData> { 
                new TooltipData("None", "Logs no events."),
                new TooltipData("Errors", "Logs only serious errors (such as connections timing out). This is the default value."),
                new TooltipData("Normal","Logs the most useful events that do not reduce performance significantly (e.g. SQL executed)."),
                new TooltipData("All","Logs all possible events (this slows down the performance very significantly, could be used while debugging)."),
                new TooltipData("Verbose", "Logs lots of events (this slows down the performance, could be used while debugging).")
        };
        }

        /// <summary>
        /// Each field set here backs one of the description getters. Only tooltipData and
        /// logLevelDescription are built elsewhere.
        /// </summary>
        private void InitializeControlsTooltipData()
        {
            this.fileNameDescription = new TooltipData("File Name", "Specifies the file name for the log output.");
            this.maxFileSizeDescription = new TooltipData("Max File Size (KB)", "Specifies the max size of the log file in KB.");
            this.maxNumberBackupFilesDescription = new TooltipData("Max Number of Backup Files", "The number of old log files that Telerik Data Access keeps on the file system. After that number is exceeded, Telerik Data Access deletes the first log file before creating a new one.");
            this.logToConsoleDescription = new TooltipData("Log to Console", "Specifies whether the logging information is printed to the console or not. Default value is False.");
            this.logToTraceDescription = new TooltipData("Log to Trace", "Specifies whether the logging information will be traced to a TraceListener or not. Default value is False.");
            this.showStackTraceDescription = new TooltipData("Show Stack Trace", "Controls if the logging facilities append stack trace information. Slows down the application performance.");
            this.enableLoggingDescription = new TooltipData("Enable Logging", "Specifies whether the logging functionality is enabled.");
            this.eventTextDescription = new TooltipData("Log Events to Text", "Specifies whether the logging information is written to a text file or not. Default value is False.");
            this.eventsThresholdDescription = new TooltipData("Events Threshold", "Controls the maximum number of log event stored in the ring buffer.");
            this.metricsThresholdDescription = new TooltipData("Metrics Threshold", "Controls the capacity of the metric snapshot store.");
            this.metricsSnapshotDescription = new TooltipData("Metrics Snapshot (msec)", "Controls the interval to perform metric snapshots in milliseconds.");
            this.alwaysAppendNewSessionsDescription = new TooltipData("Always Append New Sessions", "Controls if the output is appended to an existing log file or if overwrite is performed.");
            this.logEventsToBinaryFileDescription = new TooltipData("Log Events to Binary File", "Controls if events should be logged in binary form.");
            this.logMetricsToBinaryFileDescription = new TooltipData("Log Metrics to Binary File", "Controls if metrics should be logged in binary form");
            this.keepEventsForProfilerDescription = new TooltipData("Keep Events for Profiler", "Allows the user to configure the events store.");
            this.keepMetricsForProfilerDescription = new TooltipData("Keep Metrics for Profiler", "Allows the user to configure the metrics store.");
            this.eventsStoreIntervalDescription = new TooltipData("Events Store Interval", "Controls the time in seconds between polls of the event ring buffer.");
            this.metricsStoreIntervalDescription = new TooltipData("Metrics Store Interval", "Controls the time in seconds between polls of the metric snapshot ring buffer.");
        }

        /// <summary>
        /// Writes the field rather than the EnableLogging property, because that setter would reset
        /// or enable flags and re-enter this method. The event is raised on every call, even if the
        /// value did not change.
        /// </summary>
        private void SetEnableLogging()
        {
            this.enableLogging = this.LogEventsToConsole || this.LogEventsToTrace || this.ShowStackTrace || this.LogEventsToTextFile
                                 || this.LogEventsToBinaryFile || this.LogMetricsToBinaryFile || this.KeepEventsForProfiler || this.KeepMetricsForProfiler;
            OnPropertyChanged("EnableLogging");
        }

        /// <summary>
        /// isEnabled is the new value of the option being changed. This acts only when it is false
        /// and no text, binary-events or binary-metrics option remains on. The file properties then
        /// take the defaults of a freshly built LoggingConfiguration's downloader.
        /// </summary>
        private void DisableFileSettings(bool isEnabled)
        {
            if (isEnabled == false && this.LogEventsToBinaryFile == false
                && this.LogEventsToTextFile == false && this.LogMetricsToBinaryFile == false)
            {
                BackendConfiguration backendConfiguration = new BackendConfiguration();
                BackendConfiguration.LoggingConfiguration config = new BackendConfiguration.LoggingConfiguration(backendConfiguration);
                var downloader = config.Downloader;
                this.AlwaysAppendNewSessions = downloader.Append;
                this.Filename = downloader.Filename;
                this.MaxFileSize = downloader.MaxFileSizeKB;
                this.NumberOfBackups = downloader.NumberOfBackups;
                this.EventsStoreInterval = downloader.EventPollSeconds;
                this.MetricsStoreInterval = downloader.MetricPollSeconds;
            }
        }

        private string filename;
        private int maxFileSize;
        private int numberOfBackups;
        private int eventsStoreInterval;
        private int metricsStoreInterval;
        private int eventsThreshold;
        private int metricsThreshold;
        private int metricsSnapshot;
        /// <summary>
        /// Events store capacity used when events are kept versus disabled.
        /// ShouldKeepEventsForProfiler treats any stored value other than the disabled one as
        /// enabled.
        /// </summary>
        public const int DefaultEventsThresholdValue = 10000;
        public const int DisabledEventsThresholdValue = 1000;
        /// <summary>
        /// Metrics capacity and snapshot values used when metrics are kept versus disabled.
        /// ShouldKeepMetricsForProfiler also treats a snapshot of 1000 with capacity 0 as disabled.
        /// </summary>
        public const int DefaultMetricsThresholdValue = 3600;
        public const int DisabledMetricsThresholdValue = 0;
        public const int DefaultMetricsSnapshotValue = 1000;
        public const int DisabledMetricsSnapshotValue = 0;
        /// <summary>
        /// Kept in step with the output flags by SetEnableLogging.
        /// </summary>
        private bool enableLogging;
        private bool logEventsToConsole;
        private bool logEventsToTrace;
        private bool showStackTrace;
        private bool logEventsToTextFile;
        private bool logEventsToBinaryFile;
        private bool logMetricsToBinaryFile;
        private bool keepEventsForProfiler;
        private bool keepMetricsForProfiler;
        private bool alwaysAppendNewSessions;
        /// <summary>
        /// Last Filename validation message. Only ValidateProperty clears it.
        /// </summary>
        private string errorMessage;
        private LoggingLevel logLevel;
        private IList<string> logLevelList;
        /// <summary>
        /// Null until Initialize succeeds. It must be set before UpdateViewFromModel or the
        /// ShouldKeep methods run, and Finish checks it before writing.
        /// </summary>
        private BackendConfiguration.LoggingConfiguration loggingSettings;
        private TooltipData tooltipData;
        private TooltipData logLevelDescription;
        private TooltipData maxFileSizeDescription;
        private TooltipData maxNumberBackupFilesDescription;
        private TooltipData eventsStoreIntervalDescription;
        private TooltipData metricsStoreIntervalDescription;
        private TooltipData logToConsoleDescription;
        private TooltipData logToTraceDescription;
        private TooltipData showStackTraceDescription;
        private TooltipData enableLoggingDescription;
        private TooltipData eventTextDescription;
        private TooltipData fileNameDescription;
        private TooltipData eventsThresholdDescription;
        private TooltipData metricsThresholdDescription;
        private TooltipData metricsSnapshotDescription;
        private TooltipData alwaysAppendNewSessionsDescription;
        private TooltipData logEventsToBinaryFileDescription;
        private TooltipData logMetricsToBinaryFileDescription;
        private TooltipData keepEventsForProfilerDescription;
        private TooltipData keepMetricsForProfilerDescription;
    }
}
