/*
 * Backs a wizard page where the user picks an OpenAccess context, names the domain service and
 * sets per-entity endpoint options. Initialize reads labels, option switches and selected members
 * from the session store. Activate then loads the list of contexts and picks one, and Deactivate
 * writes the chosen context, service name and grid choices back to the store. Choosing a context
 * swaps the Endpoints list and re-subscribes to each endpoint's change events. That way the four
 * select-all header flags are recomputed whenever an endpoint, the list or the view's filters
 * change. A few settings are static, so every instance of the page shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using EnvDTE;
using Window = System.Windows.Window;
using Telerik.OpenAccess.Editor.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.VS;
using Telerik.OpenAccess.Util;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Disposing only detaches the view's GridFiltersChanged handler, which the constructor
    /// attaches.
    /// </summary>
    public class AddDomainServiceViewModel : PartViewModel<IAddDomainServiceView>, IDisposable
    {
        public const string InvalidIdentifierMessage = "Invalid identifier";

        private string contextNameLabelText;
        private string contextName;
        private string errorMessage;
        private string projectLanguage;
        private string title;
        private bool validContextName;
        private OpenAccessContextDataBase selectedContext;
        private List<EndpointData> endpoints;
        private IList<OpenAccessContextDataBase> contextData;
        private bool showEnableClientAccessOption;
        private bool showODataEndpointOption;
        private bool showGenerateMetadataClassesOption;
        /// <summary>
        /// Static, so the value set through ShowEnableEditColumn applies to every instance; when it
        /// is false, SetCustomPageControlsType leaves the control choice untouched.
        /// </summary>
        private static bool showEnableEditColumn;
        /// <summary>
        /// Static and shared across instances; the IncludeCudOperations setter keeps
        /// shouldContextNameBeEnabled equal to its negation.
        /// </summary>
        private static bool includeCudOperations;
        private ICommand chooseColumnLinkCommand;
        private EndpointData selectedEndPoint;
        private IDictionary<MetaPersistentType, IList<FieldSettings>> selectedMembers;
        private static bool shouldContextNameBeEnabled;
        private readonly ICommand selectDeselectAllIncludesCommand;
        private readonly ICommand selectDeselectAllInsertsCommand;
        private readonly ICommand selectDeselectAllUpdatesCommand;
        private readonly ICommand selectDeselectAllDeletesCommand;
        private bool canUseRadControls;
        private bool shouldUseRadControls;
        private bool shouldUseMSControls;
        private bool deployDynamicRadGrid;
        /// <summary>
        /// These start true and are overwritten by EndpointChecked as soon as a context with
        /// endpoints is selected.
        /// </summary>
        private bool selectDeselectAllIncludesFlag = true;
        private bool selectDeselectAllInsertsFlag = true;
        private bool selectDeselectAllUpdatesFlag = true;
        private bool selectDeselectAllDeletesFlag = true;

        public AddDomainServiceViewModel() : this(new AddDomainServiceView())
        {
        }

        /// <summary>
        /// Each select-all command takes the header checkbox state as a bool, and the filter
        /// subscription keeps the header flags in step with the rows the grid shows.
        /// </summary>
        public AddDomainServiceViewModel(IAddDomainServiceView view)
            : base(view)
        {
            selectDeselectAllIncludesCommand = new DelegateCommand<bool>(this.SelectDeselectAllEntities);
            selectDeselectAllInsertsCommand = new DelegateCommand<bool>(this.SelectDeselectAllInserts);
            selectDeselectAllUpdatesCommand = new DelegateCommand<bool>(this.SelectDeselectAllUpdates);
            selectDeselectAllDeletesCommand = new DelegateCommand<bool>(this.SelectDeselectAllDeletes);

            View.GridFiltersChanged += new EventHandler(View_GridFiltersChanged);
        }

        /// <summary>
        /// A filter change alters which endpoints are visible, so the header flags must be
        /// recomputed from the new visible set.
        /// </summary>
        void View_GridFiltersChanged(object sender, EventArgs e)
        {
            EndpointChecked();
        }

        /// <summary>
        /// Runs before Activate and fills the page from the session store; missing keys yield
        /// whatever GetData returns for them.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            // Clearing the selection makes the SelectedContext setter install an empty endpoint
            // list, which detaches the handlers from any endpoints left from an earlier run.
            this.ContextData = null;
            this.SelectedContext = null;

            Project project = session.GetData<Project>("Project");
            if (project != null)
            {
                // The language is kept for ValidateContextName, which checks the typed name as an
                // identifier of that language.
                projectLanguage = project.CodeModel.Language;
            }

            ContextName = session.GetData<string>("DefaultContextName");
            title = session.GetData<string>("AddDomainServiceViewTitle");
            contextNameLabelText = session.GetData<string>("ContextNameLabelText");
            ShowEnableClientAccessOption = session.GetData<bool>("ShowEnableClientAccessOption");
            ShowODataEndpointOption = session.GetData<bool>("ShowODataEndpointOption");
            ShowGenerateMetadataClassesOption = session.GetData<bool>("ShowGenerateMetadataClassesOption");
            SelectedMembers = session.GetData<IDictionary<MetaPersistentType, IList<FieldSettings>>>("SelectedMembers");
            CanUseRadControls = session.GetData<bool>("CanUseRadControls");

            // Must follow the CanUseRadControls assignment, because it copies that value into the
            // grid and control choice.
            SetCustomPageControlsType();
        }

        /// <summary>
        /// Reloads the context list on every activation, so contexts produced by an earlier page
        /// show up here.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            this.ContextData = session.GetData<IList<OpenAccessContextDataBase>>("OpenAccessContextData");
            if (ContextData == null)
            {
                this.SelectedContext = null;
                return;
            }

            // Keeps the user's earlier choice when it is still in the new list; otherwise it takes
            // the first context, or null for an empty list.
            if (SelectedContext == null || !ContextData.Contains(SelectedContext))
            {
                this.SelectedContext = ContextData.FirstOrDefault();
            }

            // With CUD operations included, the name box is disabled and the name is derived:
            // placeholder text when there is no context, a fixed name for a fluent context, or
            // otherwise the context's type name. Without them, the name the user typed is left
            // alone.
            if (IncludeCudOperations)
            {
                if (SelectedContext == null || SelectedContext is FluentContextData)
                {
                    if (SelectedContext == null)
                    {
                        ContextName = "Context Name Unavailable!";
                        return;
                    }

                    ContextName = "MyFluentContext";
                    return;
                }

                ContextName = SelectedContext.SelectedContextTypeName;
            }
        }

        /// <summary>
        /// Only acts when the edit column is shown. For example, with CanUseRadControls true it
        /// sets DeployDynamicRadGrid and ShouldUseRadControls to true and ShouldUseMSControls to
        /// false.
        /// </summary>
        internal void SetCustomPageControlsType()
        {
            if (!ShowEnableEditColumn)
            {
                return;
            }

            DeployDynamicRadGrid = CanUseRadControls;

            // The backing fields are written directly, bypassing the property setters, so both
            // change notifications are raised here by hand.
            shouldUseRadControls = CanUseRadControls;
            shouldUseMSControls = !CanUseRadControls;
            OnPropertyChanged("ShouldUseRadControls");
            OnPropertyChanged("ShouldUseMSControls");
        }

        /// <summary>
        /// Nothing is written when no context is selected, so the store keeps any values set
        /// earlier for these keys.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (SelectedContext == null)
            {
                return;
            }

            session.SetData("SelectedContextData", this.SelectedContext);
            session.SetData("DomainServiceName", this.ContextName);

            session.SetData("ShouldUseRadControls", shouldUseRadControls);
            session.SetData("DeployDynamicRadGrid", DeployDynamicRadGrid);
        }

        #region Public properties
        public override string Title
        {
            get
            {
                return this.title;
            }
        }

        public EndpointData SelectedEndPoint
        {
            get
            {
                return this.selectedEndPoint;
            }
            set
            {
                if (!Object.ReferenceEquals(value, this.selectedEndPoint))
                {
                    this.selectedEndPoint = value;
                    OnPropertyChanged("SelectedEndPoint");
                }
            }
        }

        /// <summary>
        /// Created lazily on first read and reused afterwards; the command parameter is the grid
        /// row passed on to the dialog.
        /// </summary>
        public ICommand ChooseColumnLinkCommand 
        {
            get
            {
                if (this.chooseColumnLinkCommand == null)
                {
                    this.chooseColumnLinkCommand = new RelayCommand(x => OpenChooseFieldsDialogAction(x));
                }

                return this.chooseColumnLinkCommand;
            }
        }

        /// <summary>
        /// Setting this also flips ShouldContextNameBeEnabled for all instances, and Activate reads
        /// it to decide whether the context name is derived.
        /// </summary>
        public static bool IncludeCudOperations
        {
            get => includeCudOperations;
            set
            {
                includeCudOperations = value;
                shouldContextNameBeEnabled = !includeCudOperations;
            }
        }

        public IDictionary<MetaPersistentType, IList<FieldSettings>> SelectedMembers
        {
            get
            {
                return this.selectedMembers;
            }
            private set
            {
                this.selectedMembers = value;
            }
        }

        public static bool ShouldContextNameBeEnabled
        {
            get
            {
                return shouldContextNameBeEnabled;
            }
        }

        public override string ShortName
        {
            get { return String.Empty; }
        }

        public string ContextNameLabelText
        {
            get
            {
                return this.contextNameLabelText;
            }
        }

        /// <summary>
        /// Raises a change only when the string differs, so assigning the same derived name in
        /// Activate causes no extra notification.
        /// </summary>
        public string ContextName
        {
            get
            {
                return this.contextName;
            }
            set
            {
                if (this.contextName != value)
                {
                    this.contextName = value;
                    OnPropertyChanged("ContextName");
                }
            }
        }

        public IList<OpenAccessContextDataBase> ContextData
        {
            get
            {
                return this.contextData;
            }
            set
            {
                if (!ReferenceEquals(this.contextData, value))
                {
                    this.contextData = value;
                    OnPropertyChanged("ContextData");
                }
            }
        }

        /// <summary>
        /// Endpoints is replaced before the SelectedContext notification, so EndpointChecked and
        /// any binding already see the new context's rows; a null context gives an empty list
        /// rather than null.
        /// </summary>
        public OpenAccessContextDataBase SelectedContext
        {
            get
            {
                return this.selectedContext;
            }
            set
            {
                if (!ReferenceEquals(this.selectedContext, value))
                {
                    this.selectedContext = value;
                    if (this.selectedContext != null)
                    {
                        this.Endpoints = this.selectedContext.Endpoints;
                    }
                    else
                    {
                        this.Endpoints = new List<EndpointData>();
                    }
                    OnPropertyChanged("SelectedContext");
                }
            }
        }

        /// <summary>
        /// Only a different list instance triggers work; replacing the list moves the
        /// PropertyChanged subscriptions from the old endpoints to the new ones.
        /// </summary>
        public virtual List<EndpointData> Endpoints
        {
            get
            {
                return this.endpoints;
            }
            set
            {
                if (!ReferenceEquals(value, this.endpoints))
                {
                    // Detaching from the old endpoints stops edits on a previously selected
                    // context from changing this page's header flags.
                    if (this.endpoints != null)
                    {
                        this.endpoints.ForEach(x =>
                            x.PropertyChanged -= new PropertyChangedEventHandler(Endpoint_PropertyChanged));
                    }
                    endpoints = value;

                    if (this.endpoints != null)
                    {
                        this.endpoints.ForEach(x =>
                            x.PropertyChanged += new PropertyChangedEventHandler(Endpoint_PropertyChanged));
                    }
   
                    OnPropertyChanged("Endpoints");
                    // The header flags are recomputed for the new list right after the change
                    // notification.
                    EndpointChecked();
                }
            }
        }

        private void Endpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EndpointChecked();
        }

        /// <summary>
        /// Reads the view's filtered rows each time and returns a new list, so callers get a
        /// snapshot of what is visible at that moment.
        /// </summary>
        public List<EndpointData> VisibleEndpoints
        {
            get
            {
                return View.VisibleItemsAfterFiltering.Cast<EndpointData>().ToList();
            }
        }

        public bool ShowEnableClientAccessOption
        {
            get { return this.showEnableClientAccessOption; }
            set
            {
                if (this.showEnableClientAccessOption != value)
                {
                    this.showEnableClientAccessOption = value;
                    OnPropertyChanged("ShowEnableClientAccessOption");
                }
            }
        }

        public bool ShowODataEndpointOption
        {
            get { return this.showODataEndpointOption; }
            set
            {
                if (this.showODataEndpointOption != value)
                {
                    this.showODataEndpointOption = value;
                    OnPropertyChanged("ShowODataEndpointOption");
                }
            }
        }


        public bool ShowGenerateMetadataClassesOption
        {
            get { return this.showGenerateMetadataClassesOption; }
            set
            {
                if (this.showGenerateMetadataClassesOption != value)
                {
                    this.showGenerateMetadataClassesOption = value;
                    OnPropertyChanged("ShowGenerateMetadataClassesOption");
                }
            }
        }

        public static bool ShowEnableEditColumn 
        {
            get => showEnableEditColumn;
            set => showEnableEditColumn = value;
        }

        public virtual ICommand SelectDeselectAllIncludesCommand
        {
            get
            {
                return selectDeselectAllIncludesCommand;
            }
        }

        public virtual ICommand SelectDeselectAllInsertsCommand
        {
            get
            {
                return selectDeselectAllInsertsCommand;
            }
        }

        public virtual ICommand SelectDeselectAllUpdatesCommand
        {
            get
            {
                return selectDeselectAllUpdatesCommand;
            }
        }

        public virtual ICommand SelectDeselectAllDeletesCommand
        {
            get
            {
                return selectDeselectAllDeletesCommand;
            }
        }



        #endregion
        #region EntityFlags

        /// <summary>
        /// Each header flag is true only when every visible endpoint has that option. For example,
        /// with three visible rows of which two are included, the include flag becomes false; with
        /// no visible rows, all four flags become false.
        /// </summary>
        protected virtual void EndpointChecked()
        {
            if (SelectedContext != null && SelectedContext.Endpoints != null)
            {
                var visibleEndpoints = VisibleEndpoints;

                if (visibleEndpoints.Any())
                {
                    SelectDeselectAllIncludesFlag = visibleEndpoints.All(x => x.IsIncluded);
                    SelectDeselectAllInsertsFlag  = visibleEndpoints.All(x => x.CanInsert);
                    SelectDeselectAllUpdatesFlag  = visibleEndpoints.All(x => x.IsEditable);
                    SelectDeselectAllDeletesFlag  = visibleEndpoints.All(x => x.CanDelete);
                }
                else
                {
                    SelectDeselectAllIncludesFlag = false;
                    SelectDeselectAllInsertsFlag = false;
                    SelectDeselectAllUpdatesFlag = false;
                    SelectDeselectAllDeletesFlag = false;
                }

                // An empty property name tells WPF bindings that all properties may have changed,
                // so every binding on the page refreshes.
                OnPropertyChanged(string.Empty);
            }
        }

        public virtual bool SelectDeselectAllIncludesFlag
        {
            get
            {
                return this.selectDeselectAllIncludesFlag;
            }
            set
            {
                if (this.selectDeselectAllIncludesFlag != value)
                {
                    this.selectDeselectAllIncludesFlag = value;
                    OnPropertyChanged("SelectDeselectAllIncludesFlag");
                }
            }
        }

        public virtual bool SelectDeselectAllInsertsFlag
        {
            get
            {
                return this.selectDeselectAllInsertsFlag;
            }
            set
            {
                if (this.selectDeselectAllInsertsFlag != value)
                {
                    this.selectDeselectAllInsertsFlag = value;
                    OnPropertyChanged("SelectDeselectAllInsertsFlag");
                }
            }
        }

        public virtual bool SelectDeselectAllUpdatesFlag
        {
            get
            {
                return this.selectDeselectAllUpdatesFlag;
            }
            set
            {
                if (this.selectDeselectAllUpdatesFlag != value)
                {
                    this.selectDeselectAllUpdatesFlag = value;
                    OnPropertyChanged("SelectDeselectAllUpdatesFlag");
                }
            }
        }

        public virtual bool SelectDeselectAllDeletesFlag
        {
            get
            {
                return this.selectDeselectAllDeletesFlag;
            }
            set
            {
                if (this.selectDeselectAllDeletesFlag != value)
                {
                    this.selectDeselectAllDeletesFlag = value;
                    OnPropertyChanged("SelectDeselectAllDeletesFlag");
                }
            }
        }

        public bool CanUseRadControls
        {
            get
            {
                return this.canUseRadControls;
            }
            private set
            {
                if (this.canUseRadControls != value)
                {
                    this.canUseRadControls = value;
                    OnPropertyChanged("CanUseRadControls");
                }
            }
        }

        public bool DeployDynamicRadGrid
        {
            get
            {
                return deployDynamicRadGrid;
            }
            set
            {
                if (deployDynamicRadGrid != value)
                {
                    deployDynamicRadGrid = value;
                    OnPropertyChanged("DeployDynamicRadGrid");
                }
            }
        }

        /// <summary>
        /// ShouldUseRadControls and ShouldUseMSControls are kept as opposites: setting either one
        /// writes both fields and raises both notifications.
        /// </summary>
        public bool ShouldUseRadControls
        {
            get
            {
                return shouldUseRadControls;
            }
            set
            {
                if (shouldUseRadControls != value)
                {
                    shouldUseRadControls = value;
                    shouldUseMSControls = !value;
                    OnPropertyChanged("ShouldUseRadControls");
                    OnPropertyChanged("ShouldUseMSControls");
                }
            }
        }

        public bool ShouldUseMSControls
        {
            get
            {
                return shouldUseMSControls;
            }
            set
            {
                if (shouldUseMSControls != value)
                {
                    shouldUseRadControls = !value;
                    shouldUseMSControls = value;
                    OnPropertyChanged("ShouldUseRadControls");
                    OnPropertyChanged("ShouldUseMSControls");
                }
            }
        }
        #endregion
        #region Property Validation
        internal string ErrorMessage
        {
            get { return this.errorMessage; }
            set { this.errorMessage = value; }
        }

        /// <summary>
        /// A null or empty name fails at once; otherwise the trimmed name is checked against the
        /// project language, so surrounding spaces alone do not fail the check.
        /// </summary>
        internal bool ValidateContextName()
        {
            this.ErrorMessage = String.Empty;
            if (String.IsNullOrEmpty(ContextName) || !Utils.IsValidIdentifier(ContextName.Trim(), projectLanguage))
            {
                this.ErrorMessage = InvalidIdentifierMessage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only a ContextName check recomputes validity. Other property names reuse the last
        /// result, and because validContextName starts false, the page stays invalid until
        /// ContextName has been validated once.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            this.errorMessage = string.Empty;
            if (String.Equals(propertyName, "ContextName", StringComparison.InvariantCultureIgnoreCase))
            {
                this.validContextName = this.ValidateContextName();
            }

            this.IsDataValid = this.validContextName;
            return errorMessage;
        }

        /// <summary>
        /// The page also counts as invalid while no context is selected, whatever value was stored
        /// in the base class.
        /// </summary>
        public override bool IsDataValid
        {
            get
            {
                return base.IsDataValid && this.SelectedContext != null;
            }
            set
            {
                base.IsDataValid = value;
            }
        }
        #endregion

        /// <summary>
        /// Opens the column-chooser dialog for a single grid row; a parameter that is not an
        /// EndpointData, or a chooser view that is not a Window, does nothing.
        /// </summary>
        internal void OpenChooseFieldsDialogAction(object parameter)
        {
            if (!(parameter is EndpointData selectedEntry))
            {
                return;
            }

            ChooseColumnsViewModel chooseColumnsVM = new ChooseColumnsViewModel(SelectedMembers, selectedEntry);

            if (!(chooseColumnsVM.View is Window chooseColumnsWindow))
            {
                return;
            }

            // The owner is found only when the view is a WPF control hosted in a window; otherwise
            // the dialog opens without an owner.
            Window owner = null;
            if (View is Control control)
            {
                owner = Window.GetWindow(control);
            }

            if (owner != null)
            {
                chooseColumnsWindow.Owner = owner;
            }

            // Shown modally, so this call blocks until the dialog closes.
            chooseColumnsWindow.ShowDialog();
        }

        /// <summary>
        /// Only rows left visible by the grid's filters are changed; endpoints hidden by a filter
        /// keep their setting.
        /// </summary>
        protected virtual void SelectDeselectAllEntities(bool isSelected)
        {
            SetFlag(VisibleEndpoints, v => v.IsIncluded = isSelected);
        }

        protected virtual void SelectDeselectAllInserts(bool isSelected)
        {
            SetFlag(VisibleEndpoints, v => v.CanInsert = isSelected);
        }

        protected virtual void SelectDeselectAllUpdates(bool isSelected)
        {
            SetFlag(VisibleEndpoints, v => v.IsEditable = isSelected);
        }

        protected virtual void SelectDeselectAllDeletes(bool isSelected)
        {
            SetFlag(VisibleEndpoints, v => v.CanDelete = isSelected);
        }

        /// <summary>
        /// A null list is ignored; otherwise the setter action runs on each item in order.
        /// </summary>
        private void SetFlag<T>(List<T> items, Action<T> target)
        {
            if (items == null)
            {
                return;
            }

            items.ForEach(target);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The handler is removed with a new delegate built from the same method and target, which
        /// equals the one added in the constructor.
        /// </summary>
        protected virtual void Dispose(bool disposeManaged)
        {
            if (disposeManaged &&
                View != null)
            {
                View.GridFiltersChanged -= new EventHandler(View_GridFiltersChanged);
            }
        }
    }
}
