/*
 * Coordinates the profiler's main page. It owns one child view model per panel (SQL, analyzed SQL,
 * LINQ, alerts, metrics chart, metrics list, time slider and filter) and connects them to an
 * events manager and a metrics manager that are attached later through SetEventsDataSource and
 * SetMetricsDataSource. Data from those managers reaches collection views whose filter predicates
 * read the slider's zoom range and the filter panel's fields, so every zoom or filter change ends
 * in RefreshUI, which re-evaluates the views. Navigation between panels goes through the CanFocus
 * and Focus methods here, which cache one visibility result per entry until
 * ResetNavigationCommandsCache clears it. Start, pause and stop fan out to both managers and are
 * enabled only while both are attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Data;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;
using System.Linq.Expressions;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Parameterized by the view interface; the parameterless constructor supplies a new
    /// MainPageView.
    /// </summary>
    public class MainPageViewModel : PartViewModel<IMainPageView>
    {
        /// <summary>
        /// Child view models are created eagerly so the constructor can wire their handlers and
        /// delegates before any data source exists.
        /// </summary>
        private TelerikMetricChartViewModel chartViewModel = new TelerikMetricChartViewModel();
        private SliderViewModel sliderViewModel = new SliderViewModel();
        private FilterViewModel filterViewModel = new FilterViewModel();
        private SqlViewModel sqlViewModel = new SqlViewModel();
        private AnalyzedSqlViewModel analyzedSqlViewModel = new AnalyzedSqlViewModel();
        private LinqViewModel linqViewModel = new LinqViewModel();
        private AlertViewModel alertViewModel = new AlertViewModel();
        private MetricsViewModel<TelerikMetricChartViewModel> metricsViewModel = new MetricsViewModel<TelerikMetricChartViewModel>();


        /// <summary>
        /// Panel currently shown in the trace area; while null, IsStackTraceNotAvailable reports
        /// true.
        /// </summary>
        private ITraceDataViewModel selectedTraceDataViewModel;
        /// <summary>
        /// Filled once in the constructor, in the fixed order SQL, LINQ, alerts, analyzed SQL.
        /// </summary>
        private IList<ITraceDataViewModel> traceDataViewModels = new List<ITraceDataViewModel>();        

        /// <summary>
        /// Both managers stay null until their SetXxxDataSource call; most methods do nothing while
        /// they are null, and the session commands need both to be set.
        /// </summary>
        private ProfilerEventsManager profilerEventsManager = null;
        private ProfilerMetricsManager profilerMetricsManager = null;

        /// <summary>
        /// Cache for CanFocusLinqEvent and CanFocusSqlEvent: the last entry asked about and its
        /// computed visibility, cleared by ResetNavigationCommandsCache.
        /// </summary>
        private bool isLinqEventVisible;
        private bool isSQLEventVisible;
        private SqlEventEntry curentSqlEventEntry;
        private LinqEventEntry curentLinqEventEntry;

        public MainPageViewModel()
            : this(new MainPageView()) { }

        /// <summary>
        /// Registers the four trace panels, listens for slider zoom changes, hands each panel the
        /// CanFocus/Focus delegate pairs it uses to jump to entries in other panels, and builds the
        /// relay commands.
        /// </summary>
        public MainPageViewModel(IMainPageView view)
            :base(view)
        {
            traceDataViewModels.Add(this.sqlViewModel);
            traceDataViewModels.Add(this.linqViewModel);
            traceDataViewModels.Add(this.alertViewModel);
            traceDataViewModels.Add(this.analyzedSqlViewModel);
            this.sliderViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SliderViewModel_PropertyChanged);

            // The SQL panel can jump to the related LINQ entry and to the related analyzed SQL
            // entry.
            this.sqlViewModel.SetGoToLinqEventCommandActions(CanFocusLinqEvent, FocusLinqEvent);
            this.sqlViewModel.SetGoToAnalyzedSqlEventCommandActions(CanFocusAnalyzedSqlEvent, FocusAnalyzedSqlEvent);
            // Stack-trace changes are forwarded from the SQL, LINQ and analyzed SQL panels only.
            this.sqlViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TraceViewModel_PropertyChanged);
            
            this.linqViewModel.SetGoToSqlEventCommandActions(CanFocusSqlEvent, FocusSqlEvent);
            this.linqViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TraceViewModel_PropertyChanged);

            this.alertViewModel.SetGoToSqlEventCommandActions(CanFocusSqlEvent, FocusSqlEvent);
            this.alertViewModel.SetGoToLinqEventCommandActions(CanFocusLinqEvent, FocusLinqEvent);
            // The alert panel's rerun request goes through RerunAlertAnalysisRules, which asks the
            // user for confirmation first.
            this.alertViewModel.RerunAlertRulesAction = RerunAlertAnalysisRules;

            this.analyzedSqlViewModel.SetGoToLinqEventCommandActions(CanFocusLinqEvent, FocusLinqEvent);
            this.analyzedSqlViewModel.SetGoToSqlEventCommandActions(CanFocusSqlEvent, FocusSqlEvent);
            this.analyzedSqlViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TraceViewModel_PropertyChanged);
            
            // The CanExecute predicates read live manager state, so they return false until both
            // data sources are attached.
            this.StartCommand = new RelayCommand(StartCommandAction, ShouldEnableStartComand);
            this.StopCommand  = new RelayCommand(StopCommandAction, ShouldEnableStopComand);
            this.PauseCommand = new RelayCommand(PauseCommandAction, ShouldEnablePauseComand);


            this.ToggleFilterCommand = new RelayCommand(ToggleFilter);
            this.ApplyFilterCommand = new RelayCommand(ApplyFilter);
            this.ResetFilterCommand = new RelayCommand(ResetFilter);
        }

        /// <summary>
        /// IsStackTraceNotAvailable is derived from the selected panel's StackTraceFrames, so a
        /// change there must re-raise it for bindings.
        /// </summary>
        private void TraceViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (("StackTraceFrames".Equals(e.PropertyName)))
            {
                this.OnPropertyChanged("IsStackTraceNotAvailable");
            }
        }

        /// <summary>
        /// Only the two zoom bounds matter here; every other slider property change is ignored.
        /// </summary>
        private void SliderViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ("ZoomRangeStartTime" == e.PropertyName || "ZoomRangeEndTime" == e.PropertyName)
            {
                this.OnSliderZoomChanged();
            }
        }

        /// <summary>
        /// Copies the zoom window into the filter's date fields so the filter panel shows the same
        /// range, then refreshes every view so the predicates run against the new range.
        /// </summary>
        internal void OnSliderZoomChanged()
        {
            this.FilterViewModel.StartDateTime = this.SliderViewModel.ZoomRangeStartTime;
            this.FilterViewModel.EndDateTime = this.SliderViewModel.ZoomRangeEndTime;

            RefreshUI();
        }

        /// <summary>
        /// Panels are told an update is starting before the manager suspends notifications and
        /// pulls new data. In metrics mode notifications are left suspended and the panels never
        /// get OnDataUpdated.
        /// </summary>
        internal void UpdateEventsData()
        {
            if (this.profilerEventsManager == null)
            {
                return;
            }

            this.sqlViewModel.View.OnDataUpdating();
            this.analyzedSqlViewModel.View.OnDataUpdating();
            this.linqViewModel.View.OnDataUpdating();
            this.alertViewModel.View.OnDataUpdating();

            this.profilerEventsManager.SuspendNotifications();
            this.profilerEventsManager.UpdateProfilerData();

            // Runs in both modes, so the slider's absolute bounds keep growing while only metrics
            // are shown.
            this.UpdateTimeIntervalFromEventData();

            // Show data only if not in Metrics only mode. We don't want to slow down metric interval display
            if (this.ShowEventsView)
            {
                this.profilerEventsManager.ResumeNotifications();

                this.sqlViewModel.View.OnDataUpdated();
                this.analyzedSqlViewModel.View.OnDataUpdated();
                this.linqViewModel.View.OnDataUpdated();
                this.alertViewModel.View.OnDataUpdated();
            }
        }

        /// <summary>
        /// Same suspend/pull/resume pattern as UpdateEventsData. The metrics list is notified only
        /// in metrics mode, but the chart is updated in every mode.
        /// </summary>
        internal void UpdateMetricsData()
        {
            if (this.profilerMetricsManager == null)
            {
                return;
            }

            this.profilerMetricsManager.SuspendNotifications();
            this.profilerMetricsManager.UpdateProfilerData();
            this.UpdateTimeIntervalFromMetricData();

            if (this.ShowMetricsView)
            {
                this.profilerMetricsManager.ResumeNotifications();
                this.metricsViewModel.OnDataUpdated();
            }

            this.chartViewModel.OnDataUpdated();
        }


        /// <summary>
        /// Each child view model property raises its change notification only when the reference
        /// actually changes.
        /// </summary>
        public TelerikMetricChartViewModel ChartViewModel
        {
            get
            {
                return this.chartViewModel;
            }
            set
            {
                if (this.chartViewModel != value)
                {
                    this.chartViewModel = value;
                    this.OnPropertyChanged("ChartViewModel");
                }
            }
        }

        public SliderViewModel SliderViewModel
        {
            get
            {
                return this.sliderViewModel;
            }
            set
            {
                if (this.sliderViewModel != value)
                {
                    this.sliderViewModel = value;
                    this.OnPropertyChanged("SliderViewModel");
                }
            }
        }

        public FilterViewModel FilterViewModel
        {
            get
            {
                return this.filterViewModel;
            }
            set
            {
                if (this.filterViewModel != value)
                {
                    this.filterViewModel = value;
                    this.OnPropertyChanged("FilterViewModel");
                }
            }
        }

        public SqlViewModel SqlViewModel
        {
            get
            {
                return this.sqlViewModel;
            }
            set
            {
                if (this.sqlViewModel != value)
                {
                    this.sqlViewModel = value;
                    this.OnPropertyChanged("SqlViewModel");
                }
            }
        }

        public AnalyzedSqlViewModel AnalyzedSqlViewModel
        {
            get
            {
                return this.analyzedSqlViewModel;
            }
            set
            {
                if (this.analyzedSqlViewModel != value)
                {
                    this.analyzedSqlViewModel = value;
                    this.OnPropertyChanged("SqlViewModel");
                }
            }
        }

        public LinqViewModel LinqViewModel
        {
            get
            {
                return this.linqViewModel;
            }
            set
            {
                if (this.linqViewModel != value)
                {
                    this.linqViewModel = value;
                    this.OnPropertyChanged("LinqViewModel");
                }
            }
        }

        public AlertViewModel AlertViewModel
        {
            get
            {
                return this.alertViewModel;
            }
            set
            {
                if (this.alertViewModel != value)
                {
                    this.alertViewModel = value;
                    this.OnPropertyChanged("AlertViewModel");
                }
            }
        }

        public MetricsViewModel<TelerikMetricChartViewModel> MetricsViewModel
        {
            get
            {
                return this.metricsViewModel;
            }
            set
            {
                if (this.metricsViewModel != value)
                {
                    this.metricsViewModel = value;
                    this.OnPropertyChanged("MetricsViewModel");
                }
            }
        }

        /// <summary>
        /// Switching panels clears the navigation cache so the next CanFocus query recomputes, and
        /// re-raises IsStackTraceNotAvailable, which depends on the selected panel.
        /// </summary>
        public ITraceDataViewModel SelectedTraceDataViewModel
        {
            get
            {
                return this.selectedTraceDataViewModel;
            }
            set
            {
                if (this.selectedTraceDataViewModel != value)
                {
                    this.selectedTraceDataViewModel = value;

                    this.ResetNavigationCommandsCache();

                    this.OnPropertyChanged("SelectedTraceDataViewModel");
                    this.OnPropertyChanged("IsStackTraceNotAvailable");
                }
            }
        }

        /// <summary>
        /// True when no panel is selected, when its frames are null, or when the sequence is empty;
        /// Count() enumerates the frames on each read.
        /// </summary>
        public bool IsStackTraceNotAvailable
        {
            get
            {
                if (this.SelectedTraceDataViewModel == null)
                {
                    return true;
                }
                if (this.SelectedTraceDataViewModel.StackTraceFrames == null)
                {
                    return true;
                }
                return this.SelectedTraceDataViewModel.StackTraceFrames.Count() == 0;
            }
        }
        public IList<ITraceDataViewModel> TraceDataViewModels
        {
            get
            {
                return this.traceDataViewModels;
            }
        }

        /// <summary>
        /// Both Title and ShortName are empty for this part.
        /// </summary>
        public override string Title
        {
            get { return string.Empty; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        public ICommand ToggleFilterCommand
        {
            get;
            private set;
        }

        public ICommand ApplyFilterCommand
        {
            get;
            private set;
        }

        public ICommand ResetFilterCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Defaults to false, so ShowMetricsView is true until something sets this.
        /// </summary>
        private bool showEventsView;

        /// <summary>
        /// ShowMetricsView is the negation of this flag, so both notifications are raised. The
        /// inverse value is stored as the startup preference.
        /// </summary>
        public bool ShowEventsView
        {
            get { return this.showEventsView; }
            set
            {
                if (this.showEventsView != value)
                {
                    this.showEventsView = value;
                    this.OnPropertyChanged("ShowEventsView");
                    this.OnPropertyChanged("ShowMetricsView");
                    ProfilerSettingsManager.CustomConfiguration.Environment.ShowMetricsViewOnStartup = !value;
                }
            }
        }

        /// <summary>
        /// Has no storage of its own; reading and writing go through ShowEventsView.
        /// </summary>
        public bool ShowMetricsView
        {
            get { return !this.ShowEventsView; }
            set { this.ShowEventsView = !value; }
        }

        /// <summary>
        /// Navigation caches are cleared first because the filter fields feed ShouldShowEvent. With
        /// a null start or end the lifted comparison is false, so the else branch runs.
        /// </summary>
        public void ApplyFilter(object parameter)
        {
            this.ResetNavigationCommandsCache();

            // An inverted range is not applied; the filter fields are reverted to the current zoom
            // window instead.
            if (this.FilterViewModel.StartDateTime > this.FilterViewModel.EndDateTime)
            {
                this.FilterViewModel.StartDateTime = this.SliderViewModel.ZoomRangeStartTime;
                this.FilterViewModel.EndDateTime = this.SliderViewModel.ZoomRangeEndTime;
            }
            else
            {
                // When the slider reports a change, the refresh is left to the zoom handlers and
                // OnSliderZoomChanged. When it reports none, RefreshUI runs here so context and
                // parameter filters still take effect.
                bool isZoomTimespanChanged = this.SliderViewModel.SetZoomTimespan(this.FilterViewModel.StartDateTime, this.FilterViewModel.EndDateTime);
                if (!isZoomTimespanChanged)
                {
                    RefreshUI();
                }
            }
        }

        /// <summary>
        /// Widens the range to the slider's full absolute span and clears the text filters, then
        /// applies through the normal ApplyFilter path.
        /// </summary>
        public void ResetFilter(object parameter)
        {
            this.FilterViewModel.StartDateTime = this.SliderViewModel.AbsoluteStartTime;
            this.FilterViewModel.EndDateTime = this.SliderViewModel.AbsoluteEndTime;
            this.FilterViewModel.ContextId = null;
            this.FilterViewModel.ContextName = null;
            this.FilterViewModel.ParameterValues = null;
            this.ApplyFilter(null);
        }

        /// <summary>
        /// Any Visibility other than Collapsed counts as shown, so the toggle hides the panel.
        /// </summary>
        public void ToggleFilter(object parameter)
        {
            if (this.FilterViewModel.Visible == Visibility.Collapsed)
            {
                this.FilterViewModel.SetVisibility(true);
            }
            else
            {
                this.FilterViewModel.SetVisibility(false);
            }
        }

        /// <summary>
        /// Only ever widens the slider's absolute bounds; null arguments are ignored. For example,
        /// with an absolute start of 10:00 and a new start of 09:55, the start becomes 09:55. The
        /// filter's date fields are seeded only while still null, so a range the user typed is
        /// kept.
        /// </summary>
        public void SetLogDataTimeInterval(DateTime? startTime, DateTime? endTime)
        {
            if (startTime != null)
            {
                if (this.SliderViewModel.AbsoluteStartTime > startTime)
                {
                    this.SliderViewModel.AbsoluteStartTime = (DateTime)startTime;
                    if (this.FilterViewModel.StartDateTime == null)
                    {
                        this.FilterViewModel.StartDateTime = startTime;
                    }
                }
            }

            if (endTime != null)
            {
                if (this.SliderViewModel.AbsoluteEndTime < endTime)
                {
                    this.SliderViewModel.AbsoluteEndTime = (DateTime)endTime;
                    if (this.FilterViewModel.EndDateTime == null)
                    {
                        this.FilterViewModel.EndDateTime = endTime;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first and last element of each collection as its earliest and latest events,
        /// without scanning the rest. Example: SQL first 10:00:05 and LINQ first 10:00:02 give a
        /// start of 10:00:02. With no manager or no events, both stay null and
        /// SetLogDataTimeInterval changes nothing.
        /// </summary>
        public void UpdateTimeIntervalFromEventData()
        {
            DateTime? start = null;
            DateTime? end = null;
            if (this.profilerEventsManager != null)
            {
                SqlEventEntry sqlFirst = this.profilerEventsManager.SqlEvents.FirstOrDefault();
                LinqEventEntry linqFirst = this.profilerEventsManager.LinqEvents.FirstOrDefault();
                if (sqlFirst != null)
                {
                    start = sqlFirst.Timestamp;
                }
                if (linqFirst != null)
                {
                    DateTime linqStart = linqFirst.Timestamp;
                    if (start == null || linqStart < start)
                    {
                        start = linqStart;
                    }
                }

                SqlEventEntry sqlLast = this.profilerEventsManager.SqlEvents.LastOrDefault();
                LinqEventEntry linqLast = this.profilerEventsManager.LinqEvents.LastOrDefault();
                if (sqlLast != null)
                {
                    end = sqlLast.Timestamp;
                }
                if (linqLast != null)
                {
                    DateTime linqEnd = linqLast.Timestamp;
                    if (end == null || linqEnd > end)
                    {
                        end = linqEnd;
                    }
                }
            }

            this.SetLogDataTimeInterval(start, end);
        }

        /// <summary>
        /// Uses elements 0 and count-1 of MetricsData as the time span; an empty list returns
        /// before indexing.
        /// </summary>
        public void UpdateTimeIntervalFromMetricData()
        {
            if (this.profilerMetricsManager == null)
            {
                return;
            }
            int count = this.profilerMetricsManager.MetricsData.Count;
            if (count == 0)
            {
                return;
            }
            ProfilerGenericMetric firstMetric = this.profilerMetricsManager.MetricsData[0];
            ProfilerGenericMetric lastMetric = this.profilerMetricsManager.MetricsData[count - 1];

            this.SetLogDataTimeInterval(firstMetric.Timestamp, lastMetric.Timestamp);
        }

        /// <summary>
        /// The previous manager is stopped before the new one's collections are bound. The field is
        /// assigned last, so until then the update methods still see the old manager.
        /// </summary>
        internal void SetEventsDataSource(ProfilerEventsManager dataManager)
        {
            if (this.profilerEventsManager != null)
            {
                this.profilerEventsManager.Stop();
            }

            // GetDefaultView returns the shared default view of the collection, so the filter set
            // here applies wherever that default view is bound.
            ICollectionView sqlView = CollectionViewSource.GetDefaultView(dataManager.SqlEvents);
            sqlView.Filter = ShouldShowEvent;
            this.SqlViewModel.SqlEventEntries = sqlView;
            this.SqlViewModel.SelectedSqlEventEntry = dataManager.SqlEvents.FirstOrDefault() as SqlEventEntry;

            // The analyzed SQL view gets no filter here, so the zoom and filter fields do not
            // narrow it.
            ICollectionView analyzedSqlView = CollectionViewSource.GetDefaultView(dataManager.AnalyzedSQLEvents);
            this.AnalyzedSqlViewModel.AnalyzedSqlEventEntries = analyzedSqlView;
            this.AnalyzedSqlViewModel.SelectedAnalyzedSqlEventEntry = dataManager.AnalyzedSQLEvents.FirstOrDefault() as AnalyzedSqlEventEntry;

            ICollectionView linqView = CollectionViewSource.GetDefaultView(dataManager.LinqEvents);
            linqView.Filter = ShouldShowEvent;
            this.LinqViewModel.LinqEventEntries = linqView;
            // Each panel starts on its first entry, or on null when the collection is empty.
            this.LinqViewModel.SelectedLinqEventEntry = dataManager.LinqEvents.FirstOrDefault() as LinqEventEntry;

            ICollectionView alertsView = CollectionViewSource.GetDefaultView(dataManager.Alerts);
            alertsView.Filter = ShouldShowAlert;
            this.AlertViewModel.Alerts = alertsView;

            this.profilerEventsManager = dataManager;
        }

        /// <summary>
        /// The chart receives only the manager's CRUD-operations sub-manager, while the metrics
        /// list receives the whole manager.
        /// </summary>
        internal void SetMetricsDataSource(ProfilerMetricsManager dataManager)
        {
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.Stop();
            }

            this.ChartViewModel.SetMetricManager(dataManager.CRUDOperationsMetricManager);

            this.profilerMetricsManager = dataManager;
            this.metricsViewModel.SetDataManager(this.profilerMetricsManager);
        }

        /// <summary>
        /// The filter is reset from the slider's absolute bounds before SliderViewModel.Reset runs,
        /// so it takes the bounds as they were before the slider reset.
        /// </summary>
        public void ResetUI()
        {
            this.sqlViewModel.View.ResetView();
            this.analyzedSqlViewModel.View.ResetView();
            this.linqViewModel.View.ResetView();
            this.alertViewModel.View.ResetView();
            this.FilterViewModel.Reset(this.SliderViewModel.AbsoluteStartTime, this.SliderViewModel.AbsoluteEndTime);

            this.ChartViewModel.ResetData();
            this.SliderViewModel.Reset();
        }

        /// <summary>
        /// Metrics are refreshed first; then each panel re-evaluates its collection view against
        /// the current zoom and filter state.
        /// </summary>
        public void RefreshUI()
        {
            this.RefreshMetricsView();
            this.SqlViewModel.RefreshSqlEventsView();
            this.AnalyzedSqlViewModel.RefreshSqlEventsView();
            this.LinqViewModel.RefreshLinqEventsView();
            this.AlertViewModel.RefreshAlertsView();
        }

        /// <summary>
        /// Skipped while no metrics manager is attached; otherwise both metric views receive the
        /// zoom window.
        /// </summary>
        private void RefreshMetricsView()
        {
            if (this.profilerMetricsManager != null)
            {
                this.ChartViewModel.SetTimeInterval(this.SliderViewModel.ZoomRangeStartTime, this.SliderViewModel.ZoomRangeEndTime);
                this.MetricsViewModel.SetTimeInterval(this.SliderViewModel.ZoomRangeStartTime, this.SliderViewModel.ZoomRangeEndTime);
            }
        }

        /// <summary>
        /// Clears the UI, then the data in whichever managers exist. The managers stay attached, so
        /// new data can still arrive.
        /// </summary>
        public void ClearDataSource()
        {
            this.ResetUI();

            if (this.profilerEventsManager != null)
            {
                this.profilerEventsManager.Reset();
            }
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.Reset();
            }
        }

        /// <summary>
        /// With no SQL and no LINQ events there is nothing to analyze, so no prompt is shown.
        /// Otherwise the rerun happens only if the user confirms.
        /// </summary>
        public void RerunAlertAnalysisRules()
        {
            if (this.profilerEventsManager != null)
            {
                if (this.profilerEventsManager.SqlEvents.Count == 0 && this.profilerEventsManager.LinqEvents.Count == 0)
                {
                    return;
                }
                string msg = "Alert settings have been changed." + Environment.NewLine + "Do you want to analyze the log data again?";
                if (ErrorHelper.ShowConfirmationMessage(msg))
                {
                    this.profilerEventsManager.RerunAlertAnalysisRules();
                }
            }            
        }

        /// <summary>
        /// Reloads settings before initializing the analyzer, notifies the chart settings, then
        /// reapplies the zoom window to the metric views.
        /// </summary>
        public void InitializeMetricsView()
        {
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.InitializeFromSettings();
                this.profilerMetricsManager.InitializeMetricAnalyzer();
                this.MetricsViewModel.OnChartSettingsChanged();
                this.RefreshMetricsView();
            }            
        }

        //
        // Events <--> View filter and data synchronization
        //

        private bool ShouldShowEvent(object item)
        {
            // Predicate for the SQL and LINQ views and for navigation checks. The tests run in
            // order: entry type, zoom window, context id, context name, parameter values. The
            // first failing test hides the entry.
            QueryEventEntry eventEntry = item as QueryEventEntry;
            if(eventEntry == null)
            {
                return false;
            }

            // Both bounds are inclusive: an entry stamped exactly at ZoomRangeEndTime is shown.
            if (eventEntry.Timestamp < this.SliderViewModel.ZoomRangeStartTime || eventEntry.Timestamp > this.SliderViewModel.ZoomRangeEndTime)
            {
                return false;
            }

            string contextIdString = this.FilterViewModel.ContextId;
            if (!string.IsNullOrEmpty(contextIdString))
            {
                int requiredContextId;
                // A filter of "12" shows only entries whose ContextId is 12.
                if (int.TryParse(contextIdString, out requiredContextId))
                {
                    if (eventEntry.ContextId != requiredContextId)
                    {
                        return false;
                    }
                }
                else
                {
                    // A context id filter that is not an integer, such as "x", hides every entry.
                    return false;
                }
            }

            string ContextName = this.FilterViewModel.ContextName;
            if (!string.IsNullOrEmpty(ContextName))
            {
                if (!string.IsNullOrEmpty(eventEntry.ContextName))
                {
                    // Ordinal, case-sensitive substring match; only the filter text is trimmed, so
                    // " Orders " matches a context named "MyOrdersContext".
                    if (!eventEntry.ContextName.Contains(ContextName.Trim()))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(this.FilterViewModel.ParameterValues))
            {
                // A parameter filter hides every LINQ entry and every SQL entry whose Parameters
                // is null.
                SqlEventEntry sqlEventEntry = eventEntry as SqlEventEntry;
                if (sqlEventEntry == null || sqlEventEntry.Parameters == null)
                {
                    return false;
                }

                bool found = false;
                // Semicolon-separated, with empty pieces dropped. "5;abc" matches a parameter
                // whose value is exactly "5" or "abc", but not "ABC" or " abc".
                string[] inputValues = this.FilterViewModel.ParameterValues.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);                
                foreach (SQLParameterInfo parameterInfo in sqlEventEntry.Parameters)
                {
                    // array test is case sensitive
                    if (inputValues.Contains(parameterInfo.Value))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        private bool ShouldShowAlert(object item)
        {
            // Alerts are filtered only by the inclusive zoom window; the context and parameter
            // fields do not apply.
            IEventAlert eventEntry = item as IEventAlert;
            if (eventEntry == null)
            {
                return false;
            }

            if (eventEntry.Timestamp < this.SliderViewModel.ZoomRangeStartTime || eventEntry.Timestamp > this.SliderViewModel.ZoomRangeEndTime)
            {
                return false;
            }
            return true;
        }

        private bool ShouldShowMetric(object item)
        {
            // The same inclusive zoom-window test for DatabaseTraffic items; anything of another
            // type is rejected.
            DatabaseTraffic metricsEntry = item as DatabaseTraffic;
            if (metricsEntry == null)
            {
                return false;
            }

            if (metricsEntry.Timestamp < this.SliderViewModel.ZoomRangeStartTime
                || metricsEntry.Timestamp > this.SliderViewModel.ZoomRangeEndTime)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The cache is keyed by reference. A result stays valid only until
        /// ResetNavigationCommandsCache runs, which ApplyFilter and a panel change both trigger.
        /// Before any query, a null argument returns the initial false.
        /// </summary>
        internal bool CanFocusSqlEvent(SqlEventEntry sqlEvent)
        {
            if (!this.ShowEventsView)
            {
                // no navigation from MetricView
                return false;
            }

            // caching the SqlEventEntry and the visibility result to improve performance. 
            // This is request of CanExecute from RelayCommand. Otherwise the isEventEntryVisible() will be called to many times in metric view!!!
            if (this.curentSqlEventEntry != sqlEvent)
            {
                this.curentSqlEventEntry = sqlEvent;
                var filterDescriptors = this.SqlViewModel.FilterDescriptors;
                // Visible means the entry passes both ShouldShowEvent and every filter descriptor
                // of the SQL panel.
                this.isSQLEventVisible = this.IsEventEntryVisible<SqlEventEntry>(filterDescriptors, sqlEvent);
            }
            return this.isSQLEventVisible;
        }

        /// <summary>
        /// Returns true for any entry, without checking the view mode or any filter.
        /// </summary>
        internal bool CanFocusAnalyzedSqlEvent(SqlEventEntry sqlEvent)
        {
            return true;
        }

        /// <summary>
        /// Mirrors CanFocusSqlEvent, using the LINQ panel's filter descriptors and its own cache
        /// pair.
        /// </summary>
        internal bool CanFocusLinqEvent(LinqEventEntry linqEvent)
        {
            if (!this.ShowEventsView)
            {
                // no navigation from MetricView
                return false;
            }

            // caching the LinqEventEntry and the visibility result to improve performance. 
            if (this.curentLinqEventEntry != linqEvent)
            {
                this.curentLinqEventEntry = linqEvent;
                var filterDescriptors = this.LinqViewModel.FilterDescriptors;
                this.isLinqEventVisible = this.IsEventEntryVisible<LinqEventEntry>(filterDescriptors, linqEvent);
            }
            return this.isLinqEventVisible;
        }

        /// <summary>
        /// ShouldShowEvent runs first. Each descriptor is then built into an expression over a
        /// parameter of type T, compiled and invoked, and the first false result stops the loop. A
        /// null collection means only ShouldShowEvent counts. Compiling on every call is the cost
        /// that the CanFocus caches avoid.
        /// </summary>
        private bool IsEventEntryVisible<T>(FilterDescriptorCollection filterDescriptors, T eventEntry)
        {
            bool isEventVisible = this.ShouldShowEvent(eventEntry);
            if (!isEventVisible)
            {
                return false;
            }

            if (filterDescriptors != null)
            {
                // Get the event type
                ParameterExpression dataItemParameter = System.Linq.Expressions.Expression.Parameter(typeof(T), "eventEntry");

                // Compile each filter descriptor. Note that AND is being used. If you want OR operation gather them and use
                // LogicalFilter<T>.OrElse(params T[] filters) where T is a single filter descriptor defined for the event type.
                foreach (IFilterDescriptor filterDescriptor in filterDescriptors)
                {
                    System.Linq.Expressions.Expression filterExpression = filterDescriptor.CreateFilterExpression(dataItemParameter);
                    var lambda = System.Linq.Expressions.Expression.Lambda<Func<T, bool>>(filterExpression, new ParameterExpression[] { dataItemParameter });
                    Func<T, bool> func = lambda.Compile();

                    // Execute the filter predicate
                    bool result = func(eventEntry);
                    if (!result)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Forces the next CanFocusSqlEvent and CanFocusLinqEvent calls to recompute visibility.
        /// </summary>
        private void ResetNavigationCommandsCache()
        {
            this.curentSqlEventEntry = null;
            this.curentLinqEventEntry = null;
        }

        /// <summary>
        /// A null entry is ignored. The entry is selected before the panel switches, so the
        /// SelectedTraceDataViewModel notifications fire with the target already selected.
        /// </summary>
        internal void FocusSqlEvent(SqlEventEntry sqlEvent)
        {
            if (sqlEvent == null)
            {
                return;
            }
            this.SqlViewModel.SelectedSqlEventEntry = sqlEvent;
            this.SelectedTraceDataViewModel = this.SqlViewModel;
        }

        /// <summary>
        /// Same order as FocusSqlEvent: select the analyzed entry, then switch to its panel.
        /// </summary>
        internal void FocusAnalyzedSqlEvent(AnalyzedSqlEventEntry sqlEvent)
        {
            if (sqlEvent == null)
            {
                return;
            }
            this.AnalyzedSqlViewModel.SelectedAnalyzedSqlEventEntry = sqlEvent;
            this.SelectedTraceDataViewModel = this.AnalyzedSqlViewModel;
        }

        /// <summary>
        /// Same order as FocusSqlEvent: select the LINQ entry, then switch to its panel.
        /// </summary>
        internal void FocusLinqEvent(LinqEventEntry linqEvent)
        {
            if (linqEvent == null)
            {
                return;
            }
            this.LinqViewModel.SelectedLinqEventEntry = linqEvent;
            this.SelectedTraceDataViewModel = this.LinqViewModel;
            
        }

        //
        // Profiling Session
        //

        public ICommand StartCommand
        {
            get;
            private set;
        }

        public ICommand PauseCommand
        {
            get;
            private set;
        }

        public ICommand StopCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Enabled when the events manager can start and is of the online type, and a metrics
        /// manager is attached.
        /// </summary>
        private bool ShouldEnableStartComand(object obj)
        {
            bool isMetric = (this.profilerEventsManager != null && this.profilerEventsManager.CanStart && this.profilerEventsManager.IsOnlineType);
            bool isEvent = (this.profilerMetricsManager != null);
            return isMetric && isEvent;
        }

        /// <summary>
        /// Needs only the events manager's CanStop plus an attached metrics manager; there is no
        /// online-type check.
        /// </summary>
        private bool ShouldEnableStopComand(object obj)
        {
            bool isMetric = (this.profilerEventsManager != null && this.profilerEventsManager.CanStop);
            bool isEvent = (this.profilerMetricsManager != null);
            return isMetric && isEvent;
        }

        /// <summary>
        /// Pause has the same conditions as Stop, plus the online-type check.
        /// </summary>
        private bool ShouldEnablePauseComand(object obj)
        {
            bool isMetric = (this.profilerEventsManager != null && this.profilerEventsManager.CanStop && this.profilerEventsManager.IsOnlineType);
            bool isEvent = (this.profilerMetricsManager != null);
            return isMetric && isEvent;
        }

        /// <summary>
        /// Events are started before metrics; each manager is skipped if absent.
        /// </summary>
        private void StartCommandAction(object obj)
        {
            if (this.profilerEventsManager != null)
            {
                this.profilerEventsManager.StartNow();
            }
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.StartNow();
            }            
        }

        /// <summary>
        /// Both managers are stopped, then the panel views, filter, chart and slider are reset. The
        /// managers' data is not cleared here; ClearDataSource does that.
        /// </summary>
        private void StopCommandAction(object obj)
        {
            if (this.profilerEventsManager != null)
            {
                this.profilerEventsManager.Stop();
            }
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.Stop();
            }

            this.ResetUI();
        }

        /// <summary>
        /// Pauses both managers without touching the UI, unlike Stop.
        /// </summary>
        private void PauseCommandAction(object obj)
        {
            if (this.profilerEventsManager != null)
            {
                this.profilerEventsManager.Pause();
            }
            if (this.profilerMetricsManager != null)
            {
                this.profilerMetricsManager.Pause();
            }
        }
    }
}
