/*
 * View model for the wizard page where the user picks a domain context type and one of its entity
 * sets. Initialize loads the available context types from the session's service provider. Activate
 * restores earlier choices from the session's DataSourceConfiguration, and Deactivate writes the
 * choices back along with the entity type and its properties. Property setters drive a cascade
 * through OnPropertyChanged. Choosing a context type refreshes the entity set list, which clears
 * the entity set choice. Validation marks the page valid only when both choices are consistent. If
 * the entity set differs from the one present at activation, the select, where and order-by
 * configurations in the session are replaced with fresh ones.
 */
namespace Telerik.OpenAccess.Web.Design {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess;

    /// <summary>
    /// Represents the view model for the select context type wizard page.
    /// </summary>
    public class SelectContextTypeViewModel : PartViewModel<ISelectContextTypeView> {
        /// <summary>
        /// Text shown through NoContextTypesMessage when Initialize finds no context types.
        /// </summary>
        internal const string NoContextTypesAvailable =
            "OpenAccessLinqDataSource was unable to find domain context instances for processing. You can try any of the following suggestions to resolve your issue:" +
            "\n" +
            "\u2022 If the domain context instance is available in a project from the current solution and it is referenced by the one containing the OpenAccessLinqDataSource, please compile the solution.\n" +
            "\u2022 If the domain context instance is available in a project from the current solution that is not referenced by the one containing the OpenAccessLinqDataSource, please add the required reference and compile the solution.";

        private IList<OpenAccessLinqDataSourceTypeItem> contextTypes;
        private IList<Tuple<string, Type>> entitySets;
        private OpenAccessLinqDataSourceTypeItem selectedContextType;
        private Tuple<string, Type> selectedEntitySet;
        /// <summary>
        /// The entity set held by the configuration when the page was activated; Deactivate
        /// compares against it to detect a change.
        /// </summary>
        private Tuple<string, Type> originalSelectedEntitySet;
        private bool isSelectEntitySetEnabled;
        private bool isNoContextTypesMessageVisible;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectContextTypeViewModel"/> class.
        /// </summary>
        public SelectContextTypeViewModel()
            : this(new SelectContextTypeView()) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectContextTypeViewModel"/> class.
        /// </summary>
        public SelectContextTypeViewModel(ISelectContextTypeView view)
            : base(view) {
        }

        #region IPartViewModel

        /// <summary>
        /// Called when the view model is being initialized.
        /// </summary>
        public override void Initialize(IStoreDataContainer session) {
            if (session == null) {
                throw new ArgumentNullException("session");
            }

            // The page starts invalid; only Validate, reached through the selection cascade, can
            // set it to true.
            this.IsDataValid = false;

            IServiceProvider serviceProvider = session.GetData<IServiceProvider>("ServiceProvider");
            if (serviceProvider == null) {
                throw new ArgumentOutOfRangeException("session");
            }

            IList<OpenAccessLinqDataSourceTypeItem> contextTypes = OpenAccessLinqDataSourceWorker.GetContextTypes(serviceProvider);

            // When the list is null or empty, ContextTypes stays unset and the message becomes
            // visible instead.
            if (contextTypes != null && contextTypes.Count > 0)
            {
                // This setter triggers OnPropertyChanged, which selects the first context type
                // and, through the cascade, fills EntitySets and validates.
                this.ContextTypes = contextTypes;
            }
            else
            {
                IsNoContextTypesMessageVisible = true;
            }
        }

        /// <summary>
        /// Called when the view model is being activated.
        /// </summary>
        public override void Activate(IStoreDataContainer session) {
            if (session == null) {
                throw new ArgumentNullException("session");
            }

            var configuration = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (configuration == null) {
                throw new ArgumentOutOfRangeException("configuration");
            }

            // The context type must be restored before the entity set. Changing the context type
            // repopulates EntitySets, and that clears SelectedEntitySet, which would wipe an
            // entity set restored earlier.
            if (configuration.ContextType != null) {
                this.SelectedContextType = configuration.ContextType;
            }

            if (configuration.EntitySet != null) {
                this.SelectedEntitySet = configuration.EntitySet;
                // Recorded only when the configuration already had an entity set, so on a first
                // visit no later change triggers a refresh.
                this.originalSelectedEntitySet = configuration.EntitySet;
            }
        }

        /// <summary>
        /// Called when the view model is being deactivated.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session) {
            if(session == null) {
                throw new ArgumentNullException("session");
            }

            var configuration = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (configuration == null) {
                throw new ArgumentOutOfRangeException("configuration");
            }

            // Both values are written even when null, which overwrites what the configuration
            // held.
            configuration.ContextType = this.SelectedContextType;
            configuration.EntitySet = this.SelectedEntitySet;

            // Without a selected entity set, EntityType and EntityProperties are left untouched.
            if (this.SelectedEntitySet != null) {
                OpenAccessLinqDataSourceTypeItem selectedEntityType = OpenAccessLinqDataSourceWorker.GetEntityTypeFromEntitySetType(this.SelectedEntitySet.Item2);

                configuration.EntityType = selectedEntityType;
                if (selectedEntityType != null) {
                    configuration.EntityProperties = OpenAccessLinqDataSourceWorker.GetProperties(selectedEntityType.Type, true, false);
                } else {
                    // An empty list rather than null, so configurations loaded from it see zero
                    // properties.
                    configuration.EntityProperties = new List<OpenAccessLinqDataSourcePropertyItem>(0);
                }
            }

            // Tuple is compared by reference here. The session configurations are reset only when
            // an entity set existed at activation and a different instance is now selected.
            if (this.originalSelectedEntitySet != null && this.originalSelectedEntitySet != this.SelectedEntitySet) {
                RefreshConfigurationsInSession(session);
            }
        }

        private void RefreshConfigurationsInSession(IStoreDataContainer session)
        {
            // Fresh instances replace whatever select, where and order-by settings were made for
            // the earlier entity set; the where key keeps its trailing space to match the wizard's
            // key.
            session.SetData("SelectConfiguration", new SelectConfiguration());
            session.SetData("WhereConfiguration ", new WhereConfiguration());
            session.SetData("OrderByConfiguration", new OrderByConfiguration());
        }

        /// <summary>
        /// Returns the Type held in Item2 of the selected item, or null when nothing is selected,
        /// for use by validation and the entity set lookup.
        /// </summary>
        private Type GetSelectedContextType() {
            if (this.SelectedContextType == null) {
                return null;
            }

            return this.SelectedContextType.Item2;
        }

        #endregion // IPartViewModel

        #region Properties

        /// <summary>
        /// Gets or sets a boolean that indicates whether or not the selection of an entity set is enabled.
        /// </summary>
        public bool IsSelectEntitySetEnabled {
            get {
                return this.isSelectEntitySetEnabled;
            }
            set {
                // Raises the change notification only when the value actually changes.
                if (this.isSelectEntitySetEnabled != value) {
                    this.isSelectEntitySetEnabled = value;
                    this.OnPropertyChanged("IsSelectEntitySetEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the available domain context types for the current wizard session.
        /// </summary>
        public IList<OpenAccessLinqDataSourceTypeItem> ContextTypes {
            get {
                return this.contextTypes;
            }
            set {
                // No equality check: assigning even the same list raises the notification, which
                // again selects the first context type.
                this.contextTypes = value;
                this.OnPropertyChanged("ContextTypes");
            }
        }

        /// <summary>
        /// Gets or sets the entity sets which are valid for the current domain context type.
        /// </summary>
        public IList<Tuple<string, Type>> EntitySets {
            get {
                return this.entitySets;
            }
            set {
                // Raising this notification always clears SelectedEntitySet through
                // OnPropertyChanged.
                this.entitySets = value;
                this.OnPropertyChanged("EntitySets");
            }
        }

        /// <summary>
        /// Gets or sets the currently selected domain context type.
        /// </summary>
        public OpenAccessLinqDataSourceTypeItem SelectedContextType {
            get {
                return this.selectedContextType;
            }
            set {
                // The cascade only runs for a different reference; setting the already-selected
                // item does nothing.
                if (this.selectedContextType != value) {
                    this.selectedContextType = value;
                    this.OnPropertyChanged("SelectedContextType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently selected entity set.
        /// </summary>
        public Tuple<string,Type> SelectedEntitySet {
            get {
                return this.selectedEntitySet;
            }
            set {
                if (this.selectedEntitySet != value) {
                    this.selectedEntitySet = value;
                    this.OnPropertyChanged("SelectedEntitySet");
                }
            }
        }

        /// <summary>
        /// Gets a message which is displayed in case no context types are available in the project.
        /// </summary>
        public string NoContextTypesMessage {
            get {
                return NoContextTypesAvailable;
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the contexts messge is visible.
        /// </summary>
        public bool IsNoContextTypesMessageVisible {
            get {
                return this.isNoContextTypesMessageVisible;
            }
            set {
                // Notifies only on an actual change.
                if (value != this.isNoContextTypesMessageVisible) {
                    this.isNoContextTypesMessageVisible = value;

                    this.OnPropertyChanged("IsNoContextTypesMessageVisible");
                }
            }
        }

        #endregion // Properties

        #region Overriden Methods

        /// <summary>
        /// The base notification is raised first, then the dependent updates run. For example,
        /// assigning ContextTypes selects item 0, which re-enables the entity set choice, loads its
        /// entity sets, clears the old entity set and validates.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName) {
            base.OnPropertyChanged(propertyName);
            
            if(propertyName == "SelectedContextType") {
                this.ToggleSelectEntitySetEnabled();
                // Order matters: enablement is computed, then EntitySets is replaced, which clears
                // SelectedEntitySet, and only then is the page validated against the cleared
                // choice.
                this.PopulateAvailableEntitySetsCollection();
                this.Validate();

                return;
            }

            if(propertyName == "SelectedEntitySet") {
                this.Validate();

                return;
            }

            if(propertyName == "EntitySets") {
                // Setting null raises SelectedEntitySet, and therefore Validate, only if an entity
                // set was selected before.
                this.SelectedEntitySet = null;
                
                return;
            }

            if(propertyName == "ContextTypes") {
                this.SelectFirstContextType();

                return;
            }
        }

        /// <summary>
        /// Validates the page's data.
        /// </summary>
        public override void Validate() {
            // Valid only if the context type derives from OpenAccessContext and a selected entity
            // set's type implements IQueryable. For example, a valid context with no entity set
            // chosen yields false.
            bool isValid = true;
                            
            Type contextType = this.GetSelectedContextType();
            if(contextType == null || !(typeof(OpenAccessContext).IsAssignableFrom(contextType))) {
                isValid = false;
            }

            if(isValid) {
                if(this.SelectedEntitySet != null) {
                    Type entitySetType = this.SelectedEntitySet.Item2;
                    // The context check must pass before the entity set type is inspected; a null
                    // entity set also makes the page invalid.
                    if(!typeof(System.Linq.IQueryable).IsAssignableFrom(entitySetType)) {
                        isValid = false;
                    }
                } else {
                    isValid = false;
                }
            }

            this.IsDataValid = isValid;
        }

        /// <summary>
        /// Gets the title of the wizard page view model.
        /// </summary>
        public override string Title {
            get {
                return "Select Telerik Data Access Context Type";
            }
        }

        /// <summary>
        /// Gets the short title of the wizard page view model.
        /// </summary>
        public override string ShortName {
            get {
                return "Select Telerik Data Access Context Type";
            }
        }

        #endregion // Overriden Methods

        private void SelectFirstContextType() {
            // An empty or null list leaves no selection, which through the cascade disables the
            // entity set choice and clears EntitySets.
            if (this.contextTypes != null && this.contextTypes.Count > 0) {
                this.SelectedContextType = this.contextTypes[0];
            } else {
                this.SelectedContextType = null;
            }
        }

        private void ToggleSelectEntitySetEnabled() {
            Type contextType = this.GetSelectedContextType();
            // Uses the same OpenAccessContext test as Validate, so the choice is enabled exactly
            // when the context type part of validation passes.
            if(contextType != null && typeof(Telerik.OpenAccess.OpenAccessContext).IsAssignableFrom(contextType)) {
                this.IsSelectEntitySetEnabled = true;
            } else {
                this.IsSelectEntitySetEnabled = false;
            }
        }

        private void PopulateAvailableEntitySetsCollection() {
            Type contextType = this.GetSelectedContextType();
            if(contextType != null && typeof(Telerik.OpenAccess.OpenAccessContext).IsAssignableFrom(contextType)) {
                
                // Entity sets are looked up only for a type that passed the OpenAccessContext
                // test.
                this.EntitySets = OpenAccessLinqDataSourceWorker.GetEntitySets(contextType, true, false);
            } else {
                // A null or unsuitable context type leaves no entity sets, and the resulting
                // notification clears SelectedEntitySet.
                this.EntitySets = null;
            }
        }
    }
}
