/*
 * Drives the profiler's main window: it loads trace data from either a log directory or a live
 * connection, builds a matching pair of events and metrics managers, hands them to the main page
 * view model and polls that page on a timer. Both managers feed one merged statistics object and
 * one merged exception list, from which the status text and the warning and error counts are
 * derived. Loading a source stops the timer, tears down the previous managers, records the source
 * in the persisted history and restarts the timer with the configured refresh interval. Commands
 * are created lazily, and the navigation commands follow the page's selected trace item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Profiler.NavigationHelpers;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Telerik.Windows.Data;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Specialized;

namespace Telerik.OpenAccess.Profiler
{
    public class MainWindowViewModel : ContainerViewModelBase<IContainerView>
    {
        /// <summary>
        /// The parameterless constructor creates its own main window as the view.
        /// </summary>
        public MainWindowViewModel()
            : this(new MainWindow())
        {
        }

        /// <summary>
        /// Merged statistics shown by the window; Statistics_PropertyChanged copies each changed
        /// value from either manager into this one object.
        /// </summary>
        ProfilerInformation statistics = new ProfilerInformation();
        /// <summary>
        /// Exceptions from both managers, combined in arrival order; Exceptions_CollectionChanged
        /// appends to it and ExceptionStatus counts it.
        /// </summary>
        ObservableCollection<ExceptionInformation> exceptions = new ObservableCollection<ExceptionInformation>();

        /// <summary>
        /// Polls the main page for new events and metrics; it is created without an interval and
        /// only runs after StartTimer.
        /// </summary>
        DispatcherTimer timer;

        public MainWindowViewModel(IContainerView view)
            : base(view)
        {
            timer = new DispatcherTimer();
            timer.Tick += new EventHandler(TimerTick);
        }

        internal void StartTimer(int interval)
        {
            // The interval is in milliseconds: this TimeSpan constructor takes days, hours,
            // minutes, seconds and milliseconds, so 500 gives a half-second tick.
            timer.Interval = new TimeSpan(0, 0, 0, 0, interval);
            timer.Start();
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Ticks do nothing until RegisterViews has made the main page the current view model.
            MainPageViewModel currentViewModel = this.CurrentViewModel as MainPageViewModel;

            if (currentViewModel != null)
            {
                currentViewModel.UpdateEventsData();
                currentViewModel.UpdateMetricsData();
            }
        }

        public void OnStartup(string fileName)
        {
            // With no argument, the last folder or connection from the saved history may be
            // reopened, depending on the settings.
            if (string.IsNullOrEmpty(fileName))
            {
                this.LoadLastSourceFromHistory();
            }
            else
            {
                // A directory argument is used as is, and a file path is reduced to its folder, so
                // passing a log file loads the folder that contains it.
                var path = Directory.Exists(fileName) ? fileName : Path.GetDirectoryName(fileName);

                if (Directory.Exists(path))
                {
                    this.LoadDataFromDirectory(new DirectoryInfo(path));
                }
                else
                {
                    var message = string.Format("Directory '{0}' does not exist. No data will be loaded.", path);
                    ErrorHelper.ShowErrorMessage(message);
                }
            }

            var currentViewModel = this.CurrentViewModel as MainPageViewModel;

            if (currentViewModel != null)
            {
                // The page opens on the events view unless the setting asks for the metrics view
                // first.
                currentViewModel.ShowEventsView = !ProfilerSettingsManager.CustomConfiguration.Environment.ShowMetricsViewOnStartup;
            }
        }

        private void LoadLastSourceFromHistory()
        {
            var environmentConfig = ProfilerSettingsManager.CustomConfiguration.Environment;
            // Nothing is loaded unless reopening is enabled; the second flag chooses between the
            // newest folder and the newest live connection.
            if (environmentConfig.OpenLastSourceOnStartup)
            {
                if (environmentConfig.LoadFileAsLastSource)
                {
                    // FirstOrDefault yields null on an empty history, Directory.Exists returns
                    // false for it, and nothing is loaded.
                    var lastPath = environmentConfig.LogFilesHistory.FirstOrDefault();
                    if (Directory.Exists(lastPath))
                    {
                        this.LoadDataFromDirectory(new DirectoryInfo(lastPath));
                    }
                }
                else
                {
                    // A null entry from an empty history makes LoadDataFromOnlineSource return at
                    // once.
                    var lastOnlineSource = environmentConfig.LiveConnectionsHistory.FirstOrDefault();
                    this.LoadDataFromOnlineSource(lastOnlineSource);
                }
            }
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            IList<IViewModelRegistration> registrations = new List<IViewModelRegistration>();

            // Only one page is registered, and it becomes the current view model here; every cast
            // to MainPageViewModel in this class depends on this having run.
            ViewModelRegistration<MainPageViewModel> mainPage = new ViewModelRegistration<MainPageViewModel>();
            CurrentViewModel = mainPage.ViewModelInstance;

            registrations.Add(mainPage);

            return registrations;
        }

        IPartViewModel currentViewModel;
        public IPartViewModel CurrentViewModel
        {
            get
            {
                return this.currentViewModel;
            }
            set
            {
                // Assigning the same instance again does nothing, so the handler is never attached
                // twice to one page.
                if (this.currentViewModel != value)
                {
                    if (this.currentViewModel != null)
                    {
                        // The previous page is unhooked so its changes no longer rewire the
                        // navigation commands.
                        this.currentViewModel.PropertyChanged -= this.CurrentViewModel_PropertyChanged;
                    }

                    this.currentViewModel = value;

                    this.currentViewModel.PropertyChanged += this.CurrentViewModel_PropertyChanged;

                    this.OnPropertyChanged("CurrentViewModel");
                }
            }
        }

        private void CurrentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the selected trace item matters: the navigation commands are
            // swapped for the ones belonging to the newly selected item.
            if (e.PropertyName == "SelectedTraceDataViewModel")
            {
                MainPageViewModel mainViewModel = this.currentViewModel as MainPageViewModel;
                if (mainViewModel != null && mainViewModel.SelectedTraceDataViewModel != null)
                {
                    // Disabling runs before the swap, so it turns off the previous item's
                    // commands; enabling after the swap turns on the new ones. A null selection
                    // leaves the old commands as they are.
                    this.DisableNavigationCommands();
                    this.GoToSqlCommand = mainViewModel.SelectedTraceDataViewModel.GoToSqlEventCommand;
                    this.GoToLinqCommand = mainViewModel.SelectedTraceDataViewModel.GoToLinqEventCommand;
                    this.EnableNavigationCommands();
                }
            }
        }

        /// <summary>
        /// Both helpers skip a null command, which is what the setters store when handed a command
        /// of another type.
        /// </summary>
        private void DisableNavigationCommands()
        {
            if (this.goToSqlCommand != null)
            {
                this.goToSqlCommand.IsEnabled = false;
            }
            if (this.goToLinqCommand != null)
            {
                this.goToLinqCommand.IsEnabled = false;
            }
        }

        private void EnableNavigationCommands()
        {
            if (this.goToSqlCommand != null)
            {
                this.goToSqlCommand.IsEnabled = true;
            }
            if (this.goToLinqCommand != null)
            {
                this.goToLinqCommand.IsEnabled = true;
            }
        }
        #region ICommands

        /// <summary>
        /// Backing fields for the lazily created commands; each getter builds its command on first
        /// access and returns that same instance afterwards.
        /// </summary>
        ICommand openFileCommand;
        ICommand saveCommand;
        ICommand saveAsCommand;
        ICommand editSettingsCommand;
        ICommand viewRawDataCommand;
        ICommand viewMetricsCommand;
        ICommand connectCommand;
        ICommand clearCommand;
        /// <summary>
        /// The two navigation commands are not built here but taken from the selected trace item;
        /// their concrete type is kept so IsEnabled can be set on them.
        /// </summary>
        NavigateToTraceItemCommand<SqlEventEntry> goToSqlCommand;
        NavigateToTraceItemCommand<LinqEventEntry> goToLinqCommand;
        ICommand aboutCommand;
        ICommand showExceptionsCommand;
        ICommand showSummaryCommand;

        public ICommand OpenFileCommand
        {
            get
            {
                if (this.openFileCommand == null)
                {
                    this.openFileCommand = new RelayCommand(OpenFileAction);
                }
                return this.openFileCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (this.saveCommand == null)
                {
                    // Save and Save As share CanSave, so both are available only during a
                    // stoppable live session with temporary-file saving enabled.
                    this.saveCommand = new RelayCommand(SaveAction, CanSave);
                }
                return this.saveCommand;
            }
        }

        public ICommand SaveAsCommand
        {
            get
            {
                if (this.saveAsCommand == null)
                {
                    this.saveAsCommand = new RelayCommand(SaveAsAction, CanSave);
                }
                return this.saveAsCommand;
            }
        }

        public ICommand EditSettingsCommand
        {
            get
            {
                if (this.editSettingsCommand == null)
                {
                    this.editSettingsCommand = new RelayCommand(EditSettingsAction);
                }
                return this.editSettingsCommand;
            }
        }

        public ICommand ViewRawDataCommand
        {
            get
            {
                if (this.viewRawDataCommand == null)
                {
                    // Raw data exists only for a log directory, so this stays disabled for live
                    // connections and before anything is loaded.
                    this.viewRawDataCommand = new RelayCommand(ViewRawDataAction, o => this.logFileDirectory != null);
                }
                return this.viewRawDataCommand;
            }
        }

        public ICommand ViewMetricsCommand
        {
            get
            {
                if (this.viewMetricsCommand == null)
                {
                    // Enabled once either kind of source, a directory or a live connection, has
                    // been loaded.
                    this.viewMetricsCommand = new RelayCommand(ViewMetricsAction, o => this.logFileDirectory != null || this.onlineSource != null);
                }
                return this.viewMetricsCommand;
            }
        }

        public ICommand ConnectCommand
        {
            get
            {
                if (this.connectCommand == null)
                {
                    this.connectCommand = new RelayCommand(ConnectAction);
                }
                return this.connectCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (this.clearCommand == null)
                {
                    this.clearCommand = new RelayCommand(ClearAction);
                }
                return this.clearCommand;
            }
        }

        public ICommand GoToSqlCommand
        {
            get
            {
                return this.goToSqlCommand;
            }
            set
            {
                // The as cast stores null for any command that is not a SQL navigation command,
                // and listeners are notified either way.
                this.goToSqlCommand = value as NavigateToTraceItemCommand<SqlEventEntry>;
                this.OnPropertyChanged("GoToSqlCommand");
            }
        }

        public ICommand GoToLinqCommand
        {
            get
            {
                return this.goToLinqCommand;
            }
            set
            {
                this.goToLinqCommand = value as NavigateToTraceItemCommand<LinqEventEntry>;
                this.OnPropertyChanged("GoToLinqCommand");
            }
        }

        public ICommand StartCommand
        {
            get
            {
                // The playback and filter commands belong to the main page; each of these getters
                // returns null until RegisterViews has set that page.
                MainPageViewModel mainViewModel = this.currentViewModel as MainPageViewModel;
                if (mainViewModel != null)
                {
                    return mainViewModel.StartCommand;
                }

                return null;
            }
        }

        public ICommand PauseCommand
        {
            get
            {
                MainPageViewModel mainViewModel = this.currentViewModel as MainPageViewModel;
                if (mainViewModel != null)
                {
                    return mainViewModel.PauseCommand;
                }

                return null;
            }
        }

        public ICommand StopCommand
        {
            get
            {
                MainPageViewModel mainViewModel = this.currentViewModel as MainPageViewModel;
                if (mainViewModel != null)
                {
                    return mainViewModel.StopCommand;
                }

                return null;
            }
        }

        public ICommand ToggleFilterCommand
        {
            get
            {
                MainPageViewModel mainViewModel = this.currentViewModel as MainPageViewModel;
                if (mainViewModel != null)
                {
                    return mainViewModel.ToggleFilterCommand;
                }

                return null;
            }
        }

        public ICommand AboutCommand
        {
            get
            {
                if (this.aboutCommand == null)
                {
                    this.aboutCommand = new RelayCommand(p =>
                    {
                        AboutDialog aboutView = new AboutDialog();
                        aboutView.Owner = this.View as Window;
                        aboutView.ShowDialog();
                    });
                }
                return this.aboutCommand;
            }
        }

        public ICommand ShowExceptionsCommand
        {
            get
            {
                if (this.showExceptionsCommand == null)
                {
                    this.showExceptionsCommand = new RelayCommand(p =>
                    {
                        // The dialog is given the merged list from both managers, and
                        // ExceptionStatus is raised after it closes so the status and counts are
                        // recalculated.
                        ExceptionsDialogViewModel exceptionsViewModel = new ExceptionsDialogViewModel();
                        exceptionsViewModel.SetDialogSettings(exceptions);
                        exceptionsViewModel.View.Owner = this.View as Window;
                        exceptionsViewModel.View.ShowDialog();
                        this.OnPropertyChanged("ExceptionStatus");
                    });
                }
                return this.showExceptionsCommand;
            }
        }

        public ICommand ShowSummaryCommand
        {
            get
            {
                if (this.showSummaryCommand == null)
                {
                    this.showSummaryCommand = new RelayCommand(p =>
                    {
                        SummaryViewModel summaryViewModel = new SummaryViewModel();
                        // The summary comes from the events manager, which InitializeDataManagers
                        // also hands to the metrics manager, so it covers both.
                        summaryViewModel.SetSummaryData(this.eventsManager.Information.Summary);
                        summaryViewModel.View.Owner = this.View as Window;
                        summaryViewModel.View.ShowDialog();
                    },
                    p => this.eventsManager != null && this.eventsManager.Information != null);
                }
                return this.showSummaryCommand;
            }
        }
        #endregion
        #region Saving data

        /// <summary>
        /// File name of the last save in which every present manager succeeded; plain Save reuses
        /// it without asking.
        /// </summary>
        string saveFileName;

        private void SaveAsAction(object p)
        {
            // A cancelled dialog saves nothing.
            SaveFileDialog saveFileDialog = GetSaveFileDialod();

            var result = saveFileDialog.ShowDialog();

            if (result == true && result != null)
            {
                this.SaveTempFilesToDirectory(saveFileDialog.FileName);
            }
        }

        private void SaveAction(object p)
        {
            var fileName = this.saveFileName;

            // Without a remembered name the user is asked; if the dialog is cancelled the name
            // stays empty and SaveTempFilesToDirectory returns without saving.
            if (string.IsNullOrEmpty(fileName))
            {
                SaveFileDialog saveFileDialog = GetSaveFileDialod();
                var result = saveFileDialog.ShowDialog();

                if (result == true && result != null)
                {
                    fileName = saveFileDialog.FileName;
                }
            }

            this.SaveTempFilesToDirectory(fileName);
        }

        private SaveFileDialog GetSaveFileDialod()
        {
            // AddExtension is off, so the chosen name reaches the managers' Save without an
            // appended extension. The suggested name is the current time as year-month-day, an
            // underscore, then the hour without a leading zero and the minutes, hyphen-separated.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                CheckPathExists = true,
                CheckFileExists = false,
                AddExtension = false,
                Filter = "Telerik Data Access Log files (*.oalog)|*.oalog|OpenAccess Metric files (*.oametrics)|*.oametrics",
                Title = "Save As",
                FileName = string.Format("{0:yyyy-MM-dd_H-mm}", DateTime.Now)
            };

            return saveFileDialog;
        }

        #endregion
        #region Loading data

        DirectoryInfo logFileDirectory;
        ProfilerEventsManager eventsManager;
        ProfilerMetricsManager metricsManager;

        private void OpenFileAction(object p)
        {
            DirectoryInfo projectDirectory = null;
            // A non-empty string parameter is taken as a directory path; otherwise the user picks
            // a folder through the file dialog.
            string directory = p as string;
            if (!string.IsNullOrEmpty(directory))
            {
                if (Directory.Exists(directory))
                {
                    projectDirectory = new DirectoryInfo(directory);
                }
                else
                {
                    // After the warning projectDirectory stays null, so the load call below
                    // returns without changing anything.
                    ErrorHelper.ShowWarningMessage(string.Format("The '{0}' directory does not exist.", directory));
                }
            }
            else
            {
                // This trick is needed to select a directory instead of a file (since the OpenFileDialog class does not allow selection of directories)
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    CheckPathExists = true,
                    CheckFileExists = false,
                    Multiselect = false,
                    Title = "Choose directory"
                };

                if (openFileDialog.ShowDialog(this.View as Window) == true)
                {
                    // The folder is taken from whichever file was picked; a cancelled dialog
                    // leaves it null.
                    projectDirectory = new FileInfo(openFileDialog.FileName).Directory;
                }
            }

            this.LoadDataFromDirectory(projectDirectory);
        }

        private void LoadDataFromDirectory(DirectoryInfo directory)
        {
            // A null directory means nothing was chosen, and the current source stays loaded.
            if (directory == null)
            {
                return;
            }

            // IsBusy is cleared on success, and also after the error message if loading throws.
            this.IsBusy = true;

            // Switching to file mode clears the live source, which changes Title and the
            // can-execute results of ViewRawData and ViewMetrics.
            this.logFileDirectory = directory;
            this.onlineSource = null;

            // The folder is added to history before loading, so it is recorded even if loading
            // throws.
            this.AddFolderToHistory(logFileDirectory.FullName);

            this.OnPropertyChanged("Title");

            try
            {
                // The timer stays stopped if creating the managers throws, and restarts with the
                // log-file refresh interval only after the new managers are wired to the page.
                this.timer.Stop();
                var configuration = ProfilerSettingsManager.CustomConfiguration.LogFileData;

                ProfilerEventsManager eventsDataManager = new ProfilerEventsManager(this.logFileDirectory, configuration);
                ProfilerMetricsManager metricsDataManager = new ProfilerMetricsManager(this.logFileDirectory, configuration);

                this.InitializeDataManagers(eventsDataManager, metricsDataManager);
                this.StartTimer(configuration.RefreshInterval);

                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format("An exception of type {0} has occurred.", ex.GetType().ToString()); ;
                var innerMessage = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowCustomMessage(exceptionMessage, innerMessage, this.View as Window);
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Saving applies only to a live session: the events manager must be online and still
        /// stoppable, and the live settings must enable temporary-file saving. A missing live
        /// configuration disables it.
        /// </summary>
        private bool CanSave(object param)
        {
            var configuration = ProfilerSettingsManager.CustomConfiguration.LiveData;

            if (configuration == null)
            {
                return false;
            }
            if (this.eventsManager == null || !this.eventsManager.IsOnlineType || !this.eventsManager.CanStop)
            {
                return false;
            }

            return configuration.SaveTempFile;
        }

        private void SaveTempFilesToDirectory(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // A missing manager counts as saved, so when only one manager is present its result
            // alone decides.
            bool eventsSaved = true;
            bool metricsSaved = true;

            if (this.eventsManager != null)
            {
                eventsSaved = this.eventsManager.Save(fileName);
            }

            if (this.metricsManager != null)
            {
                metricsSaved = this.metricsManager.Save(fileName);
            }

            // A partial failure forgets the name, so the next Save asks again instead of reusing
            // it.
            if (eventsSaved && metricsSaved)
            {
                this.saveFileName = fileName;
            }
            else
            {
                this.saveFileName = null;
            }
        }

        private void InitializeDataManagers(ProfilerEventsManager eventsDataManager, ProfilerMetricsManager metricsDataManager)
        {
            // If the current page is not the main page nothing happens, and the new managers are
            // neither started nor kept.
            var mainViewModel = this.CurrentViewModel as MainPageViewModel;
            if (mainViewModel != null)
            {
                // The old managers are stopped and unhooked first so their late updates cannot
                // reach the fresh statistics and exception list.
                if (this.eventsManager != null)
                {
                    this.eventsManager.Stop();
                    this.eventsManager.Information.PropertyChanged -= this.Statistics_PropertyChanged;
                    this.eventsManager.Exceptions.CollectionChanged -= this.Exceptions_CollectionChanged;

                }
                if (this.metricsManager != null)
                {
                    this.metricsManager.Stop();
                    this.metricsManager.Information.PropertyChanged -= this.Statistics_PropertyChanged;
                    this.metricsManager.Exceptions.CollectionChanged -= this.Exceptions_CollectionChanged;
                }

                this.Statistics = new ProfilerInformation();

                // The merged exceptions are cleared in place rather than replaced, since this one
                // instance is what the exceptions dialog is given.
                this.exceptions.Clear();

                mainViewModel.ResetUI();

                this.eventsManager = eventsDataManager;
                this.metricsManager = metricsDataManager;
                // The summary dialog reads the events manager's summary, so the metrics are counted there too.
                this.metricsManager.Information.Summary = this.eventsManager.Information.Summary;

                // Handlers are attached before Start so updates raised once the managers run reach
                // this view model.
                this.eventsManager.Information.PropertyChanged += this.Statistics_PropertyChanged;
                this.metricsManager.Information.PropertyChanged += this.Statistics_PropertyChanged;
                this.eventsManager.Exceptions.CollectionChanged += this.Exceptions_CollectionChanged;
                this.metricsManager.Exceptions.CollectionChanged += this.Exceptions_CollectionChanged;

                this.eventsManager.Start();
                this.metricsManager.Start();
                mainViewModel.SetEventsDataSource(this.eventsManager);
                mainViewModel.SetMetricsDataSource(this.metricsManager);
            }
        }

        private void Exceptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only RadObservableCollection senders are handled; any other sender is ignored.
            var collection = sender as RadObservableCollection<ExceptionInformation>;
            if (collection == null)
            {
                return;
            }

            // exceptions may come from both managers
            int collectionsCount = collection.Count;
            int ownCount = this.exceptions.Count;
            // The manager's list is scanned from its end back to the first entry already merged,
            // and each new entry is inserted at the old end, so new entries keep their order.
            // Example: merged [A, B], manager [A, B, C, D]: D goes in at index 2, then C at index
            // 2 giving [A, B, C, D], then B stops the scan.
            for (int i = collectionsCount - 1; i >= 0; i--)
            {
                if (this.exceptions.Contains(collection[i]))
                {
                    // pre-existing ones
                    break;
                }

                this.exceptions.Insert(ownCount, collection[i]); // existing ones before all new
            }

            // Raising ExceptionStatus makes bindings re-read it, which also refreshes the four
            // count properties.
            OnPropertyChanged("ExceptionStatus");
        }

        #endregion

        /// <summary>
        /// The four count properties are written only by the ExceptionStatus getter and notify only
        /// on a real change.
        /// </summary>
        int warningsCount;
        public int WarningsCount
        {
            get
            {
                return this.warningsCount;
            }
            set
            {
                if (this.warningsCount != value)
                {
                    this.warningsCount = value;
                    OnPropertyChanged("WarningsCount");
                }
            }
        }

        int errorsCount;
        public int ErrorsCount
        {
            get
            {
                return this.errorsCount;
            }
            set
            {
                if (this.errorsCount != value)
                {
                    this.errorsCount = value;
                    OnPropertyChanged("ErrorsCount");
                }
            }
        }

        int newWarningsCount;
        public int NewWarningsCount
        {
            get
            {
                return this.newWarningsCount;
            }
            set
            {
                if (this.newWarningsCount != value)
                {
                    this.newWarningsCount = value;
                    OnPropertyChanged("NewWarningsCount");
                }
            }
        }

        int newErrorsCount;
        public int NewErrorsCount
        {
            get
            {
                return this.newErrorsCount;
            }
            set
            {
                if (this.newErrorsCount != value)
                {
                    this.newErrorsCount = value;
                    OnPropertyChanged("NewErrorsCount");
                }
            }
        }

        public ProfilerStatus ExceptionStatus
        {
            get
            {
                // An empty list resets all four counts to zero.
                if (this.exceptions == null || this.exceptions.Count == 0)
                {
                    this.WarningsCount = 0;
                    this.ErrorsCount = 0;
                    this.NewWarningsCount = 0;
                    this.NewErrorsCount = 0;
                    return ProfilerStatus.NoWarningsOrErrors;
                }

                // Any type other than exactly "Warning" counts as an error, including a null type.
                var warnings = this.exceptions.Where(e => "Warning".Equals(e.Type));
                var errors = this.exceptions.Where(e => !"Warning".Equals(e.Type));

                this.WarningsCount = warnings.Count();
                this.ErrorsCount = errors.Count();

                this.NewWarningsCount = warnings.Count(w => w.IsNew);
                this.NewErrorsCount = errors.Count(w => w.IsNew);

                // Only new entries decide the status, and errors take precedence: three warnings
                // with one new plus two errors with none new give HasWarnings, while any new error
                // gives HasErrors.
                if (this.NewErrorsCount > 0)
                {
                    return ProfilerStatus.HasErrors;
                }

                if (this.NewWarningsCount > 0)
                {
                    return ProfilerStatus.HasWarnings;
                }

                return ProfilerStatus.NoWarningsOrErrors;
            }
        }

        #region Configuring

        private void EditSettingsAction(object p)
        {
            try
            {
                SettingsDialogViewModel settingsViewModel = new SettingsDialogViewModel();

                MainPageViewModel mainPageViewModel = this.CurrentViewModel as MainPageViewModel;
                if (mainPageViewModel != null)
                {
                    // The settings dialog gets the page's callbacks so it can rerun the alert
                    // rules and rebuild the metrics view; without a main page it opens without
                    // them.
                    settingsViewModel.RerunAlertRulesAction = mainPageViewModel.RerunAlertAnalysisRules;
                    settingsViewModel.RefreshMetricsViewAction = mainPageViewModel.InitializeMetricsView;
                }

                settingsViewModel.View.Owner = this.View as Window;
                settingsViewModel.View.ShowDialog();
            }
            catch (ProfilerConfigurationException ex)
            {
                // A failure reading the profiler configuration is shown in a message box; other
                // exception types are not caught here.
                var exceptionMessage = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowCustomMessage("Unable to read profiler configuration.", exceptionMessage, this.View as Window);
            }
        }

        #endregion

        #region View Raw Data navigation

        private void ViewRawDataAction(object p)
        {
            this.IsBusy = true;
            RawDataViewModel rawDataViewModel = new RawDataViewModel();
            // The raw data is loaded before the modal dialog opens, and IsBusy is cleared first
            // because ShowDialog blocks until the dialog closes.
            rawDataViewModel.LoadDataFromDirectory(this.logFileDirectory);

            this.IsBusy = false;
            rawDataViewModel.View.Owner = this.View as Window;
            rawDataViewModel.View.ShowDialog();
        }

        #endregion

        #region View Metrics navigation

        private void ViewMetricsAction(object p)
        {
        }

        #endregion

        #region Connecting

        private void ConnectAction(object p)
        {
            OnlineSourceConfiguration connectionInfo = null;

            // A configuration passed as the parameter is connected to directly; otherwise the
            // connection dialog starts from the default settings.
            OnlineSourceConfiguration onlineSource = p as OnlineSourceConfiguration;
            if (onlineSource != null)
            {
                connectionInfo = onlineSource;
            }
            else
            {
                OpenConnectionDialogViewModel openConnectionViewModel = new OpenConnectionDialogViewModel();
                openConnectionViewModel.SetDialogSettings(ProfilerSettingsManager.DefaultOnlineSourceConfiguration);
                openConnectionViewModel.View.Owner = this.View as Window;
                openConnectionViewModel.View.ShowDialog();
                // A cancelled dialog leaves connectionInfo null, and the load call then returns
                // without changing the current source.
                if (openConnectionViewModel.DialogResult)
                {
                    connectionInfo = openConnectionViewModel.GetNewConfiguration();
                }
            }

            this.LoadDataFromOnlineSource(connectionInfo);
        }
        #endregion

        #region Clearing
        private void ClearAction(object p)
        {
            // Clearing empties the page's data and resets the merged statistics and exceptions,
            // but keeps the managers and the loaded source.
            var mainPageViewModel = this.CurrentViewModel as MainPageViewModel;
            if (mainPageViewModel != null)
            {
                mainPageViewModel.ClearDataSource();
            }

            this.Statistics = new ProfilerInformation();
            this.exceptions.Clear();
            this.OnPropertyChanged("ExceptionStatus");
        }
        #endregion

        #region Online Source
        /// <summary>
        /// Current live connection; it and logFileDirectory are never both set, and Title and the
        /// command checks depend on which one is.
        /// </summary>
        OnlineSourceConfiguration onlineSource;

        private void LoadDataFromOnlineSource(OnlineSourceConfiguration onlineSource)
        {
            if (onlineSource == null)
            {
                return;
            }

            try
            {
                // Switching to live mode clears the folder, which disables ViewRawData and changes
                // Title.
                this.logFileDirectory = null;
                this.onlineSource = onlineSource;

                this.AddConnectionToHistory(this.onlineSource);

                this.OnPropertyChanged("Title");

                // As with folders, the timer is stopped while the managers are replaced and
                // restarted with the live refresh interval.
                this.timer.Stop();
                var configuration = ProfilerSettingsManager.CustomConfiguration.LiveData;

                ProfilerEventsManager eventsManager = new ProfilerEventsManager(this.onlineSource, configuration);
                ProfilerMetricsManager metricsManager = new ProfilerMetricsManager(this.onlineSource, configuration);

                this.InitializeDataManagers(eventsManager, metricsManager);
                this.StartTimer(configuration.RefreshInterval);

                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format("An exception of type {0} has occurred.", ex.GetType().ToString());
                var innerMessage = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowCustomMessage(exceptionMessage, innerMessage, this.View as Window);
            }
        }
        #endregion

        #region History

        private void AddFolderToHistory(string folderPath)
        {
            // The history is persisted first, then RecentFolders is rebuilt from it with
            // notifications suspended so the clear and refill surface as one change.
            ProfilerSettingsManager.AddLogFileToHistory(folderPath);
            ProfilerSettingsManager.SaveCustomConfiguration();

            this.RecentFolders.SuspendNotifications();
            this.RecentFolders.Clear();
            this.RecentFolders.AddRange(this.GetFoldersHistoryFromConfig());

            // Notifications resume through the current dispatcher's queue rather than at once,
            // after the work in progress finishes.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { this.RecentFolders.ResumeNotifications(); }));
        }

        private void AddConnectionToHistory(OnlineSourceConfiguration connection)
        {
            // The connection stored is the onlineSource field, which LoadDataFromOnlineSource sets
            // just before calling this.
            ProfilerSettingsManager.AddOnlineSourceToHistory(this.onlineSource);
            ProfilerSettingsManager.SaveCustomConfiguration();

            this.RecentConnections.SuspendNotifications();
            this.RecentConnections.Clear();
            this.RecentConnections.AddRange(this.GetConnectionsHistoryFromConfig());

            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { this.RecentConnections.ResumeNotifications(); }));
        }

        private IEnumerable<string> GetFoldersHistoryFromConfig()
        {
            try
            {
                var environmentConfiguration = OpenAccess.ProfilerDataAdapter.ProfilerSettingsManager.CustomConfiguration.Environment;
                var historyCount = environmentConfiguration.LogFilesHistoryCount;
                // The list is cut to the configured count: a count of 5 over 8 entries gives the
                // first 5. On a configuration failure the message is shown and null is returned.
                return environmentConfiguration.LogFilesHistory.Take(historyCount);
            }
            catch (ProfilerConfigurationException ex)
            {
                var exceptionMessage = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowCustomMessage("Unable to read profiler configuration.", exceptionMessage, this.View as Window);
            }
            return null;
        }

        private IEnumerable<OnlineSourceConfiguration> GetConnectionsHistoryFromConfig()
        {
            try
            {
                var environmentConfiguration = OpenAccess.ProfilerDataAdapter.ProfilerSettingsManager.CustomConfiguration.Environment;
                var historyCount = environmentConfiguration.LiveConnectionsHistoryCount;
                // Same as the folder history: cut to the configured count, or null after a
                // configuration error message.
                return environmentConfiguration.LiveConnectionsHistory.Take(historyCount);
            }
            catch (ProfilerConfigurationException ex)
            {
                var exceptionMessage = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowCustomMessage("Unable to read profiler configuration.", exceptionMessage, this.View as Window);
            }
            return null;
        }
        #endregion

        #region Interface properties

        public override string Title
        {
            get
            {
                // A live connection takes precedence over the folder; a folder gives its full
                // path, a separator, then the product name, and with neither loaded only the
                // product name remains.
                var title = this.logFileDirectory != null ? this.logFileDirectory.FullName : string.Empty;
                if (this.onlineSource != null)
                {
                    title = this.onlineSource.ToString();
                }

                if (!string.IsNullOrEmpty(title))
                {
                    title += " - ";
                }

                title += "Telerik Data Access Profiler";
                return title;
            }
        }

        bool isBusy;
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    this.OnPropertyChanged("IsBusy");
                }
            }
        }

        RadObservableCollection<string> recentFolders;
        public RadObservableCollection<string> RecentFolders
        {
            get
            {
                // Built lazily from the saved history on first read.
                if (this.recentFolders == null)
                {
                    this.recentFolders = new RadObservableCollection<string>(this.GetFoldersHistoryFromConfig());
                }
                return this.recentFolders;
            }
            set
            {
                if (this.recentFolders != value)
                {
                    this.recentFolders = value;
                    this.OnPropertyChanged("RecentFolders");
                }
            }
        }

        RadObservableCollection<OnlineSourceConfiguration> recentConnections;
        public RadObservableCollection<OnlineSourceConfiguration> RecentConnections
        {
            get
            {
                if (this.recentConnections == null)
                {
                    this.recentConnections = new RadObservableCollection<OnlineSourceConfiguration>(this.GetConnectionsHistoryFromConfig());
                }
                return this.recentConnections;
            }
            set
            {
                if (this.recentConnections != value)
                {
                    this.recentConnections = value;
                    this.OnPropertyChanged("RecentConnections");
                }
            }
        }

        string status;
        public string Status
        {
            get
            {
                // An empty status, including the null set when no loader or analyzer is running,
                // shows as Ready.
                if (string.IsNullOrEmpty(this.status))
                    return "Ready";
                return this.status;
            }
            set
            {
                if (this.status != value)
                {
                    this.status = value;
                    this.OnPropertyChanged("Status");
                }
            }
        }

        public ProfilerInformation Statistics
        {
            get
            {
                return this.statistics;
            }
            set
            {
                if (this.statistics != value)
                {
                    this.statistics = value;
                    this.OnPropertyChanged("Statistics");
                }
            }
        }

        private void Statistics_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var info = sender as ProfilerInformation;
            if (info == null)
            {
                return;
            }

            // The changed property is looked up by name and its new value copied into the merged
            // Statistics, so both managers' updates land in one object; names that are not
            // ProfilerInformation properties are skipped.
            var pi = typeof(ProfilerInformation).GetProperty(e.PropertyName);
            if (pi == null)
            {
                return;
            }

            pi.SetValue(this.Statistics, pi.GetValue(info, null), null);

            string status = null;
            // Status follows a fixed priority of event loading, event analysis, metric loading and
            // metric analysis, and a running loader reads Online in live mode.
            if (info.EventLoaderRunning)
            {
                status = info.OnlineMode ? "Online" : "Loading events";
            }
            else if (info.EventAnalyzerRunning)
            {
                status = "Analyzing events";
            }
            else if (info.MetricLoaderRunning)
            {
                status = info.OnlineMode ? "Online" : "Loading metrics";
            }
            else if (info.MetricAnalyzerRunning)
            {
                status = "Analyzing metrics";
            }

            this.Status = status;
        }

        public bool RawDataEntryVisible
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
