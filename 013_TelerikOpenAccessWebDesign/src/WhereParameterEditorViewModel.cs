namespace Telerik.OpenAccess.Web.Design {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using System.Windows.Input;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Represents the view model for the Where Parameter editor dialog.
    /// </summary>
    public class WhereParameterEditorViewModel : ParameterEditorViewModel {
        #region Private Members

        /// <summary>
        /// Commands are created on first access so each property returns the same instance to its
        /// bindings.
        /// </summary>
        private ICommand addItemCommand;
        private ICommand deleteItemCommand;
        private ICommand resetCommand;
        private bool isSelectOperatorEnabled;
        private OpenAccessLinqDataSourcePropertyItem selectedWhereMember;
        private OpenAccessLinqDataSourceOperators selectedOperator;
        private IList<OpenAccessLinqDataSourcePropertyItem> whereMembers = new List<OpenAccessLinqDataSourcePropertyItem>();
        private ObservableCollection<OpenAccessLinqDataSourceOperators> availableOperators = new ObservableCollection<OpenAccessLinqDataSourceOperators>();
        private ObservableCollection<OpenAccessLinqDataSourceWhereExpressionItem> whereExpressions = new ObservableCollection<OpenAccessLinqDataSourceWhereExpressionItem>();
        /// <summary>
        /// Records which operator set was last built, so UpdateAvailableOperators rebuilds the list
        /// only when this changes. It starts false, and the empty list forces the first build.
        /// </summary>
        private bool isCurrentTypeBoolRelated;

        #endregion // Private Members

        /// <summary>
        /// Initializes a new instance of the <see cref="WhereParameterEditorViewModel"/> class.
        /// </summary>
        public WhereParameterEditorViewModel(IView view)
            : base(view) {
        }

        /// <summary>
        /// Gets or sets the where expression items.
        /// </summary>
        public ObservableCollection<OpenAccessLinqDataSourceWhereExpressionItem> WhereExpressions {
            get {
                return this.whereExpressions;
            }
            set {
                this.whereExpressions = value;
                this.OnPropertyChanged("WhereExpressions");
            }
        }

        internal OpenAccessLinqDataSourceWhereExpressionItem CreateWhereExpressionItem(OpenAccessLinqDataSourceWhereExpression expression, Parameter parameter) {
            var expressionItem = new OpenAccessLinqDataSourceWhereExpressionItem() {
                Expression = expression,
                Parameter = parameter,
                // It is important to set the value of the expression item based on the parameter instance, because the internal parameter editor logic
                // may have modified the parameter instance with the actual declared type.
                Value = OpenAccessLinqDataSourceWorker.GetParameterExpression(this.ServiceProvider, parameter, this.DataSourceControl)
            };

            return expressionItem;
        }

        #region Overriden Methods

        /// <summary>
        /// Gets the title of the editor dialog displayed by this view model instance.
        /// </summary>
        public override string Title {
            get {
                return null;
            }
        }

        /// <summary>
        /// Gets the short name of the editor dialog displayed by this view model instance.
        /// When a value is available the parameter editor's window title is constructed as
        /// ShortName + ' - ' + Title.
        /// </summary>
        public override string ShortName {
            get {
                return null;
            }
        }

        #endregion // Overriden Methods

        #region Commands

        /// <summary>
        /// Gets the command which triggers adding a new where expression item.
        /// </summary>
        public ICommand AddItemCommand {
            get {
                if (this.addItemCommand == null) {
                    // RelayCommand queries IsAddEnabled each time it asks whether it can execute,
                    // so ValidateAddButton decides whether Add is available.
                    this.addItemCommand = new RelayCommand(this.AddExpressionItem, o => this.IsAddEnabled);
                }

                return this.addItemCommand;
            }
        }

        /// <summary>
        /// Gets the command which triggers deleting a where expression item.
        /// </summary>
        public ICommand DeleteItemCommand {
            get {
                if (this.deleteItemCommand == null) {
                    // With no CanExecute predicate, Delete is always enabled. DeleteExpressionItem
                    // ignores arguments that are not expression items.
                    this.deleteItemCommand = new RelayCommand(this.DeleteExpressionItem);
                }

                return this.deleteItemCommand;
            }
        }

        /// <summary>
        /// Gets the command which triggers a reset of all items in the Where expressions collection.
        /// </summary>
        public ICommand ResetCommand {
            get {
                if (this.resetCommand == null) {
                    this.resetCommand = new RelayCommand(o => this.Reset());
                }

                return this.resetCommand;
            }
        }

        /// <summary>
        /// Selection is cleared before the list, so no half-built expression survives a reset.
        /// </summary>
        private void Reset() {
            this.ResetSelection();
            this.WhereExpressions.Clear();
        }

        #endregion // Commands

        #region Properties

        /// <summary>
        /// Gets or sets a boolean that indicates whether or not the operator selection is enabled.
        /// </summary>
        public bool IsSelectOperatorEnabled {
            get {
                return this.isSelectOperatorEnabled;
            }
            set {
                if (value != this.isSelectOperatorEnabled) {
                    this.isSelectOperatorEnabled = value;
                    this.OnPropertyChanged("IsSelectOperatorEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected where member from the <see cref="WhereMembers"/> collection.
        /// </summary>
        public OpenAccessLinqDataSourcePropertyItem SelectedWhereMember {
            get {
                return this.selectedWhereMember;
            }
            set {
                if (value != this.selectedWhereMember) {
                    this.selectedWhereMember = value;
                    this.OnPropertyChanged("SelectedWhereMember");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected operator from the <see cref="AvailableOperators"/> collection.
        /// </summary>
        public OpenAccessLinqDataSourceOperators SelectedOperator {
            get {
                return this.selectedOperator;
            }
            set {
                if (value != this.selectedOperator) {
                    this.selectedOperator = value;
                    this.OnPropertyChanged("SelectedOperator");
                }
            }
        }

        /// <summary>
        /// Gets or sets the available operators to display in the Operator selction view.
        /// </summary>
        public ObservableCollection<OpenAccessLinqDataSourceOperators> AvailableOperators {
            get {
                return this.availableOperators;
            }
            set {
                this.availableOperators = value;
                this.OnPropertyChanged("AvailableOperators");
            }
        }

        /// <summary>
        /// Gets or sets the available where members for the configured context type entity set.
        /// </summary>
        public IList<OpenAccessLinqDataSourcePropertyItem> WhereMembers {
            get {
                return this.whereMembers;
            }
            set {
                this.whereMembers = value;
                this.OnPropertyChanged("WhereMembers");
            }
        }

        #endregion // Properties

        /// <summary>
        /// Resets the editor dialog state.
        /// </summary>
        public override void ResetSelection() {
            // Setting the member to null raises SelectedWhereMember, which re-enters
            // ResetSelection through SetSelectedWhereMember. The setters' change checks keep that
            // re-entry from looping.
            this.SelectedWhereMember = null;
            this.SelectedOperator = null;
            this.IsSelectOperatorEnabled = false;
            this.IsSelectParameterTypeEnabled = false;

            base.ResetSelection();
        }

        /// <summary>
        /// Selection is reset even when no item could be created, so the user always starts the
        /// next expression from scratch.
        /// </summary>
        private void AddExpressionItem(object parameter) {
            var expressionItem = this.CreateWhereExpressionItem();
            if (expressionItem != null) {
                this.WhereExpressions.Add(expressionItem);
            }

            this.ResetSelection();
        }

        private void DeleteExpressionItem(object parameter) {
            var expressionItem = parameter as OpenAccessLinqDataSourceWhereExpressionItem;
            if (expressionItem != null) {
                this.WhereExpressions.Remove(expressionItem);
            }
        }

         #region Update Operators Methods

        internal void UpdateAvailableOperators() {  
            if (this.SelectedWhereMember != null) {
                Type type = this.SelectedWhereMember.Type;
                // True for any non-null type other than Boolean. Only then are the ordering
                // operators (GT, GE, LT, LE) offered in addition to EQ and NE.
                bool isCurrentTypeBoolRelated = type != null && type != typeof(Boolean) && !type.IsSubclassOf(typeof(Boolean));

                // Rebuilding clears SelectedParameterType. Switching between two members of the
                // same kind keeps the list and the current choices.
                if (this.isCurrentTypeBoolRelated != isCurrentTypeBoolRelated || this.availableOperators.Count == 0) {
                    this.SelectedParameterType = null;

                    this.AvailableOperators.Clear();

                    this.AddCommonOperators();
                    if (isCurrentTypeBoolRelated) {
                        this.AddBoolRelatedOperatiors();
                    }
                }

                this.isCurrentTypeBoolRelated = isCurrentTypeBoolRelated;
            }
            else {
                // With no member there are no operators, so Add becomes disabled below.
                this.AvailableOperators.Clear();
            }

            this.ValidateAddButton();

            if (this.SelectedParameterType != null) {
                this.SetSelectedParameterType();
            }
        }

        private void ValidateAddButton() {
            bool isWhereMemberSelected = this.SelectedWhereMember != null;
            bool isOperatorSelected = this.SelectedOperator != null;
            bool isParameterTypeSelected = this.SelectedParameterType != null;

            // Add needs all three parts of an expression: member, operator and parameter type.
            this.IsAddEnabled = isWhereMemberSelected && isOperatorSelected && isParameterTypeSelected;
        }

        internal void AddBoolRelatedOperatiors() {
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.GT);
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.GE);
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.LT);
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.LE);
        }

        internal void AddCommonOperators() {
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.EQ);
            this.AvailableOperators.Add(OpenAccessLinqDataSourceOperators.NE);
        }

        /// <summary>
        /// Base runs first so bindings see the new value before dependent state is updated.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName) {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "SelectedWhereMember") {
                this.SetSelectedWhereMember();
                return;
            }

            if (propertyName == "SelectedOperator") {
                this.SetSelectedOperator();
                return;
            }
        }

        /// <summary>
        /// Clearing the member clears the whole selection. Choosing one enables the operator list
        /// and rebuilds it for the member's type.
        /// </summary>
        private void SetSelectedWhereMember() {
            if (this.SelectedWhereMember == null) {
                this.ResetSelection();
                return;
            }

            this.IsSelectOperatorEnabled = true;
            this.UpdateAvailableOperators();
        }

        private void SetSelectedOperator() {
            if (this.SelectedOperator != null) {
                this.IsSelectParameterTypeEnabled = true;
            }

            this.ValidateAddButton();
        }

        #endregion // Update Operators Methods

        #region Create Methods

        /// <summary>
        /// Returns null if the member, the operator or the parameter is missing. AddExpressionItem
        /// then adds nothing.
        /// </summary>
        internal OpenAccessLinqDataSourceWhereExpressionItem CreateWhereExpressionItem() {
            var whereMemberItem = this.SelectedWhereMember;
            if (whereMemberItem == null) {
                return null;
            }
            var operators = this.SelectedOperator;
            if (operators == null) {
                return null;
            }
            // The parameter is named after the member, with a numeric suffix if needed to stay
            // unique. The expression below refers to the parameter by that final name.
            var parameterItem = this.GetParameter(whereMemberItem.Name, whereMemberItem.Type);
            if (parameterItem == null) {
                return null;
            }

            var memberName = whereMemberItem.Name;
            var operatorName = operators.ToString();
            var parameterName = parameterItem.Name;

            var expression = new OpenAccessLinqDataSourceWhereExpression(memberName, operatorName, parameterName);
            return this.CreateWhereExpressionItem(expression, parameterItem);
        }

        /// <summary>
        /// Gets a parameter with name and CLR type, based on the provided proposed name.
        /// </summary>
        /// <param name="proposedName">A proposed name for the parameter.</param>
        /// <param name="clrType">The CLR type of the parameter value.</param>
        public override Parameter GetParameter(string proposedName, Type clrType) {
            string parameterName = this.GetNextParameterName(proposedName);
            return base.GetParameter(parameterName, clrType);
        }

        /// <summary>
        /// Matching is case-insensitive and by prefix. Any other name starting with proposedName
        /// contributes its remainder to indices, even when that remainder is not a number. Example:
        /// "AgeGroup" adds "Group".
        /// </summary>
        private string GetNextParameterName(string proposedName) {
            var indices = new List<string>();
            var existingName = false;

            foreach (OpenAccessLinqDataSourceWhereExpressionItem item in this.WhereExpressions) {
                var parameter = item.Parameter;
                if (parameter != null && parameter.Name.StartsWith(proposedName, StringComparison.OrdinalIgnoreCase)) {
                    if (String.Equals(parameter.Name, proposedName, StringComparison.OrdinalIgnoreCase)) {
                        existingName = true;
                    }
                    else {
                        string index = parameter.Name.Substring(proposedName.Length);
                        indices.Add(index);
                    }
                }
            }

            // No other parameter exists with the proposed name. Return it.
            if (!existingName) {
                return proposedName;
            }

            // There is another parameter with the proposed name
            // so we try to generate a unique by appending a number.
            // First, try to find a missing index in order from the
            // list of indices.
            for (int i = 1; i <= indices.Count; i++) {
                if (!indices.Contains(i.ToString(CultureInfo.InvariantCulture))) {
                    return proposedName + i.ToString(CultureInfo.InvariantCulture);
                }
            }

            // If no missing index was found then use an index that
            // is bigger than all the others.
            int newIndex = indices.Count + 1;
            
            return proposedName + newIndex.ToString(CultureInfo.InvariantCulture);
        }
        #endregion // Create Methods
    }
}
