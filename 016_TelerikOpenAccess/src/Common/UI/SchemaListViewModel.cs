/*
 * Loads schema names through an ISchemaReader on a BackgroundWorker and exposes them, with the
 * current selection, to a schema list view. ReadSchemas starts the worker or, if it is busy, flags
 * a rerun; DoWork fills allAvailableSchemas, and the completion handler then reruns, shows an
 * error in the status panel, or rebuilds AllSchemas and SelectedSchemas through
 * InitializeSchemasList and shows the list. SelectionChangedAction and SelectDeselectAllAction
 * share ShouldSelectAllSchemas and CheckSchemasOption to keep the toggle label in step with the
 * selection. A schema passed to SetSelectedSchema is preselected only by the next completed read.
 */
using Telerik.OpenAccess.Common.UI.Properties;
using Telerik.OpenAccess.SPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Globalization;

namespace Telerik.OpenAccess.Common.UI
{
    public class SchemaListViewModel : ViewModelBase<ISchemaListView>
    {
        #region Constants

        public const string SchemaReadingMessage = "Reading schema. . .";
        /// <summary>
        /// Label texts assigned to CheckSchemasOption; CheckAll is shown while the next toggle run
        /// would select every schema.
        /// </summary>
        public const string CheckAll = "Check All";
        public const string UncheckAll = "Uncheck All";        

        #endregion

        #region Fields

        /// <summary>
        /// Set to the first loaded schema by InitializeSchemasList; left unchanged when a load
        /// returns no schemas.
        /// </summary>
        string defaultSchemaName = string.Empty;
        BackgroundWorker backgroundWorkerReadSchemas;
        Stopwatch stopwatch;

        ISchemaReader schemaReader;
        /// <summary>
        /// Result of the last GetSchemas call, written on the worker thread and copied into
        /// AllSchemas when the run completes.
        /// </summary>
        string[] allAvailableSchemas;
        /// <summary>
        /// Schema requested through SetSelectedSchema; preselected only if the next loaded list
        /// contains it.
        /// </summary>
        string selectedSchema;
        
        ObservableCollectionCrossThreaded<string> allSchemas;
        ObservableCollectionCrossThreaded<string> selectedSchemas;

        string schemaStatusMessage;
        Visibility schemasVisibility;
        Visibility schemasStatusVisibility;

        bool isDataValid;
        bool isSchemaListEnabled;
        /// <summary>
        /// True means the next SelectDeselectAllCommand selects every schema; false means it clears
        /// the selection.
        /// </summary>
        bool shouldSelectAllSchemas = true;
        /// <summary>
        /// Set when ReadSchemas arrives while the worker is busy; the completion handler then
        /// restarts the worker instead of updating the UI.
        /// </summary>
        bool runWorkerAgain;
        /// <summary>
        /// While true, ChangeSelectDeselectAllCommand returns at once, so the clearing and
        /// refilling inside SelectDeselectAllAction cannot flip the toggle midway.
        /// </summary>
        bool selectDeselectActionExecuting = false;
        string checkSchemasOption = CheckAll;

        ICommand selectionChangedCommand;
        ICommand selectDeselectAllCommand;

        #endregion

        #region Constructors

        public SchemaListViewModel()
            : this(new SchemaListView())
        {   
        }

        public SchemaListViewModel(ISchemaListView view)
            : base(view)
        {
            // One worker is created and reused, so every ReadSchemas call runs through the same
            // two handlers.
            backgroundWorkerReadSchemas = new BackgroundWorker();
            backgroundWorkerReadSchemas.DoWork += new DoWorkEventHandler(BgWorkerReadSchemas_DoWork);
            backgroundWorkerReadSchemas.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BgWorkerReadSchemas_RunWorkerCompleted);

            stopwatch = new Stopwatch();
        }

        #endregion

        #region Public properties

        public ObservableCollectionCrossThreaded<string> AllSchemas
        {
            get
            {
                // Created on first access and then only cleared, never replaced, so bindings keep
                // pointing at the same collection.
                if (allSchemas == null)
                {
                    allSchemas = new ObservableCollectionCrossThreaded<string>();
                }
                return allSchemas;
            }
        }

        public ObservableCollectionCrossThreaded<string> SelectedSchemas
        {
            get
            {
                if (selectedSchemas == null)
                    selectedSchemas = new ObservableCollectionCrossThreaded<string>();
                return selectedSchemas;
            }

            set
            {
                // Only a different instance raises the change notification; assigning the current
                // collection again does nothing.
                if (object.ReferenceEquals(selectedSchemas, value) == false)
                {
                    selectedSchemas = value;
                    OnPropertyChanged("SelectedSchemas");
                }
            }
        }

        public string SelectedSchemasString
        {
            // Rebuilt on every read; there is no setter, so SelectionChangedAction and ResetState
            // raise its change notification themselves.
            get { return GetSelectedSchemasString(); }
        }

        /// <summary>
        /// Optional callback run on every selection change and after a failed read.
        /// </summary>
        public System.Action SelectedSchemaChangedAction
        {
            get;
            set;
        }

        public string SchemaStatusMessage
        {
            get { return schemaStatusMessage; }

            set
            {
                if (schemaStatusMessage != value)
                {
                    schemaStatusMessage = value;
                    OnPropertyChanged("SchemaStatusMessage");
                }
            }
        }

        public Visibility SchemasVisibility
        {
            get { return schemasVisibility; }

            set
            {
                if (schemasVisibility != value)
                {
                    schemasVisibility = value;
                    OnPropertyChanged("SchemasVisibility");
                }
            }
        }

        public Visibility SchemasStatusVisibility
        {
            get { return schemasStatusVisibility; }

            set
            {
                if (schemasStatusVisibility != value)
                {
                    schemasStatusVisibility = value;
                    OnPropertyChanged("SchemasStatusVisibility");
                }
            }
        }

        public bool IsDataValid
        {
            get { return isDataValid; }
            set
            {
                if (isDataValid != value)
                {
                    isDataValid = value;
                    OnPropertyChanged("IsDataValid");
                }
            }
        }

        public string DefaultSchemaName
        {
            get
            {
                return defaultSchemaName;
            }
            set
            {
                defaultSchemaName = value;
            }
        }

        public ICommand SelectionChangedCommand
        {
            get
            {
                if (selectionChangedCommand == null)
                    selectionChangedCommand = new RelayCommand(o => SelectionChangedAction(o));
                return selectionChangedCommand;
            }
        }

        public ICommand SelectDeselectAllCommand
        {
            get
            {
                if (selectDeselectAllCommand == null)
                    selectDeselectAllCommand = new RelayCommand(o => SelectDeselectAllAction());
                return selectDeselectAllCommand;
            }
        }

        public string CheckSchemasOption
        {
            get { return checkSchemasOption; }

            set
            {
                if (checkSchemasOption != value)
                {
                    checkSchemasOption = value;
                    OnPropertyChanged("CheckSchemasOption");
                }
            }
        }

        public bool IsSchemaListEnabled
        {
            get { return isSchemaListEnabled; }

            set
            {
                if (isSchemaListEnabled != value)
                {
                    isSchemaListEnabled = value;
                    OnPropertyChanged("IsSchemaListEnabled");
                }
            }
        }

        #endregion Public properties

        #region Internal properties

        internal ISchemaReader SchemaReader
        {
            get { return this.schemaReader; }
            set { this.schemaReader = value; }
        }

        internal bool ShouldSelectAllSchemas
        {
            get
            {
                return shouldSelectAllSchemas;
            }
            set
            {
                shouldSelectAllSchemas = value;
            }
        }

        internal string[] AllAvailableSchemas
        {
            get { return this.allAvailableSchemas; }
            set { this.allAvailableSchemas = value; }
        }

        #endregion

        #region Public methods

        public virtual void ReadSchemas(ISchemaReader schemaReader)
        {
            this.SchemaReader = schemaReader;

            // RunWorkerAsync throws InvalidOperationException on a busy worker, so a second
            // request only records that another run is needed; that run uses the reader stored
            // above.
            if (backgroundWorkerReadSchemas.IsBusy)
            {
                runWorkerAgain = true;
                // The background worker will execute again after it is completed
                return;
            }            

            RunBackgroundWorker();
        }

        #endregion

        #region Internal methods

        private void RunBackgroundWorker()
        {
            backgroundWorkerReadSchemas.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the callback first, then syncs the toggle: with 3 schemas and all 3 selected the
        /// label becomes Uncheck All and the next toggle clears; with 1 of 3 selected the toggle is
        /// left as it was.
        /// </summary>
        internal void SelectionChangedAction(object o)
        {
            if (this.SelectedSchemaChangedAction != null)
            {
                this.SelectedSchemaChangedAction();
            }

            // SelectedSchemas have changed here
            if (SelectedSchemas.Count == 0)
            {
                ChangeSelectDeselectAllCommand(true);
            }
            else if (SelectedSchemas.Count == AllSchemas.Count)
            {
                ChangeSelectDeselectAllCommand(false);
            }

            OnPropertyChanged("SelectedSchemasString");
        }

        internal void BgWorkerReadSchemas_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared at the start, so only ReadSchemas calls made during this run cause another
            // one.
            runWorkerAgain = false;
            // Shows the status panel with an empty message and marks the data invalid while
            // reading.
            ShowSchemaReadingStatus(string.Empty);

            using (new Utils.WaitingHelper())
            {
                // Without a reader DoWork ends normally, and the completion handler rebuilds the
                // list from whatever allAvailableSchemas already holds.
                if (SchemaReader == null)
                {
                    return;
                }

                // An exception from GetSchemas ends up in RunWorkerCompletedEventArgs.Error of the
                // completion handler.
                allAvailableSchemas = SchemaReader.GetSchemas();
            }
        }

        internal void BgWorkerReadSchemas_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                stopwatch.Stop();

                if (!e.Cancelled)
                {
                    // If error occurred
                    if (e.Error != null)
                    {
                        // A newer request supersedes this failed result, so the worker restarts
                        // and the status panel stays as it is.
                        if (runWorkerAgain)
                        {
                            // Do not update the UI.
                            RunBackgroundWorker();
                            return;
                        }

                        string errorMessage = ErrorHelper.GetInnerExceptionMessage(e.Error);
                        string message = string.Format(Resources.UnableToReadSchema, errorMessage);

                        ShowSchemaReadingStatus(message);
                        IsDataValid = false;

                        if (this.SelectedSchemaChangedAction != null)
                        {
                            this.SelectedSchemaChangedAction();
                        }
                    }
                    else
                    {
                        // Same as for errors: a pending request discards this result and starts
                        // another run.
                        if (runWorkerAgain)
                        {
                            // Do not update the UI.
                            RunBackgroundWorker();
                            return;
                        }

                        // The lists are filled before the status panel is hidden, so the list
                        // appears already populated.
                        IsDataValid = true;
                        InitializeSchemasList();
                        HideSchemaReadingStatus();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception while applying the result is shown in the status panel rather than
                // escaping the completion handler.
                ShowSchemaReadingStatus(
                    string.Format(CultureInfo.CurrentCulture, Resources.UnableToReadSchema, exception.Message));
                IsDataValid = false;
            }
        }

        internal void InitializeSchemasList()
        {
            IsSchemaListEnabled = true;

            // Both collections are cleared before refilling, so a reload drops the previous
            // selection; only selectedSchema carries over.
            AllSchemas.Clear();
            SelectedSchemas.Clear();

            if (allAvailableSchemas != null)
            {
                foreach (string s in allAvailableSchemas)
                {
                    AllSchemas.Add(s);
                }
            }

            // Example: loaded ["dbo", "sales"] with selectedSchema "sales" gives DefaultSchemaName
            // "dbo" and SelectedSchemas ["sales"]; with "hr", which is not loaded, SelectedSchemas
            // is ["dbo"]; an empty load selects nothing.
            string defaultSchema = this.AllSchemas.FirstOrDefault();

            if (defaultSchema != null)
            {
                this.DefaultSchemaName = defaultSchema;

                if (selectedSchema != null && AllSchemas.Contains(selectedSchema))
                {
                    // An empty requested name that appears in the list is replaced by the first
                    // schema, and selectedSchema keeps that name for later loads.
                    if (String.Empty.Equals(selectedSchema))
                    {
                        selectedSchema = DefaultSchemaName;
                    }
                    defaultSchema = selectedSchema;
                }

                SelectedSchemas.Add(defaultSchema);
            }
        }

        protected virtual void ShowError(string message)
        {
            ErrorHelper.ShowErrorMessage(message);
        }

        /// <summary>
        /// Appends each name followed by ", " and trims the final delimiter: ["dbo", "sales"] gives
        /// "dbo, sales"; an empty selection gives an empty string.
        /// </summary>
        internal string GetSelectedSchemasString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            string delimeter = ", ";

            foreach (string s in SelectedSchemas)
            {
                stringBuilder.Append(s);
                stringBuilder.Append(delimeter);
            }

            if (stringBuilder.Length > 0)
            {
                stringBuilder.Remove(stringBuilder.Length - delimeter.Length, delimeter.Length);
            }

            return stringBuilder.ToString();
        }

        internal void ShowSchemaReadingStatus(string message)
        {
            SchemasStatusVisibility = Visibility.Visible;
            SchemasVisibility = Visibility.Collapsed;
            SchemaStatusMessage = message;
            IsDataValid = false;

            // Asks WPF to re-evaluate CanExecute on commands now that IsDataValid and the
            // visibilities have changed.
            CommandManager.InvalidateRequerySuggested();
        }

        internal void HideSchemaReadingStatus()
        {
            SchemasStatusVisibility = Visibility.Collapsed;
            SchemasVisibility = Visibility.Visible;
            IsDataValid = true;
        }

        /// <summary>
        /// Example: with ShouldSelectAllSchemas true every schema is added, then the flag is
        /// cleared and ChangeSelectDeselectAllCommand(false) sets Uncheck All, so the next run
        /// clears the selection.
        /// </summary>
        internal void SelectDeselectAllAction()
        {
            this.selectDeselectActionExecuting = true;
            SelectedSchemas.Clear();

            if (ShouldSelectAllSchemas)
            {
                foreach (string s in AllSchemas)
                {
                    SelectedSchemas.Add(s);
                }
            }

            this.selectDeselectActionExecuting = false;
            ChangeSelectDeselectAllCommand(!ShouldSelectAllSchemas);
        }

        /// <summary>
        /// selectAll true shows CheckAll and makes the next toggle select every schema; false shows
        /// UncheckAll and makes it clear.
        /// </summary>
        private void ChangeSelectDeselectAllCommand(bool selectAll)
        {
            if (this.selectDeselectActionExecuting)
                return;

            if (selectAll)
            {
                CheckSchemasOption = CheckAll;
            }
            else
            {
                CheckSchemasOption = UncheckAll;
            }

            ShouldSelectAllSchemas = selectAll;
        }

        /// <summary>
        /// Does not stop a running worker; if one is in progress, its completion handler still
        /// applies its result afterwards.
        /// </summary>
        internal virtual void ResetState()
        {
            this.runWorkerAgain = false;
            ShouldSelectAllSchemas = true;
            this.selectDeselectActionExecuting = false;
            CheckSchemasOption = CheckAll;
            AllSchemas.Clear();
            SelectedSchemas.Clear();
            this.selectedSchema = null;
            this.allAvailableSchemas = null;
            // Leaves the view in the reading state: status panel shown with an empty message, list
            // hidden, data invalid.
            ShowSchemaReadingStatus(string.Empty);
            DefaultSchemaName = string.Empty;

            OnPropertyChanged("SelectedSchemasString");
        }

        /// <summary>
        /// Takes effect only at the next InitializeSchemasList; the current SelectedSchemas is not
        /// changed.
        /// </summary>
        internal void SetSelectedSchema(string selectedSchema)
        {
            this.selectedSchema = selectedSchema;
        }
        #endregion
    }
}
