/*
 * View model behind the Select step of the data source configuration. Activate reads the
 * SelectConfiguration and DataSourceConfiguration from the session. It then chooses the panel to
 * show: the property list, the custom expression, or a message for grouped selects. It also
 * rebuilds the property list when the entity properties have changed and checks the properties
 * named by the saved projections. Every selection change passes through PropertySelectionChanged,
 * which keeps the '*' item exclusive with individual properties and refreshes the preview.
 * Deactivate writes the chosen mode and projections back into the SelectConfiguration, except when
 * the grouped-select message is showing.
 */
namespace Telerik.OpenAccess.Web.Design {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;

    public class SelectConfigurationViewModel: PartViewModel<ISelectConfigurationView>, IDataSourcePartViewModel {
        /// <summary>
        /// This is true when the loaded select is grouped. The page then shows a message instead of
        /// the list, and Deactivate leaves the configuration unchanged.
        /// </summary>
        private bool showSelectDisabledMessage;
        private bool showCustomSelect;
        private bool isGroupByAvailable;
        private string customSelectExpression;
        private string selectPreview;
        private string groupPreview;
        /// <summary>
        /// Reset and the list rebuild both put the '*' item at index 0 of Properties. The loops
        /// that start at 1 rely on this to skip it.
        /// </summary>
        private SelectablePropertyItem allPropertiesItem;
        private ObservableCollection<SelectablePropertyItem> properties;
        private ICommand resetCommand;
        private ICommand disableGroupingCommand;
        /// <summary>
        /// PropertySelectionChanged sets IsSelected on other items, which can raise PropertyChanged
        /// again. While this flag is set, those nested calls return at once.
        /// </summary>
        private bool updatingPropertySelection;

        public SelectConfigurationViewModel()
            : this(new SelectConfigurationView()) {
        }

        public SelectConfigurationViewModel(ISelectConfigurationView view)
            : base(view) {
            // The '*' item is created through CreatePropertyItem so its changes also reach
            // PropertySelectionChanged. Its name and display name are both '*', and it has no
            // type.
            this.allPropertiesItem = this.CreatePropertyItem("*", "*", null, true);
            this.properties = new ObservableCollection<SelectablePropertyItem>();
        }

        /// <summary>
        /// The session is only checked for null here. Reset brings the list down to just the '*'
        /// item.
        /// </summary>
        public override void Initialize(IStoreDataContainer session) {
            if (session == null) {
                throw new ArgumentNullException("session");
            }

            this.Reset();
        }

        /// <summary>
        /// Notify the view that the configuration, stored as a store data container, has changed.
        /// </summary>
        /// <param name="session">The store data container that contains the data.</param>
        public override void Activate(IStoreDataContainer session) {
            if (session == null) {
                throw new ArgumentNullException("session");
            }

            // A missing configuration entry is reported as an ArgumentOutOfRangeException that
            // names the key.
            SelectConfiguration selectConfiguration = session.GetData<SelectConfiguration>("SelectConfiguration");
            if (selectConfiguration == null) {
                throw new ArgumentOutOfRangeException("SelectConfiguration");
            }
            // Custom mode shows the expression editor and grouped mode shows the message, and
            // grouping counts as available in either of them. Any other mode shows the property
            // list.
            this.ShowCustomSelect = selectConfiguration.SelectMode == DataSourceSelectMode.Custom;
            this.ShowSelectDisabledMessage = selectConfiguration.SelectMode == DataSourceSelectMode.GroupByProperty;
            this.IsGroupByAvailable = this.ShowCustomSelect || this.ShowSelectDisabledMessage;
            if (this.ShowCustomSelect)
                this.CustomSelectExpression = selectConfiguration.CustomSelect;

            DataSourceConfiguration endpointConfig = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (endpointConfig == null) {
                throw new ArgumentOutOfRangeException("DataSourceConfiguration");
            }

            // The list is rebuilt only when the entity properties differ from the current items,
            // leaving '*' out of the comparison. Activating again with the same entity properties
            // therefore keeps the existing item objects.
            if (Utils.AreCollectionsDifferent(endpointConfig.EntityProperties, this.Properties.Where(p => p != this.allPropertiesItem).ToList())) {
                this.InitializePropertyListFromConfiguration(endpointConfig);
            }

            this.InitializeSelectedPropertiesFromConfiguration(selectConfiguration);
        }

        private void InitializePropertyListFromConfiguration(DataSourceConfiguration endpointConfig) {
            // Not refreshing the UI at this stage - the tree view is hidden
            this.Properties.Clear();
            // '*' goes first so that it sits at index 0.
            this.Properties.Add(this.allPropertiesItem);
            foreach (OpenAccessLinqDataSourcePropertyItem item in endpointConfig.EntityProperties)
            {
                // Null entries in the entity property list are skipped rather than shown as items.
                if (item != null) {
                    this.Properties.Add(this.CreatePropertyItem(item.Name, item.DisplayName, item.Type, false));
                }
            }
        }

        private void InitializeSelectedPropertiesFromConfiguration(SelectConfiguration selectConfiguration) {
            // The selection starts from '*' and then checks each projection's property. This
            // follows the rule in GetProjectionsFromSelection, where an empty projection list
            // means all properties.
            this.allPropertiesItem.IsSelected = true;

            foreach (OpenAccessLinqDataSourceProjection p in selectConfiguration.UngroupedProjections)
            {
                if (p != null) {
                    OpenAccessLinqDataSourcePropertyItem projectionColumn = p.Column;
                    // The item is matched with Equals against the projection's column. A
                    // projection whose column matches no listed item throws instead of being
                    // dropped.
                    var selected = this.Properties.FirstOrDefault(
                        (p2) => p2.Equals(projectionColumn));

                    if (selected != null) {
                        selected.IsSelected = true;
                    } else {
                        throw new ArgumentOutOfRangeException("SelectConfiguration.UngroupedProjections", "The projection contains property which is not available for selection.");
                    }
                }
            }
        }

        /// <summary>
        /// Creates a property item which can be selected (check box enabled on UI). Hooks up the property changed event.
        /// </summary>
        /// <param name="name">
        /// Name property on the item.
        /// </param>
        /// <param name="displayName">
        /// Display name property of the item.
        /// </param>
        /// <param name="type">
        /// Type of the item item.
        /// </param>
        /// <param name="selected">
        /// True if the property should be selected, false otherwise.
        /// </param>
        /// <returns>
        /// Created property item..
        /// </returns>
        internal SelectablePropertyItem CreatePropertyItem(string name, string displayName, Type type, bool selected) {
            SelectablePropertyItem item = new SelectablePropertyItem(name, displayName, type, selected);

            // Every item is subscribed, '*' included, so any change on any item reaches
            // PropertySelectionChanged.
            item.PropertyChanged += PropertySelectionChanged;
            return item;
        }

        /// <summary>
        /// The handler runs for any property change on an item, not only IsSelected, and acts on
        /// the item's current selection state.
        /// </summary>
        private void PropertySelectionChanged(object sender, PropertyChangedEventArgs e) {
            SelectablePropertyItem property = sender as SelectablePropertyItem;
            if (property == null) {
                return;
            }
            if (this.updatingPropertySelection)
                return;

            this.updatingPropertySelection = true;
            if (property.IsSelected)
            {
                // All properties selected
                if (object.ReferenceEquals(property, this.allPropertiesItem))
                {
                    // Starting at 1 skips '*' at index 0, so checking '*' unchecks every
                    // individual property.
                    for (int i = 1; i < this.Properties.Count; i++)
                    {
                        this.Properties[i].IsSelected = false;
                    }
                }
                else
                {
                    // Deselect all properties
                    this.allPropertiesItem.IsSelected = false;
                }
            }
            else
            {
                // '*' cannot be unchecked directly because it is checked again at once. The only
                // way out of the all-properties state is to check an individual property.
                if (object.ReferenceEquals(property, this.allPropertiesItem))
                {
                    // Cannot deselect the all properties item
                    this.allPropertiesItem.IsSelected = true;
                }
                else 
                {
                    // One of the properties has been deselected
                    if (this.Properties.All(p => !p.IsSelected))
                    {
                        this.allPropertiesItem.IsSelected = true;
                    }
                }
            }
            // The flag is cleared before the preview is built. Nested changes returned early, so
            // the preview is computed once from the final selection.
            this.updatingPropertySelection = false;
            this.UpdatePreview();
        }

        /// <summary>
        /// Updates the property selection preview.
        /// </summary>
        public void UpdatePreview() {
            // With '*' checked, GetProjectionsFromSelection returns an empty list and the preview
            // is an empty string. With two properties checked, the preview has the form "new (…,
            // …)".
            if (this.ShowPropertyList) {
                var projections = this.GetProjectionsFromSelection();
                this.SelectPreview = SelectConfiguration.GetProjectionsAsString(projections);
                this.IsGroupByAvailable = false;
                return;
            }
            
            if (this.ShowCustomSelect) {
                this.SelectPreview = this.CustomSelectExpression;
                this.IsGroupByAvailable = true;
                return;
            }

            // In grouped mode SelectPreview keeps its previous value, and only grouping is marked
            // as available.
            this.IsGroupByAvailable = true;
        }
       

        /// <summary>
        /// Notify the view that the configuration, stored as a store data container, is about to be replaced.
        /// </summary>
        /// <param name="session">The store data container that contains the data.</param>
        public override void Deactivate(IStoreDataContainer session) {
            if (session == null) {
                throw new ArgumentNullException("session");
            }

            if (this.ShowSelectDisabledMessage)
                // We do not want to change the configuration if the mode is not supported at this stage - we might change this behavior.
                return;

            SelectConfiguration selectConfiguration = session.GetData<SelectConfiguration>("SelectConfiguration");
            if (selectConfiguration == null) {
                throw new ArgumentOutOfRangeException("SelectConfiguration");
            }

            // Custom mode drops any property projections. Property mode clears the custom text and
            // stores the checked properties, which is an empty list when '*' is checked.
            if (this.ShowCustomSelect) {
                selectConfiguration.SelectMode = DataSourceSelectMode.Custom;
                selectConfiguration.CustomSelect = this.CustomSelectExpression;
                selectConfiguration.UngroupedProjections.Clear();
            } else {
                selectConfiguration.SelectMode = DataSourceSelectMode.SelectProperties;
                selectConfiguration.CustomSelect = string.Empty;
                selectConfiguration.UngroupedProjections.Clear();
                selectConfiguration.UngroupedProjections.AddRange(this.GetProjectionsFromSelection());
            }
        }

        /// <summary>
        /// Each checked property becomes a projection with no aggregate function and a null alias,
        /// in the order of the list. '*' at index 0 is skipped.
        /// </summary>
        private IList<OpenAccessLinqDataSourceProjection> GetProjectionsFromSelection() {
            IList<OpenAccessLinqDataSourceProjection> projections = new List<OpenAccessLinqDataSourceProjection>();
            if (!allPropertiesItem.IsSelected) {
                
                for (int i = 1; i < this.Properties.Count; i++) {
                    SelectablePropertyItem property = this.Properties[i];
                    if (property.IsSelected) {
                        projections.Add(new OpenAccessLinqDataSourceProjection(property, OpenAccessLinqDataSourceAggregateFunctions.None, false, null));
                    }
                }
            }
            return projections;
        }

        public override string Title
        {
            get
            {
                return "Select";
            }
        }

        public override string ShortName
        {
            get
            {
                return string.Empty;
            }
        }

        public bool ShowSelectDisabledMessage {
            get {
                return this.showSelectDisabledMessage;
            }

            // This setter also raises change notices for ShowPropertyList and IsResetVisible,
            // because both are computed from this flag.
            set {
                if (this.showSelectDisabledMessage != value) {
                    this.showSelectDisabledMessage = value;
                    this.OnPropertyChanged("ShowSelectDisabledMessage");
                    this.OnPropertyChanged("ShowPropertyList");
                    this.OnPropertyChanged("IsResetVisible");
                }
            }
        }

        public bool ShowCustomSelect {
            get {
                return this.showCustomSelect;
            }

            // As with ShowSelectDisabledMessage, the derived ShowPropertyList and IsResetVisible
            // are notified along with this flag.
            set {
                if (this.showCustomSelect != value) {
                    this.showCustomSelect = value;
                    this.OnPropertyChanged("ShowCustomSelect");
                    this.OnPropertyChanged("ShowPropertyList");
                    this.OnPropertyChanged("IsResetVisible");
                }
            }
        }

        /// <summary>
        /// This works out to ShowCustomSelect or not ShowSelectDisabledMessage. Reset is therefore
        /// hidden only in grouped mode, when the custom editor is also off.
        /// </summary>
        public bool IsResetVisible {
            get {
                return this.ShowCustomSelect || this.ShowPropertyList;
            }
        }

        public bool ShowPropertyList {
            get {
                // The reverse of ShowSelectDisabledMessage used to disable the property list in bindings
                return !this.ShowSelectDisabledMessage &&
                        !this.ShowCustomSelect;
            }
        }
        public bool IsGroupByAvailable {
            get { return this.isGroupByAvailable; } 
            set {
                if (value != this.isGroupByAvailable) {
                    this.isGroupByAvailable = value;
                    this.OnPropertyChanged("IsGroupByAvailable");
                }
            }
        }

        public string CustomSelectExpression {
            get {
                return this.customSelectExpression;
            }

            // Each change to the expression refreshes the preview, so in custom mode the preview
            // follows what is typed.
            set {
                if (this.customSelectExpression != value) {
                    this.customSelectExpression = value;
                    this.OnPropertyChanged("CustomSelectExpression");
                    this.UpdatePreview();
                }
            }
        }

        public string SelectPreview {
            get {
                return this.selectPreview;
            }
            set {
                if (this.selectPreview != value) {
                    this.selectPreview = value;
                    this.OnPropertyChanged("SelectPreview");
                }
            }
        }

        public string GroupByPreview {
            get {
                return this.groupPreview;
            }
            set {
                if (this.groupPreview != value) {
                    this.groupPreview = value;
                    this.OnPropertyChanged("GroupByPreview");
                }
            }
        }

        /// <summary>
        /// Gets a reference to the list of properties containing an extra top-level item that enables selecting all the properties together.
        /// </summary>
        public ObservableCollection<SelectablePropertyItem> Properties {
            get {
                return this.properties;
            }
        }

        /// <summary>
        /// Restores the original state of the select configuration.
        /// </summary>
        public ICommand ResetCommand {
            // The command is created on first access and the same instance is returned afterwards.
            get {
                if (this.resetCommand == null) {
                    this.resetCommand = new RelayCommand(
                        o => {
                            this.ResetCommandHandler();
                        });
                }

                return this.resetCommand;
            }
        }

        /// <summary>
        /// Switches back to selecting properties, leaving grouping and the custom select.
        /// </summary>
        public ICommand DisableGroupingCommand {
            get {
                // This command is also created once and cached, in the same way as ResetCommand.
                if (this.disableGroupingCommand == null) {
                    this.disableGroupingCommand = new RelayCommand(
                        o => {
                            this.DisableCommandHandler();
                        });
                }

                return this.disableGroupingCommand;
            }
        }

        /// <summary>
        /// Resets the status of the form.
        /// </summary>
        public virtual void Reset() {
            // The list is emptied and '*' is added back first, which keeps it at index 0. Both
            // visibility flags then return to property-list mode.
            this.Properties.Clear();
            this.properties.Add(this.allPropertiesItem);
            this.ShowSelectDisabledMessage = false;
            this.ShowCustomSelect = false;
        }

        public void ResetCommandHandler() {
            // In custom mode the expression is emptied, which also updates the preview. Otherwise
            // '*' is checked, making the selection mean all properties.
            if (ShowCustomSelect) {
                this.CustomSelectExpression = string.Empty;
            } else {
                this.allPropertiesItem.IsSelected = true;
            }
        }

        public void DisableCommandHandler() {
            // Clearing both flags switches the page to the property list. The next Deactivate then
            // saves SelectProperties with the current checks instead of leaving the grouped
            // configuration alone.
            this.ShowSelectDisabledMessage = false;
            this.ShowCustomSelect = false;
            this.CustomSelectExpression = string.Empty;
            // UpdatePreview is called directly because the CustomSelectExpression setter refreshes
            // only when the value changes. An expression that is already empty would otherwise
            // leave the preview stale.
            UpdatePreview();
        }
    }
}
