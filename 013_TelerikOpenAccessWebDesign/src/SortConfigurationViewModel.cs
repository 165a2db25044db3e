/*
 * Drives a designer step that picks up to three sort levels for a LINQ data source, and also holds
 * a class that moves a where clause between a saved state and an editable form.
 * SortConfigurationViewModel must be initialized first: Initialize resets the flags and subscribes
 * to the embedded custom-clause editor, and Finish or Cancel unsubscribe again. Activate loads the
 * selectable properties and an OrderByConfiguration from the session, and Deactivate writes the
 * user's choices back to that same configuration object. Every setter funnels through the
 * overridden OnPropertyChanged, which cascades: choosing or clearing a level enables or clears the
 * levels after it and refreshes OrderByPreview. WhereConfiguration loads a where clause by asking
 * a builder to parse it, keeps the raw text and parameters when parsing yields nothing, and saves
 * whichever form is active.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using WC = System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    #region SortConfigurationViewModel

    /// <summary>
    /// Keeps three sort levels (OrderBy, ThenBy, SecondThenBy), each with a member, an ascending
    /// flag and enable flags for the view, plus an alternative free-text clause held by
    /// CustomParameterEditorViewModel.
    /// </summary>
    public class SortConfigurationViewModel : PartViewModel<IView>, IDataSourcePartViewModel
    {
        private bool isCustomOrderByClause;
        private bool isThenByEnabled;
        private bool isSecondThenByEnabled;
        private bool isOrderByAscending;
        private bool isThenByAscending;
        private bool isSecondThenByAscending;
        private bool isOrderByAscendingEnabled;
        private bool isThenByAscendingEnabled;
        private bool isSecondThenByAscendingEnabled;
        private string orderByPreview;

        /// <summary>
        /// Starts empty so bindings see a list before Activate replaces it with the session's
        /// properties.
        /// </summary>
        private IList<OpenAccessLinqDataSourcePropertyItem> orderByMembers = new List<OpenAccessLinqDataSourcePropertyItem>();
        private OpenAccessLinqDataSourcePropertyItem orderByMember;
        private OpenAccessLinqDataSourcePropertyItem thenByMember;
        private OpenAccessLinqDataSourcePropertyItem secondThenByMember;

        /// <summary>
        /// The embedded editor for a hand-written sort clause and its parameters; its
        /// ParameterClause and IsParameterClauseAutoGenerated changes are forwarded to
        /// UpdatePreview while subscribed.
        /// </summary>
        private CustomParameterEditorViewModel customParameterEditorViewModel = new CustomParameterEditorViewModel(new CustomExpressionView(), "OrderBy");

        private ICommand resetCommand;

        /// <summary>
        /// Builds its own SortConfigurationView when no view is supplied.
        /// </summary>
        public SortConfigurationViewModel()
            : this(new SortConfigurationView())
        {
        }

        public SortConfigurationViewModel(ISortConfigurationView view)
            : base(view)
        {
        }

        public CustomParameterEditorViewModel CustomParameterEditorViewModel
        {
            get { return customParameterEditorViewModel; }
            set
            {
                if (value != this.customParameterEditorViewModel)
                {
                    this.customParameterEditorViewModel = value;
                    this.OnPropertyChanged("CustomParameterEditorViewModel");
                }
            }
        }

        /// <summary>
        /// Switches between the custom clause and the three-level picker; it also raises
        /// IsRegularOrderByClause, because that property is computed from this field and has no
        /// setter of its own.
        /// </summary>
        public bool IsCustomOrderByClause
        {
            get
            {
                return this.isCustomOrderByClause;
            }
            set
            {
                if (value != this.isCustomOrderByClause)
                {
                    this.isCustomOrderByClause = value;
                    this.OnPropertyChanged("IsCustomOrderByClause");
                    this.OnPropertyChanged("IsRegularOrderByClause");
                }
            }
        }

        public bool IsRegularOrderByClause
        {
            get { return this.isCustomOrderByClause == false; }
        }

        public bool IsThenByEnabled
        {
            get
            {
                return this.isThenByEnabled;
            }
            set
            {
                if (value != this.isThenByEnabled)
                {
                    this.isThenByEnabled = value;
                    this.OnPropertyChanged("IsThenByEnabled");
                }
            }
        }

        public bool IsSecondThenByEnabled
        {
            get
            {
                return this.isSecondThenByEnabled;
            }
            set
            {
                if (value != this.isSecondThenByEnabled)
                {
                    this.isSecondThenByEnabled = value;
                    this.OnPropertyChanged("IsSecondThenByEnabled");
                }
            }
        }

        /// <summary>
        /// Raises IsOrderByDescending too, so radio-style bindings to both sides stay in step; the
        /// overridden OnPropertyChanged also refreshes the preview on this name.
        /// </summary>
        public bool IsOrderByAscending
        {
            get
            {
                return this.isOrderByAscending;
            }
            set
            {
                if (value != this.isOrderByAscending)
                {
                    isOrderByAscending = value;
                    this.OnPropertyChanged("IsOrderByAscending");
                    this.OnPropertyChanged("IsOrderByDescending");
                }
            }
        }

        public bool IsThenByAscending
        {
            get
            {
                return this.isThenByAscending;
            }
            set
            {
                if (value != this.isThenByAscending)
                {
                    this.isThenByAscending = value;
                    this.OnPropertyChanged("IsThenByAscending");
                    this.OnPropertyChanged("IsThenByDescending");
                }
            }
        }

        public bool IsSecondThenByAscending
        {
            get
            {
                return isSecondThenByAscending;
            }
            set
            {
                if (value != isSecondThenByAscending)
                {
                    isSecondThenByAscending = value;
                    this.OnPropertyChanged("IsSecondThenByAscending");
                    this.OnPropertyChanged("IsSecondThenByDescending");
                }
            }
        }

        /// <summary>
        /// Stores no state of its own: setting Descending to true writes false to
        /// IsOrderByAscending, which raises the change events for both names.
        /// </summary>
        public bool IsOrderByDescending
        {
            get
            {
                return IsOrderByAscending == false;
            }
            set
            {
                IsOrderByAscending = (value == false);
            }
        }


        public bool IsThenByDescending
        {
            get
            {
                return IsThenByAscending == false;
            }
            set
            {
                IsThenByAscending = (value == false);
            }
        }

        public bool IsSecondThenByDescending
        {
            get
            {
                return IsSecondThenByAscending == false;
            }
            set
            {
                IsSecondThenByAscending = (value == false);
            }
        }

        /// <summary>
        /// Lets the view grey out the direction choice; ApplyOrderByMemberSet turns it on only
        /// while OrderByMember is a real property and not OrderByNone.
        /// </summary>
        public bool IsOrderByAscendingEnabled
        {
            get
            {
                return isOrderByAscendingEnabled;
            }
            set
            {
                if (value != isOrderByAscendingEnabled)
                {
                    isOrderByAscendingEnabled = value;
                    this.OnPropertyChanged("IsOrderByAscendingEnabled");
                }
            }
        }

        public bool IsThenByAscendingEnabled
        {
            get
            {
                return this.isThenByAscendingEnabled;
            }
            set
            {
                if (value != this.isThenByAscendingEnabled)
                {
                    this.isThenByAscendingEnabled = value;
                    this.OnPropertyChanged("IsThenByAscendingEnabled");
                }
            }
        }

        public bool IsSecondThenByAscendingEnabled
        {
            get
            {
                return this.isSecondThenByAscendingEnabled;
            }
            set
            {
                if (value != this.isSecondThenByAscendingEnabled)
                {
                    this.isSecondThenByAscendingEnabled = value;
                    this.OnPropertyChanged("IsSecondThenByAscendingEnabled");
                }
            }
        }



        /// <summary>
        /// Only a changed value raises the event, so assigning the current member again does not
        /// run the enable/clear cascade in OnPropertyChanged.
        /// </summary>
        public OpenAccessLinqDataSourcePropertyItem OrderByMember
        {
            get { return orderByMember; }
            set
            {
                if (value != orderByMember)
                {
                    orderByMember = value;
                    this.OnPropertyChanged("OrderByMember");
                }
            }
        }

        public OpenAccessLinqDataSourcePropertyItem ThenByMember
        {
            get
            {
                return this.thenByMember;
            }
            set
            {
                if (value != this.thenByMember)
                {
                    this.thenByMember = value;
                    this.OnPropertyChanged("ThenByMember");
                }
            }
        }

        public OpenAccessLinqDataSourcePropertyItem SecondThenByMember
        {
            get
            {
                return this.secondThenByMember;
            }
            set
            {
                if (value != this.secondThenByMember)
                {
                    this.secondThenByMember = value;
                    this.OnPropertyChanged("SecondThenByMember");
                }
            }
        }


        /// <summary>
        /// Unlike the other setters, this has no equality check, so each assignment raises the
        /// event, and OnPropertyChanged then calls Reset and clears all three levels.
        /// </summary>
        public IList<OpenAccessLinqDataSourcePropertyItem> OrderByMembers
        {
            get { return orderByMembers; }
            set
            {
                orderByMembers = value;
                this.OnPropertyChanged("OrderByMembers");
            }
        }

        public string OrderByPreview
        {
            get { return this.orderByPreview; }
            set
            {
                if (value != this.orderByPreview)
                {
                    this.orderByPreview = value;
                    this.OnPropertyChanged("OrderByPreview");
                }
            }
        }

        /// <summary>
        /// Created once on first read and reused; the command parameter is ignored and Reset is
        /// always called.
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                if (this.resetCommand == null)
                {
                    this.resetCommand = new RelayCommand(data => this.Reset());
                }
                return this.resetCommand;
            }
        }

        /// <summary>
        /// Fixed caption for this step in the designer.
        /// </summary>
        public override string Title
        {
            get { return "OrderBy"; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Writing true to the three ascending flags raises their change events, because the fields
        /// start false, so the preview is computed once here. With no member chosen yet the preview
        /// is the empty statement.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            this.IsThenByEnabled = false;
            this.IsSecondThenByEnabled = false;
            this.IsOrderByAscendingEnabled = false;
            this.IsThenByAscendingEnabled = false;
            this.IsSecondThenByAscendingEnabled = false;
            this.IsOrderByAscending = true;
            this.IsThenByAscending = true;
            this.IsSecondThenByAscending = true;

            this.CustomParameterEditorViewModel.Initialize(session);
            this.CustomParameterEditorViewModel.HasAutoGeneratedClauseOption = true;
            this.CustomParameterEditorViewModel.HasCustomClauseOption = true;

            this.SubscribeToExpressionsChangedEvent();
        }

        /// <summary>
        /// Finish and Cancel both only unsubscribe; neither writes back to the session, since that
        /// happens in Deactivate.
        /// </summary>
        public override void Finish()
        {
            this.UnsubscribeFromExpressionsChangedEvent();
        }

        public override void Cancel()
        {
            this.UnsubscribeFromExpressionsChangedEvent();
        }

        private void SubscribeToExpressionsChangedEvent()
        {
            this.CustomParameterEditorViewModel.PropertyChanged += this.CustomParameterEditorViewModel_PropertyChanged;
        }

        private void UnsubscribeFromExpressionsChangedEvent()
        {
            this.CustomParameterEditorViewModel.PropertyChanged -= this.CustomParameterEditorViewModel_PropertyChanged;
        }

        /// <summary>
        /// Filters the editor's notifications so that only clause text or auto-generate changes
        /// rebuild the preview.
        /// </summary>
        private void CustomParameterEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParameterClause" || e.PropertyName == "IsParameterClauseAutoGenerated")
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// Order matters: assigning OrderByMembers triggers Reset, which sets every level back to
        /// OrderByNone, and only after that does ApplyConfiguration restore the saved levels.
        /// Swapping the two steps would wipe the restored values.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            DataSourceConfiguration dataSourceConfiguration = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");

            // A session without a DataSourceConfiguration entry is rejected before any state is
            // changed.
            if (dataSourceConfiguration == null)
                throw new ArgumentOutOfRangeException("dataSourceConfiguration");

            var properties = new List<OpenAccessLinqDataSourcePropertyItem>();
            // OrderByNone is always the first entry, so each level can be cleared from the list;
            // entity properties follow when present.
            properties.Add(OrderByConfiguration.OrderByNone);

            if (dataSourceConfiguration.EntityProperties != null)
            {
                properties.AddRange(dataSourceConfiguration.EntityProperties);
            }

            OrderByMembers = properties;

            OrderByConfiguration orderByConfiguration = session.GetData<OrderByConfiguration>("OrderByConfiguration");
            if (orderByConfiguration == null)
                throw new ArgumentOutOfRangeException("session");

            this.ApplyConfiguration(orderByConfiguration);
        }

        /// <summary>
        /// Writes the current view state into the session's OrderByConfiguration; the object is
        /// changed in place, so no store call follows.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            OrderByConfiguration orderByConfiguration = session.GetData<OrderByConfiguration>("OrderByConfiguration");
            if (orderByConfiguration == null)
                throw new ArgumentOutOfRangeException("session");

            this.ConfigureOrderByExpressions(orderByConfiguration);
        }

        /// <summary>
        /// Sets the mode flag first, then fills only the matching half; the other half keeps
        /// whatever it held before.
        /// </summary>
        private void ApplyConfiguration(OrderByConfiguration configuration)
        {
            if (configuration.IsCustomOrderBy == true)
            {
                this.IsCustomOrderByClause = true;
                this.ApplyCustomOrderByConfiguration(configuration);
                return;
            }

            this.IsCustomOrderByClause = false;
            this.ApplyOrderByConfiguration(configuration);
        }

        /// <summary>
        /// Applies the saved fields in position order 0, 1, 2. Example: saved [Name asc, Id desc]
        /// sets OrderByMember to Name, and because ThenByMember is still OrderByNone at that moment
        /// the cascade clears SecondThenBy. Position 1 then sets Id, which enables the SecondThenBy
        /// level. With more than three saved fields, the fourth throws.
        /// </summary>
        private void ApplyOrderByConfiguration(OrderByConfiguration configuration)
        {
            if (configuration.SelectedOrderByFields == null)
            {
                return;
            }

            int count = configuration.SelectedOrderByFields.Count;
            for (int i = 0; i < count; i++)
            {
                OrderByConfiguration.OrderByExpression orderByExpression = configuration.SelectedOrderByFields[i];
                this.ApplyOrderByExpression(orderByExpression, i);
            }
        }

        /// <summary>
        /// The editor's parameter list is cleared and rebuilt from the saved parameters, each one
        /// wrapped by the editor's CreateParameterExpressionItem; a null parameter collection
        /// leaves the list empty.
        /// </summary>
        private void ApplyCustomOrderByConfiguration(OrderByConfiguration configuration)
        {
            this.CustomParameterEditorViewModel.ParameterClause = configuration.CustomOrderByClause;
            this.CustomParameterEditorViewModel.IsParameterClauseAutoGenerated = configuration.IsAutoGenerateOrderByClause;
            this.CustomParameterEditorViewModel.ParameterExpressions.Clear();

            if (configuration.CustomParameters != null)
            {
                foreach (WC.Parameter item in configuration.CustomParameters)
                {
                    ParameterExpressionItem newItem = this.CustomParameterEditorViewModel.CreateParameterExpressionItem(item);
                    this.CustomParameterEditorViewModel.ParameterExpressions.Add(newItem);
                }
            }
        }

        /// <summary>
        /// Positions map to the three fixed levels; any other index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ApplyOrderByExpression(OrderByConfiguration.OrderByExpression expression, int orderByPosition)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            switch (orderByPosition)
            {
                case 0:
                    OrderByMember = expression.Field;
                    IsOrderByAscending = expression.IsAsc;
                    break;
                case 1:
                    ThenByMember = expression.Field;
                    IsThenByAscending = expression.IsAsc;
                    break;
                case 2:
                    this.SecondThenByMember = expression.Field;
                    this.IsSecondThenByAscending = expression.IsAsc;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("orderByPosition");
            }
        }

        /// <summary>
        /// The base call runs first, so bindings are notified before the cascade below changes
        /// further properties, and each of those changes comes back through this method.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Any new member list invalidates the current picks, so every level is reset.
            if (propertyName == "OrderByMembers")
            {
                Reset();
            }
            else if ((propertyName == "OrderByMember"))
            {
                this.ApplyOrderByMemberSet();
                this.UpdatePreview();
            }
            else if (propertyName == "ThenByMember")
            {
                this.ApplyThenByMemberSet();
                this.UpdatePreview();
            }
            else if (propertyName == "SecondThenByMember")
            {
                this.ApplySecondThenByMemberSet();
                this.UpdatePreview();
            }
            else if (propertyName == "IsOrderByAscending" || propertyName == "IsThenByAscending" || propertyName == "IsSecondThenByAscending")
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// Only the direction toggle depends on the last level; it has no later level to clear.
        /// </summary>
        private void ApplySecondThenByMemberSet()
        {
            if (SecondThenByMember != null && SecondThenByMember != OrderByConfiguration.OrderByNone)
            {
                IsSecondThenByAscendingEnabled = true;
            }
            else
            {
                this.IsSecondThenByAscendingEnabled = false;
            }
        }

        /// <summary>
        /// Clearing ThenBy also forces SecondThenBy to OrderByNone, so a third level never stands
        /// without a second. That assignment re-enters OnPropertyChanged only if the value actually
        /// changed.
        /// </summary>
        private void ApplyThenByMemberSet()
        {
            if (ThenByMember != null && ThenByMember != OrderByConfiguration.OrderByNone)
            {
                this.IsThenByAscendingEnabled = true;
                this.IsSecondThenByEnabled = true;
            }
            else
            {
                IsThenByAscendingEnabled = false;
                IsSecondThenByEnabled = false;
                SecondThenByMember = OrderByConfiguration.OrderByNone;
            }
        }

        /// <summary>
        /// When the first level is set, the third level stays available only if ThenBy already
        /// holds a real property. When the first level is cleared, both later levels go back to
        /// OrderByNone, and their own handlers then switch off their direction toggles.
        /// </summary>
        private void ApplyOrderByMemberSet()
        {
            if (OrderByMember != null && OrderByMember != OrderByConfiguration.OrderByNone)
            {
                this.IsOrderByAscendingEnabled = true;
                this.IsThenByEnabled = true;

                if (ThenByMember != null && ThenByMember != OrderByConfiguration.OrderByNone)
                {
                    this.IsSecondThenByEnabled = true;
                }
                else
                {
                    this.IsSecondThenByEnabled = false;
                    // This is the step that clears SecondThenBy while positions are applied in
                    // order, before ThenBy is restored.
                    this.SecondThenByMember = OrderByConfiguration.OrderByNone;
                }
            }
            else
            {
                this.IsOrderByAscendingEnabled = false;
                this.IsThenByEnabled = false;
                this.IsSecondThenByEnabled = false;
                this.ThenByMember = OrderByConfiguration.OrderByNone;
                this.SecondThenByMember = OrderByConfiguration.OrderByNone;
            }
        }

        /// <summary>
        /// The enable flags are written first, then the members. A member setter that changes its
        /// value runs the cascade, but one already at OrderByNone raises nothing. The ascending
        /// flags go back to true last, each raising a preview refresh when it changes.
        /// </summary>
        public void Reset()
        {
            this.IsThenByEnabled = false;
            this.IsSecondThenByEnabled = false;
            this.OrderByMember = OrderByConfiguration.OrderByNone;
            this.ThenByMember = OrderByConfiguration.OrderByNone;
            this.SecondThenByMember = OrderByConfiguration.OrderByNone;
            this.IsOrderByAscending = true;
            this.IsThenByAscending = true;
            this.IsSecondThenByAscending = true;
        }

        /// <summary>
        /// Chooses by the current mode, so only one half of the configuration is written for each
        /// Deactivate.
        /// </summary>
        private void ConfigureOrderByExpressions(OrderByConfiguration orderByConfiguration)
        {
            if (this.IsCustomOrderByClause)
            {
                this.ConfigureCustomOrderByExpression(orderByConfiguration);
            }
            else
            {
                this.ConfigureRegularOrderByExpression(orderByConfiguration);
            }
        }

        /// <summary>
        /// Replaces the saved field list with the levels built by GetOrderByStatement, which may be
        /// empty when no level is chosen.
        /// </summary>
        private void ConfigureRegularOrderByExpression(OrderByConfiguration orderByConfiguration)
        {
            orderByConfiguration.IsCustomOrderBy = false;
            orderByConfiguration.SelectedOrderByFields = this.GetOrderByStatement();
        }

        private void ConfigureCustomOrderByExpression(OrderByConfiguration orderByConfiguration)
        {
            // Only the custom fields are written in this branch. SelectedOrderByFields is left as
            // it was, and the regular branch resets IsCustomOrderBy to false.
            orderByConfiguration.IsCustomOrderBy = true;
            orderByConfiguration.IsAutoGenerateOrderByClause = this.CustomParameterEditorViewModel.IsParameterClauseAutoGenerated;
            // The clause is nulled before the check, so a manual clause left over from an earlier
            // save does not survive when auto-generate is on.
            orderByConfiguration.CustomOrderByClause = null;

            if (orderByConfiguration.IsAutoGenerateOrderByClause == false)
            {
                orderByConfiguration.CustomOrderByClause = this.CustomParameterEditorViewModel.ParameterClause;
            }

            // The configuration's parameter collection is kept as the same object but refilled
            // from the editor's current items, in their order.
            orderByConfiguration.CustomParameters.Clear();
            foreach (ParameterExpressionItem item in this.CustomParameterEditorViewModel.ParameterExpressions)
            {
                orderByConfiguration.CustomParameters.Add(item.Parameter);
            }
        }

        /// <summary>
        /// ThenBy and SecondThenBy are added only inside the OrderBy check, so without a first
        /// level the statement is empty. Example: OrderBy Name descending with ThenBy OrderByNone
        /// yields one expression, Name descending. Each expression is built from a member's Name
        /// and resolved against OrderByMembers.
        /// </summary>
        private OrderByConfiguration.OrderByStatement GetOrderByStatement()
        {
            var orderByStatement = new OrderByConfiguration.OrderByStatement();

            if (OrderByMember != null && OrderByMember != OrderByConfiguration.OrderByNone)
            {
                var firstOrderByExpression = new OrderByConfiguration.OrderByExpression(this.OrderByMember.Name, this.IsOrderByAscending, this.OrderByMembers);
                orderByStatement.Add(firstOrderByExpression);

                if (this.ThenByMember != null && this.ThenByMember != OrderByConfiguration.OrderByNone)
                {
                    var secondOrderByExpression = new OrderByConfiguration.OrderByExpression(this.ThenByMember.Name, this.IsThenByAscending, this.OrderByMembers);
                    orderByStatement.Add(secondOrderByExpression);
                }

                // This check does not look at ThenBy, but the cascade resets SecondThenByMember
                // whenever ThenByMember becomes OrderByNone.
                if (this.SecondThenByMember != null && this.SecondThenByMember != OrderByConfiguration.OrderByNone)
                {
                    var thirdOrderByExpression = new OrderByConfiguration.OrderByExpression(this.SecondThenByMember.Name, this.IsSecondThenByAscending, this.OrderByMembers);
                    orderByStatement.Add(thirdOrderByExpression);
                }
            }

            return orderByStatement;
        }

        public void UpdatePreview()
        {
            if (this.IsCustomOrderByClause)
            {
                if (this.CustomParameterEditorViewModel.IsParameterClauseAutoGenerated == true)
                {
                    this.OrderByPreview = string.Empty;
                }
                else
                {
                    this.OrderByPreview = this.CustomParameterEditorViewModel.ParameterClause;
                }
            }
            else
            {
                OrderByConfiguration.OrderByStatement orderByStatement = this.GetOrderByStatement();
                this.OrderByPreview = orderByStatement.ToString();
            }
        }
    }

    #endregion

    /// <summary>
    /// Holds a where clause as a parsed statement and also as raw text with its parameters.
    /// IsCustomWhereClause decides which one SaveState writes.
    /// </summary>
    internal class WhereConfiguration : IDataSourceConfiguration
    {
        private readonly OpenAccessLinqDataSourceWhereBuilder builder;
        private OpenAccessLinqDataSourceWhereStatement whereStatement;
        private bool isAutoGenerateWhereClause;
        private bool isCustomWhereClause;
        private string customWhereClause;
        /// <summary>
        /// Created once and exposed without a setter, so callers clear and refill this same
        /// collection.
        /// </summary>
        private ParameterCollection customParameters = new ParameterCollection();

        public WhereConfiguration()
        {
            builder = new OpenAccessLinqDataSourceWhereBuilder();
        }

        /// <summary>
        /// There are three outcomes. If the text parses, WhereStatement holds it and the custom
        /// flag only follows AutoGenerateWhereClause. If the text does not parse (the builder
        /// returns null), an empty statement is used, the raw text and parameters are copied, and
        /// the custom flag becomes true. If the text is null or empty, an empty statement is used,
        /// that text and the parameters are copied, and the custom flag again follows
        /// AutoGenerateWhereClause.
        /// </summary>
        public void LoadState(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties)
        {
            bool isWhereValid = false;

            this.IsAutoGenerateWhereClause = state.AutoGenerateWhereClause;

            if (state.AutoGenerateWhereClause)
            {
                // With auto-generate on, the flag is already true here, whatever happens to the
                // parse below.
                isWhereValid = true;
            }

            if (!string.IsNullOrEmpty(state.Where))
            {
                this.WhereStatement = this.builder.MakeWhereStatement(state.Where, state.WhereParameters);
                if (this.WhereStatement == null)
                {
                    this.WhereStatement = new OpenAccessLinqDataSourceWhereStatement();
                    this.CustomWhereClause = state.Where;
                    this.CustomParameters.Clear();
                    DataSourceHelper.CopyParameters(state.WhereParameters, this.CustomParameters);
                    isWhereValid = true;
                }
            }
            else
            {
                this.WhereStatement = new OpenAccessLinqDataSourceWhereStatement();
                this.CustomWhereClause = state.Where;
                this.CustomParameters.Clear();
                DataSourceHelper.CopyParameters(state.WhereParameters, this.CustomParameters);

            }

            // Writes the field directly, with the result computed above.
            this.isCustomWhereClause = isWhereValid;
        }

        /// <summary>
        /// The state is blanked first, so neither branch leaves earlier text or parameters behind.
        /// When the clause is not custom and WhereStatement is null, the state keeps an empty Where
        /// and no parameters.
        /// </summary>
        public void SaveState(DataSourceState state)
        {
            state.Where = string.Empty;
            state.WhereParameters.Clear();
            state.AutoGenerateWhereClause = this.IsAutoGenerateWhereClause;

            if (this.IsCustomWhereClause)
            {
                state.Where = this.CustomWhereClause;
                DataSourceHelper.CopyParameters(this.CustomParameters, state.WhereParameters);
            }
            else if (this.WhereStatement != null)
            {
                // The parsed form is written back as its string form, with the statement's own
                // parameters copied alongside.
                state.Where = this.WhereStatement.ToString();
                DataSourceHelper.CopyParameters(this.WhereStatement.Parameters, state.WhereParameters);
            }
        }

        public string CustomWhereClause
        {
            get { return customWhereClause; }
            set { customWhereClause = value; }
        }

        public bool IsCustomWhereClause
        {
            get { return isCustomWhereClause; }
            set { isCustomWhereClause = value; }
        }

        internal OpenAccessLinqDataSourceWhereStatement WhereStatement
        {
            get { return this.whereStatement; }
            set { this.whereStatement = value; }
        }

        public ParameterCollection CustomParameters
        {
            get { return customParameters; }
        }

        public bool IsAutoGenerateWhereClause
        {
            get { return isAutoGenerateWhereClause; }
            set { isAutoGenerateWhereClause = value; }
        }
    }
}
