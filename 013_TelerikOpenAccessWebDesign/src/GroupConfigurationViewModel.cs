/*
 * Drives the group-by part of a data source configuration. The user picks a grouping key (none, an
 * entity property, or custom expressions), an order for the groups and a list of projections. The
 * view model keeps select, group-by and order-by preview text in step with those choices. Activate
 * reads DataSourceConfiguration and SelectConfiguration from the session and restores earlier
 * choices, and Deactivate writes the choices back. Initialize attaches the Projections change
 * handler and Finish or Cancel detach it. Every property change, including changes to the preview
 * properties themselves, goes through OnPropertyChanged and recomputes the previews, and the
 * equality checks in the setters end that loop once values stop changing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using System.Collections;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Key and projection choices live in observable collections and notifying properties so a
    /// bound view follows them, and the fixed key and it projections are shared by
    /// ResetCommandHandler, Activate, Deactivate and DeleteCommandHandler.
    /// </summary>
    public class GroupConfigurationViewModel : PartViewModel<IGroupConfigurationView>, IDataSourcePartViewModel
    {
        #region Private fields

        /// <summary>
        /// Grouping key choices in this order: GroupByNone, then every non-null entity property as
        /// given, then GroupByCustom; InitializeKeyAndSelectMembers fills it.
        /// </summary>
        private ObservableCollection<OpenAccessLinqDataSourcePropertyItem> keyMembers = new ObservableCollection<OpenAccessLinqDataSourcePropertyItem>();
        /// <summary>
        /// Members a projection can be built from: the same non-null entity properties as
        /// keyMembers, without the None and Custom entries.
        /// </summary>
        private ObservableCollection<OpenAccessLinqDataSourcePropertyItem> selectMembers = new ObservableCollection<OpenAccessLinqDataSourcePropertyItem>();
        private IList<OrderGroupsByMode> groupByModes = new List<OrderGroupsByMode>() { OrderGroupsByMode.None, OrderGroupsByMode.Key, OrderGroupsByMode.KeyDescending };
        /// <summary>
        /// After ResetCommandHandler this starts with keyProjection and itProjection, which
        /// DeleteCommandHandler refuses to remove; user projections follow them.
        /// </summary>
        private ObservableCollection<OpenAccessLinqDataSourceProjection> projections = new ObservableCollection<OpenAccessLinqDataSourceProjection>();
        private OpenAccessLinqDataSourcePropertyItem selectedKeyMember;
        private OpenAccessLinqDataSourcePropertyItem selectedProjectionMember;
        private OrderGroupsByMode selectedOrderGroupsBy;
        private string projectionAlias;
        private string customSelectExpression;
        private string customGroupExpression;
        private bool showCustomExpressions;
        private bool enableExpressionEditor;

        private ICommand resetCommand;
        private ICommand addCommand;
        private ICommand deleteCommand;

        /// <summary>
        /// Default view over the aggregate function list, narrowed by AggregateFunctionsFilter to
        /// the functions valid for the selected projection member's type.
        /// </summary>
        private ICollectionView aggregateFunctions;
        private OpenAccessLinqDataSourceAggregateFunctions selectedFunction;

        /// <summary>
        /// Fixed projection of the group key; UpdateDefaultProjections sets its alias to the
        /// selected key member's display name.
        /// </summary>
        private OpenAccessLinqDataSourceProjection keyProjection = new OpenAccessLinqDataSourceProjection(OpenAccessLinqDataSourceSelectBuilder.KeyField, OpenAccessLinqDataSourceAggregateFunctions.None, false, OpenAccessLinqDataSourceSelectBuilder.KeyField.Name);
        /// <summary>
        /// Fixed projection of the grouped items; InitializeDefaultProjections sets its alias to
        /// the entity set name.
        /// </summary>
        private OpenAccessLinqDataSourceProjection itProjection = new OpenAccessLinqDataSourceProjection(OpenAccessLinqDataSourceSelectBuilder.ItField, OpenAccessLinqDataSourceAggregateFunctions.None, false, OpenAccessLinqDataSourceSelectBuilder.ItField.Name);

        private string selectPreview;
        private string groupPreview;
        private string orderByKeyPreview;
        /// <summary>
        /// Projections of the non-grouped select, taken from SelectConfiguration in Activate and
        /// shown in the preview while GroupByNone is the key.
        /// </summary>
        private List<OpenAccessLinqDataSourceProjection> ungroupedProjections;

        #endregion

        #region Ctor.
        /// <summary>
        /// Creates new instance of this type.
        /// </summary>
        public GroupConfigurationViewModel() : this(new GroupConfigurationView())
        {
        }

        /// <summary>
        /// Creates new instance of this type.
        /// </summary>
        public GroupConfigurationViewModel(IGroupConfigurationView view)
            : base(view)
        {
            // Both default projections must not be deleted.
            keyProjection.CanBeDeleted = false;
            itProjection.CanBeDeleted = false;

            // Unknown is listed like the others, but the filter only lets through entries that
            // GetValidAggregates returns for the member's type.
            var aggregateFunc = new List<OpenAccessLinqDataSourceAggregateFunctions>() { OpenAccessLinqDataSourceAggregateFunctions.None,
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Average, 
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Count,
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Max,
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Min,
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Sum,
                                                                                        OpenAccessLinqDataSourceAggregateFunctions.Unknown};
            // The view wraps this local list; while no projection member is selected the filter
            // hides every entry.
            aggregateFunctions = CollectionViewSource.GetDefaultView(aggregateFunc);
            aggregateFunctions.Filter = new Predicate<object>(AggregateFunctionsFilter);
        }
        #endregion

        /// <summary>
        /// Clears all choices, then attaches ProjectionsChanged so adding or removing projections
        /// refreshes the select preview.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // Reset leaves both member lists empty and no key member selected until Activate fills
            // them.
            Reset();
            SubscribeToProjectionsChangedEvent();
        }

        /// <summary>
        /// Finish and Cancel only detach the handler attached in Initialize; writing the choices to
        /// the session happens in Deactivate.
        /// </summary>
        public override void Finish()
        {
            UnsubscribeFromProjectionsChangedEvent();
        }

        public override void Cancel()
        {
            UnsubscribeFromProjectionsChangedEvent();
        }

        /// <summary>
        /// Initializes groupped propeties view model.
        /// </summary>
        /// <param name="session">Object carrying initialization information.</param>
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // Both session entries are required; a missing one raises ArgumentOutOfRangeException
            // named after the entry.
            DataSourceConfiguration dataSourceConfiguration = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (dataSourceConfiguration == null)
            {
                throw new ArgumentOutOfRangeException("DataSourceConfguration");
            }

            SelectConfiguration selectConfiguration = session.GetData<SelectConfiguration>("SelectConfiguration");
            if (selectConfiguration == null)
            {
                throw new ArgumentOutOfRangeException("SelectConfiguration");
            }

            // Resetting first puts the fixed key and it projections back at the head of
            // Projections and clears custom text, so stored projections restored below follow
            // them. On a first visit KeyMembers is still empty, so the key member becomes null
            // here.
            ResetCommandHandler();
            ungroupedProjections = selectConfiguration.UngroupedProjections;

            var entityProperties = dataSourceConfiguration.EntityProperties;
            // The member lists are rebuilt only when the entity properties differ; otherwise they
            // are kept and ResetCommandHandler has already selected their first entries.
            if (Utils.AreCollectionsDifferent(entityProperties, this.KeyMembers))
            {
                InitializeKeyAndSelectMembers(entityProperties);

                // A rebuilt key list starts with GroupByNone, so grouping stays off unless the
                // stored mode below chooses otherwise.
                this.SelectedKeyMember = this.KeyMembers.FirstOrDefault();
                this.SelectedProjectionMember = this.SelectMembers.FirstOrDefault();
            }

            // Sets the it projection's alias and display name from the entity set's name and type.
            this.InitializeDefaultProjections(dataSourceConfiguration.EntitySet);

            if (selectConfiguration.SelectMode == DataSourceSelectMode.GroupByProperty)
            {
                // First throws InvalidOperationException if the stored GroupByField equals none of
                // the KeyMembers.
                SelectedKeyMember = this.KeyMembers.First(m => m.Equals(selectConfiguration.GroupByField));
                SelectedOrderGroupsBy = selectConfiguration.OrderGroupsBy;

                foreach (OpenAccessLinqDataSourceProjection p in selectConfiguration.GroupedProjections)
                {
                    // The fixed key and it projections were already added by ResetCommandHandler,
                    // so stored entries equal to them are skipped to avoid listing them twice.
                    if (keyProjection.Equals(p) || itProjection.Equals(p))
                    {
                        continue;
                    }

                    Projections.Add(p);
                }
            }
            else if (selectConfiguration.SelectMode == DataSourceSelectMode.Custom)
            {
                // Custom mode is represented by selecting the GroupByCustom sentinel; its setter
                // also turns on ShowCustomExpressions and the expression editor.
                SelectedKeyMember = SelectConfiguration.GroupByCustom;
                SelectedOrderGroupsBy = selectConfiguration.OrderGroupsBy;
                ShowCustomExpressions = true;
                CustomSelectExpression = selectConfiguration.CustomSelect;
                CustomGroupExpression = selectConfiguration.CustomGroupBy;
            }
        }

        #region Event handlers
        private void SubscribeToProjectionsChangedEvent()
        {
            if (Projections != null)
            {
                Projections.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ProjectionsChanged);
            }
        }

        /// <summary>
        /// Any add, remove or replace in Projections changes the select preview, so the previews
        /// are rebuilt.
        /// </summary>
        private void ProjectionsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdatePreview();
        }

        private void UnsubscribeFromProjectionsChangedEvent()
        {
            Projections.CollectionChanged -= ProjectionsChanged;

        }

        /// <summary>
        /// Every notification, from any property, recomputes all previews; the preview setters
        /// notify only on a real change, so the nested calls stop once the values match.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            UpdatePreview();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the default projections.
        /// </summary>
        /// <param name="endpointData">Name and type of the current db endpoint.</param>
        private void InitializeDefaultProjections(System.Tuple<string,System.Type> endpointData)
        {
            // Without endpoint data the it projection keeps its previous alias and display name.
            if (endpointData == null)
            {
                return;
            }
            string endpointItName = endpointData.Item1;
            string endpointItType = string.Empty;
            System.Type t = endpointData.Item2;
            if (t != null)
            {
                // With no type the display name below becomes "it ()".
                endpointItType = UIHelper.GetFriendlyTypeName(t);
            }
            // ItField is reached through the type, so this display name is not limited to this
            // instance. Example: a friendly type name Customer gives "it (Customer)".
            OpenAccessLinqDataSourceSelectBuilder.ItField.DisplayName = string.Format(CultureInfo.InvariantCulture, "it ({0})", endpointItType);
            itProjection.Alias = endpointItName;
        }

        /// <summary>
        /// Initializes Key members and Select members collections.
        /// </summary>
        /// <param name="entityProperties">Entity properties collection.</param>
        private void InitializeKeyAndSelectMembers(IList<OpenAccessLinqDataSourcePropertyItem> entityProperties)
        {
            // ResetCommandHandler and Activate rely on GroupByNone being first when they pick the
            // first key member.
            KeyMembers.Clear();
            SelectMembers.Clear();
            // Add the default "None" member
            KeyMembers.Add(SelectConfiguration.GroupByNone);

            foreach (OpenAccessLinqDataSourcePropertyItem m in entityProperties)
            {
                if (m != null)
                {
                    KeyMembers.Add(m);
                    SelectMembers.Add(m);
                }
            }

            // Add the default "Custom" member
            KeyMembers.Add(SelectConfiguration.GroupByCustom);
        }

        /// <summary>
        /// Writes this part's choices into the session's SelectConfiguration; the grouped fields
        /// are cleared first so only the chosen mode's values remain.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            SelectConfiguration selectConfiguration = session.GetData<SelectConfiguration>("SelectConfiguration");
            if (selectConfiguration == null)
            {
                throw new ArgumentOutOfRangeException("SelectConfiguration");
            }

            // Reset everything.
            selectConfiguration.CustomGroupBy = string.Empty;
            selectConfiguration.CustomSelect = string.Empty;
            selectConfiguration.GroupByField = null;
            selectConfiguration.OrderGroupsBy = SelectedOrderGroupsBy;
            selectConfiguration.GroupedProjections.Clear();

            // For GroupByNone the ungrouped projections are left as they are and the mode returns
            // to plain property selection. With no key member selected at all, the mode stays
            // unchanged while the grouped fields remain cleared.
            if (SelectedKeyMember == SelectConfiguration.GroupByNone)
            {
                selectConfiguration.SelectMode = DataSourceSelectMode.SelectProperties;
                selectConfiguration.OrderGroupsBy = OrderGroupsByMode.None;
            }
            else if (SelectedKeyMember == SelectConfiguration.GroupByCustom)
            {
                // Custom and property grouping both empty UngroupedProjections, so only the
                // grouped form is kept.
                selectConfiguration.SelectMode = DataSourceSelectMode.Custom;
                selectConfiguration.CustomGroupBy = this.CustomGroupExpression;
                selectConfiguration.CustomSelect = this.CustomSelectExpression;
                selectConfiguration.UngroupedProjections.Clear();
            }
            else if (SelectedKeyMember != null)
            {
                // GroupedProjections receives every current projection, including the fixed key
                // and it entries, which Activate skips when restoring.
                selectConfiguration.SelectMode = DataSourceSelectMode.GroupByProperty;
                selectConfiguration.GroupByField = SelectedKeyMember;
                selectConfiguration.GroupedProjections.AddRange(Projections);
                selectConfiguration.UngroupedProjections.Clear();
            }
        }

        /// <summary>
        /// Preview per key choice: for None the ungrouped projections with no group or order text,
        /// for Custom the user's expressions, for a property the current projections and the
        /// property name. With no key member selected the previous previews stay.
        /// </summary>
        public void UpdatePreview()
        {
            if (SelectedKeyMember == SelectConfiguration.GroupByNone)
            {
                SelectPreview = SelectConfiguration.GetProjectionsAsString(ungroupedProjections);
                GroupByPreview = string.Empty;
                OrderByKeyPreview = string.Empty;
            }
            else if (SelectedKeyMember == SelectConfiguration.GroupByCustom)
            {
                SelectPreview = this.CustomSelectExpression;
                GroupByPreview = this.CustomGroupExpression;
                // The order text is the mode's Name, or an empty string when no mode is set.
                OrderByKeyPreview = SelectedOrderGroupsBy != null ? SelectedOrderGroupsBy.Name : string.Empty;
            }
            else if (SelectedKeyMember != null)
            {
                SelectPreview = SelectConfiguration.GetProjectionsAsString(Projections);
                GroupByPreview = this.SelectedKeyMember.Name;
                OrderByKeyPreview = SelectedOrderGroupsBy != null ? SelectedOrderGroupsBy.Name : string.Empty;
            }
        }

        /// <summary>
        /// Resets the groupped projections.
        /// </summary>
        public void Reset()
        {
            // Unlike ResetCommandHandler, this also empties both member lists, leaves Projections
            // without the fixed key and it entries and selects no key or projection member.
            KeyMembers.Clear();
            SelectMembers.Clear();
            CustomSelectExpression = string.Empty;
            CustomGroupExpression = string.Empty;
            ProjectionAlias = string.Empty;
            Projections.Clear();
            SelectedKeyMember = null;
            SelectedOrderGroupsBy = OrderGroupsByMode.None;
            SelectedProjectionMember = null;
            ShowCustomExpressions = false;
        }
        #endregion

        #region Command handlers

        /// <summary>
        /// Restores defaults while keeping the member lists: only the fixed key and it projections,
        /// the first key member (GroupByNone once the lists are built), no group ordering and the
        /// first select member. Each setter here also refreshes the previews.
        /// </summary>
        internal void ResetCommandHandler()
        {
            CustomSelectExpression = string.Empty;
            CustomGroupExpression = string.Empty;
            ProjectionAlias = string.Empty;
            Projections.Clear();
            // Add default projections - key and it.
            Projections.Add(keyProjection);
            Projections.Add(itProjection);
            SelectedKeyMember = KeyMembers.FirstOrDefault();
            SelectedOrderGroupsBy = OrderGroupsByMode.None;
            SelectedProjectionMember = SelectMembers.FirstOrDefault();
            ShowCustomExpressions = false;
        }

        internal void AddCommandHandler()
        {
            // The new projection is appended after the fixed ones, which notifies
            // ProjectionsChanged and updates the select preview.
            OpenAccessLinqDataSourceProjection projection = new OpenAccessLinqDataSourceProjection(this.SelectedProjectionMember, this.SelectedFunction, true, this.ProjectionAlias);
            this.Projections.Add(projection);
            // Clearing the alias disables AddCommand until an alias is typed or suggested again by
            // changing the member or function.
            ProjectionAlias = string.Empty;
        }

        /// <summary>
        /// Anything that is not a projection is ignored, and the fixed key and it projections are
        /// recognised by reference and never removed.
        /// </summary>
        internal void DeleteCommandHandler(object p)
        {
            OpenAccessLinqDataSourceProjection aliasedDSProjection = p as OpenAccessLinqDataSourceProjection;

            if (aliasedDSProjection == null)
            {
                return;
            }

            if (aliasedDSProjection == keyProjection || aliasedDSProjection == itProjection)
            {
                return;
            }

            this.Projections.Remove(aliasedDSProjection);
        }

        /// <summary>
        /// Example: a key member with DisplayName City gives the key field display name "key
        /// (City)" and the alias City; for None, Custom or null they become "key" and an empty
        /// alias.
        /// </summary>
        private void UpdateDefaultProjections()
        {
            // Key projection alias equal to display name of the selected member.
            if (this.SelectedKeyMember != null && this.SelectedKeyMember != SelectConfiguration.GroupByNone && this.SelectedKeyMember != SelectConfiguration.GroupByCustom)
            {
                // KeyField is reached through the type, so this display name is not limited to
                // this instance.
                OpenAccessLinqDataSourceSelectBuilder.KeyField.DisplayName = string.Format(CultureInfo.InvariantCulture, "key ({0})", this.SelectedKeyMember.DisplayName);
                keyProjection.Alias = this.SelectedKeyMember.DisplayName;
            }
            else
            {
                // None or custom selected
                OpenAccessLinqDataSourceSelectBuilder.KeyField.DisplayName = "key";
                keyProjection.Alias = string.Empty;

            }

            // The alias changed inside an existing projection, so Projections is announced as
            // changed; through OnPropertyChanged this also rebuilds the previews.
            OnPropertyChanged("Projections");            
        }
        #endregion

        #region Aggregate functions validation

        /// <summary>
        /// With no member selected, or an item that is not an aggregate function, nothing passes.
        /// The filter runs again through Refresh whenever SelectedProjectionMember changes.
        /// </summary>
        private bool AggregateFunctionsFilter(object o)
        {
            if (SelectedProjectionMember == null)
            {
                return false;
            }

            OpenAccessLinqDataSourceAggregateFunctions function = o as OpenAccessLinqDataSourceAggregateFunctions;
            if (function == null)
            {
                return false;
            }

            List<OpenAccessLinqDataSourceAggregateFunctions> validAggregates = OpenAccessLinqDataSourceProjection.GetValidAggregates(this.SelectedProjectionMember.Type);
            return validAggregates.Contains(function);
        }
        #endregion

        #region Properties

        #region Public Properties
        /// <summary>
        /// The title is fixed and the short name is empty.
        /// </summary>
        public override string Title
        {
            get { return "GroupBy"; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        public ObservableCollection<OpenAccessLinqDataSourcePropertyItem> KeyMembers
        {
            get { return keyMembers; }
        }

        public ObservableCollection<OpenAccessLinqDataSourcePropertyItem> SelectMembers
        {
            get { return selectMembers; }
        }

        public OpenAccessLinqDataSourcePropertyItem SelectedKeyMember
        {
            get { return selectedKeyMember; }
            set
            {
                // ShowOrderGroupsBy is derived from this value, so it is announced here.
                // UpdateDefaultProjections then renames the key projection and refreshes the
                // previews. A null value enables the expression editor, because only GroupByNone
                // disables it.
                if (selectedKeyMember != value)
                {
                    selectedKeyMember = value;
                    OnPropertyChanged("SelectedKeyMember");
                    OnPropertyChanged("ShowOrderGroupsBy");
                    this.UpdateDefaultProjections();
                    this.EnableExpressionEditor = selectedKeyMember != SelectConfiguration.GroupByNone;
                    this.ShowCustomExpressions = this.SelectedKeyMember == SelectConfiguration.GroupByCustom;
                }
            }
        }

        public OpenAccessLinqDataSourcePropertyItem SelectedProjectionMember
        {
            get { return selectedProjectionMember; }
            set
            {
                if (selectedProjectionMember != value)
                {
                    selectedProjectionMember = value;
                    OnPropertyChanged("SelectedProjectionMember");
                    // The valid aggregates depend on the member's type, so the function list is
                    // filtered again, then a new alias is suggested, replacing any typed one.
                    this.AggregateFunctions.Refresh();
                    this.SuggestProjectionAlias();
                }
            }
        }

        public IList<OrderGroupsByMode> GroupByModes
        {
            get { return groupByModes; }
        }

        public OrderGroupsByMode SelectedOrderGroupsBy
        {
            get { return selectedOrderGroupsBy; }
            set
            {
                if (selectedOrderGroupsBy != value)
                {
                    selectedOrderGroupsBy = value;
                    OnPropertyChanged("SelectedOrderGroupsBy");
                }
            }
        }

        public ICommand ResetCommand
        {
            get
            {
                if (resetCommand == null)
                {
                    // Each command is created on first access and then reused.
                    this.resetCommand = new RelayCommand(o => this.ResetCommandHandler());
                }

                return resetCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    // Add is enabled only with a non-empty alias, a selected projection member and
                    // a selected aggregate function.
                    this.addCommand = new RelayCommand(o => this.AddCommandHandler(), o => !string.IsNullOrEmpty(this.ProjectionAlias) && this.SelectedProjectionMember != null && this.SelectedFunction != null);
                }

                return addCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    // The command parameter is the projection to delete.
                    this.deleteCommand = new RelayCommand(o => this.DeleteCommandHandler(o));
                }

                return deleteCommand;
            }
        }

        public ICollectionView AggregateFunctions
        {
            get
            {
                return aggregateFunctions;
            }
        }

        public ObservableCollection<OpenAccessLinqDataSourceProjection> Projections
        {
            get { return projections; }
        }

        public string ProjectionAlias
        {
            get { return projectionAlias; }
            set
            {
                if (projectionAlias != value)
                {
                    projectionAlias = value;
                    OnPropertyChanged("ProjectionAlias");
                }
            }
        }

        public string CustomSelectExpression
        {
            get { return customSelectExpression; }
            set
            {
                if (customSelectExpression != value)
                {
                    customSelectExpression = value;
                    OnPropertyChanged("CustomSelectExpression");
                }
            }
        }

        public string CustomGroupExpression
        {
            get { return customGroupExpression; }
            set
            {
                if (customGroupExpression != value)
                {
                    customGroupExpression = value;
                    OnPropertyChanged("CustomGroupExpression");
                }
            }
        }

        public string SelectPreview
        {
            get { return selectPreview; }
            set
            {
                if (selectPreview != value)
                {
                    selectPreview = value;
                    OnPropertyChanged("SelectPreview");
                }
            }
        }

        public string GroupByPreview
        {
            get { return groupPreview; }
            set
            {
                if (groupPreview != value)
                {
                    groupPreview = value;
                    OnPropertyChanged("GroupByPreview");
                }
            }
        }

        public string OrderByKeyPreview
        {
            get { return orderByKeyPreview; }
            set
            {
                if (orderByKeyPreview != value)
                {
                    orderByKeyPreview = value;
                    OnPropertyChanged("OrderByKeyPreview");
                }
            }
        }

        public bool ShowCustomExpressions
        {
            get { return showCustomExpressions; }
            set
            {
                if (showCustomExpressions != value)
                {
                    showCustomExpressions = value;
                    OnPropertyChanged("ShowCustomExpressions");
                }
            }
        }
        /// <summary>
        /// False with no key member or with GroupByNone; true otherwise, Custom included.
        /// </summary>
        public bool ShowOrderGroupsBy
        {
            get { return SelectedKeyMember == null ? false : SelectedKeyMember != SelectConfiguration.GroupByNone; }
        }

        public OpenAccessLinqDataSourceAggregateFunctions SelectedFunction
        {
            get { return selectedFunction; }
            set
            {
                if (selectedFunction != value)
                {
                    selectedFunction = value;
                    OnPropertyChanged("SelectedFunction");
                    // A new function also suggests a new alias, replacing whatever the user typed.
                    this.SuggestProjectionAlias();
                }
            }
        }

        public bool EnableExpressionEditor
        {
            get { return enableExpressionEditor; }
            set
            {
                if (enableExpressionEditor != value)
                {
                    enableExpressionEditor = value;
                    OnPropertyChanged("EnableExpressionEditor");
                }
            }
        }
        #endregion

        #endregion

        #region Helper methods

        /// <summary>
        /// Suggests an alias for the projection that is built based on the selected aggregate function and selected member.
        /// </summary>
        private void SuggestProjectionAlias()
        {
            // Without a member no alias is suggested and the current one stays. Otherwise
            // GetDefaultAlias builds it from the current function, which may still be null, and
            // the member's display name.
            if (this.SelectedProjectionMember == null)
            {
                return;
            }

            this.ProjectionAlias = OpenAccessLinqDataSourceProjection.GetDefaultAlias(this.SelectedFunction, this.SelectedProjectionMember.DisplayName);
        }

        #endregion

    }
}
