/*
 * Backs a list of validation errors and warnings, each of which can carry resolution actions that
 * the user checks, inspects and then applies. Initialize turns every validation detail into a
 * result item with child action items, sorts the items into error and warning lists, and resets
 * the checked counter. The error and warning toggles then swap which list is bound as
 * ValidationResults. Commands from the view route selection, check, double-click and key events
 * into handlers that uncheck sibling actions, keep the checked count and recompute IsDataValid.
 * ApplySelectedResolutionActions first saves the open action editor, then refuses to run if any
 * checked action cannot execute, and otherwise executes the checked actions.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Telerik.OpenAccess;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Metadata;
	using System.Windows;
	using System.Windows.Input;
	using PersistentObjects.Extensions;
	using System.Linq.Expressions;
	using System.Collections;
	using Telerik.OpenAccess.Metadata;

	public class ValidationResultsViewModel : PartViewModel<IValidationResultsView>
	{
		private string title;
		private ICommand toggleErrorsCommand;
		private ICommand toggleWarningsCommand;
		private ICommand itemSelectedCommand;
		private ICommand itemDoubleClickCommand;
		private ICommand itemCheckedCommand;
		private ICommand enterPressedCommand;
		private ICommand spaceBarPressedCommand;
        /// <summary>
        /// Editor view model for the selected action when that action needs user input, and null
        /// otherwise; its settings are pushed back before the selection moves and before actions
        /// are applied.
        /// </summary>
        private IResolutionActionViewModel currentResolutionActionViewModel;
        private bool showErrors = true;
        private bool showWarnings = true;
		private string descriptionText;
		private UIElement resolutionActionUI;
		/// <summary>
		/// The list currently bound to the view; it is one of the three lists below, or null when
		/// both filters are off.
		/// </summary>
		private IList<ValidationResultItem> validationResultItems;
		/// <summary>
		/// Error items followed by warning items, built once per Initialize call.
		/// </summary>
		private IList<ValidationResultItem> allValidationItems;
		private IList<ValidationResultItem> validationErrorItems;
		private IList<ValidationResultItem> validationWarningItems;
		private bool displayResolutionActions = true;
		/// <summary>
		/// Number of checked actions in the bound list. The check handlers adjust it one step at a
		/// time, and filtering recounts it from the visible items only.
		/// </summary>
		private int checkedResolutionActionsCount;
		private DslBridge dslBridge;
		private ResolutionActionUIProvider uiProvider;
        private Uri errorIconUri;
        private Uri warningIconUri;

		/// <summary>
		/// Creates a concrete view so the model can be built without arguments.
		/// </summary>
		public ValidationResultsViewModel()
			: this(new ValidationResultsView())
		{ }

        public ValidationResultsViewModel(IValidationResultsView view)
            : base(view)
        {
        }
        

		/// <summary>
		/// Initializes the view model with the given validation details.
		/// </summary>
		/// <param name="validationDetails">The validation detail list.</param>
		public void Initialize(IEnumerable<IValidationDetail> validationDetails)
		{
			// No preselected detail and no bridge, so the UI provider is built with a null bridge
			// and resolution actions are shown.
			this.Initialize(validationDetails, null, null, true);
		}

        /// <summary>
        /// Builds one tree node for a detail, with one child per action when
        /// includeResolutionActions is true; each action is reset before it is wrapped.
        /// </summary>
        private ValidationResultItem CreateValidationResultItem(IValidationDetail validationDetail, bool includeResolutionActions)
        {
            ValidationResultItem retValue = new ValidationResultItem();

			// A detail with no actions gets a "MANUAL: " prefix and no children, whatever the
			// value of includeResolutionActions.
			if (validationDetail.Actions.Count() == 0)
			{
				retValue.Text = "MANUAL: " + validationDetail.Message;
				return retValue;
			}

            retValue.Text = validationDetail.Message;

			if (includeResolutionActions)
			{
				foreach (IResolutionAction action in validationDetail.Actions)
				{
					// reset resolution actions
					action.Reset();

					var resolutionActionItem = new ResolutionActionItem();
					string resolutionActionKindText = string.Empty;
					// Any kind other than these two leaves the prefix empty, so the text starts
					// with ": ". An Automatic action described as "Rename" reads "AUTOMATIC:
					// Rename".
					switch (action.Kind)
					{
						case ResolutionActionKind.Automatic:
							resolutionActionKindText = "AUTOMATIC";
							break;
						case ResolutionActionKind.Manual:
							resolutionActionKindText = "MANUAL";
							break;
					}

					resolutionActionItem.Text = resolutionActionKindText + ": " + action.Description;
					resolutionActionItem.ResolutionAction = action;
					// This back-reference lets sibling unchecking and the invalid-action highlight
					// in Apply reach the parent node.
					resolutionActionItem.ValidationDetail = retValue;

					retValue.ResolutionActions.Add(resolutionActionItem);
				}
			}

            return retValue;
        }

		/// <summary>
		/// Rebuilds all state from the details. Title, the bridge-backed UI provider and
		/// IsDataValid all depend on displayResolutionActions.
		/// </summary>
		public void Initialize(IEnumerable<IValidationDetail> validationDetails, IValidationDetail selectedDetail, DslBridge bridge, bool displayResolutionActions)
		{
			// Both filters are reset so the full list is shown again; the setters only raise
			// change notifications when the value differs.
			this.ShowErrors = true;
			this.ShowWarnings = true;

			this.DslBridge = bridge;
			this.uiProvider = new ResolutionActionUIProvider(this.DslBridge);

			this.displayResolutionActions = displayResolutionActions;
			SetTitle(displayResolutionActions ? "Select from available resolution actions" : "New validation errors were found");

			List<ValidationResultItem> allItems = new List<ValidationResultItem>();
			this.validationWarningItems = new List<ValidationResultItem>();
			this.validationErrorItems = new List<ValidationResultItem>();
			this.currentResolutionActionViewModel = null;

			foreach (IValidationDetail validationDetail in validationDetails)
			{
				var validationItem = this.CreateValidationResultItem(validationDetail, displayResolutionActions);

				// Details that are neither errors nor warnings are built but added to neither
				// list, so they never appear.
				if (validationDetail.Type == ValidationDetailType.Error)
				{
					validationItem.IconUri = this.ErrorIconUri;
					this.validationErrorItems.Add(validationItem);
				}
				else if (validationDetail.Type == ValidationDetailType.Warning)
				{
					validationItem.IconUri = this.WarningIconUri;
					this.validationWarningItems.Add(validationItem);
				}

				// The preselected detail is matched by reference and is shown selected and
				// expanded, with its action children cleared of selection and expansion.
				if (validationItem != null && selectedDetail == validationDetail)
				{
					validationItem.IsSelected = true;
					validationItem.IsExpanded = true;

					foreach (ResolutionActionItem resolutionActionItem in validationItem.ResolutionActions)
					{
						resolutionActionItem.IsSelected = false;
						resolutionActionItem.IsExpanded = false;
					}
				}
			}

			// Errors always come before warnings in the combined list, whatever order the details
			// arrived in.
			allItems.AddRange(this.validationErrorItems);
			allItems.AddRange(this.validationWarningItems);
			this.allValidationItems = allItems;
			this.ValidationResults = this.allValidationItems;
			// With the counter at zero, Validate leaves IsDataValid false while actions are
			// displayed and true when they are not.
			this.checkedResolutionActionsCount = 0;
			Validate();
		}


		/// <summary>
		/// Applies the checked resolution actions.
		/// </summary>
		/// <returns><c>false</c> if a checked resolution action cannot be executed; otherwise <c>true</c>.</returns>
		public bool ApplySelectedResolutionActions()
		{
            // The open editor's settings are pushed first, ahead of the CanExecute checks and
            // execution below.
            PersistResolutionActionViewSettings();

			var invalidResolutionAction = this.GetFirstInvalidResolutionAction();

			// The blocking action is selected and its parent expanded so the user can see it;
			// nothing is executed in this case.
			if (invalidResolutionAction != null)
			{
                invalidResolutionAction.IsSelected = true;

				if (invalidResolutionAction.ValidationDetail != null)
				{
					invalidResolutionAction.ValidationDetail.IsExpanded = true;
				}


				return false;
			}

			// Walks the full list, so checked actions under items hidden by the current filter are
			// executed too.
			foreach (var validationResultItem in this.allValidationItems)
			{
				if (validationResultItem == null) continue;

				IList<ResolutionActionItem> resolutionActionItems = validationResultItem.ResolutionActions;
				int resolutionActionCount = resolutionActionItems.Count;
				// Each item's actions are visited from last to first; an action runs only if it is
				// checked and still reports CanExecute.
				for (int i = resolutionActionCount - 1; i >= 0; i--)
				{
					ResolutionActionItem resolutionActionItem = resolutionActionItems[i];
					if (resolutionActionItem != null && resolutionActionItem.IsChecked)
					{
						// apply actions
						IResolutionAction action = resolutionActionItem.ResolutionAction;
						if (action != null && action.CanExecute)
						{
							action.Execute();
						}
					}
				}
			}

			return true;
		}

		public void Activate(IWizardServiceProvider serviceProvider)
		{

		}

		public void Deactivate(IWizardServiceProvider serviceProvider)
		{

		}

        /// <summary>
        /// The icon URI is built on first use and then cached; it is a WPF pack URI to a resource
        /// in a component assembly.
        /// </summary>
        protected Uri ErrorIconUri
        {
            get
            {
                if (this.errorIconUri == null)
                {
                    this.errorIconUri = new Uri("pack://application:,,,/Telerik.OpenAccess.Dsl.Design;component/Resources/Error.png");
                }

                return this.errorIconUri;
            }
        }

        protected Uri WarningIconUri
        {
            get
            {
                if (this.warningIconUri == null)
                {
                    this.warningIconUri = new Uri("pack://application:,,,/Telerik.OpenAccess.Dsl.Design;component/Resources/Warning.png");
                }

                return this.warningIconUri;
            }
        }

        /// <summary>
        /// Each command is created on first access and then reused, so bindings always see the same
        /// instance.
        /// </summary>
        public ICommand ItemSelectedCommand
        {
            get
            {
                if (itemSelectedCommand == null)
                {
                    itemSelectedCommand = new RelayCommand(o => ItemSelectedAction(o));
                }
                return itemSelectedCommand;
            }
        }

		public ICommand ItemCheckedCommand
		{
			get
			{
				if (itemCheckedCommand == null)
				{
					itemCheckedCommand = new RelayCommand(o => ItemCheckedAction(o));
				}
				return itemCheckedCommand;
			}
		}

        public ICommand ToggleErrorsCommand
        {
            get
            {
                if (toggleErrorsCommand == null)
                {
                    toggleErrorsCommand = new RelayCommand(o => ToggleErrorsAction());
                }
                return toggleErrorsCommand;
            }
        }

        public ICommand ToggleWarningsCommand
        {
            get
            {
                if (toggleWarningsCommand == null)
                {
                    toggleWarningsCommand = new RelayCommand(o => ToggleWarningsAction());
                }
                return toggleWarningsCommand;
            }
        }

		/// <summary>
		/// Double-click and the space bar share the check toggle, while Enter expands or collapses
		/// a result node.
		/// </summary>
		public ICommand ItemDoubleClickCommand
		{
			get
			{
				if (itemDoubleClickCommand == null)
				{
					itemDoubleClickCommand = new RelayCommand(o => ToggleResolutionActionItemState(o));
				}
				return itemDoubleClickCommand;
			}
		}

		public ICommand EnterPressedCommand
		{
			get
			{
				if (enterPressedCommand == null)
				{
					enterPressedCommand = new RelayCommand(o => ToggleValidationResultItemState(o));
				}
				return enterPressedCommand;
			}
		}

		public ICommand SpaceBarPressedCommand
		{
			get
			{
				if (spaceBarPressedCommand == null)
				{
                    spaceBarPressedCommand = new RelayCommand(o => ToggleResolutionActionItemState(o));
				}
				return spaceBarPressedCommand;
			}
		}
				
		private void PersistResolutionActionViewSettings()
		{
			if (currentResolutionActionViewModel != null)
			{
				currentResolutionActionViewModel.UpdateResolutionActionSettings();
			}
		}

		/// <summary>
		/// Does nothing unless the argument is a result node; action nodes are ignored here.
		/// </summary>
		private void ToggleValidationResultItemState(object item)
		{
			ValidationResultItem treeViewItem = item as ValidationResultItem;

			if (treeViewItem != null)
			{
				bool isExpanded = treeViewItem.IsExpanded;
				treeViewItem.IsExpanded = !isExpanded;
			}
		}

		/// <summary>
		/// Manual actions cannot be toggled this way and stay unchecked through these inputs; an
		/// item with no action attached can still be toggled.
		/// </summary>
		private void ToggleResolutionActionItemState(object item)
		{
			ResolutionActionItem resolutionActionItem = item as ResolutionActionItem;

			if (resolutionActionItem == null) return;
			if (resolutionActionItem.ResolutionAction != null && resolutionActionItem.ResolutionAction.Kind == ResolutionActionKind.Manual) return;

			bool isChecked = resolutionActionItem.IsChecked;
			resolutionActionItem.IsChecked = !isChecked;
			this.HandleResolutionActionCheckedStateChanged(resolutionActionItem);
		}

		private void ItemDoubleClickAction(object item)
		{
			ResolutionActionItem resolutionActionItem = item as ResolutionActionItem;
			if (resolutionActionItem != null)
			{
				bool isChecked = resolutionActionItem.IsChecked;
				resolutionActionItem.IsChecked = !isChecked;
				this.HandleResolutionActionCheckedStateChanged(resolutionActionItem);
			}
		}
				
		/// <summary>
		/// Shows the selected node's text as the description and swaps the editor panel. The
		/// previous editor's settings are saved before it is dropped.
		/// </summary>
		private void ItemSelectedAction(object selectedItem)
		{
			ITreeViewItem validationMessageItem = selectedItem as ITreeViewItem;

			if (validationMessageItem == null)
			{
				return;
			}

			this.DescriptionText = validationMessageItem.Text;

            this.PersistResolutionActionViewSettings();
            this.currentResolutionActionViewModel = null;
			UIElement newResolutionActionUI = null;

			ResolutionActionItem resolutionActionItem = validationMessageItem as ResolutionActionItem;
			if (resolutionActionItem != null)
			{
				IResolutionAction action = resolutionActionItem.ResolutionAction;
				// An editor is requested only for actions that need user input; otherwise, or when
				// the provider returns none, the panel is cleared to null.
				if (action != null && action.NeedsUserInput && uiProvider != null)
				{
					this.currentResolutionActionViewModel = this.uiProvider.GetUIForAction(action);
					if (this.currentResolutionActionViewModel != null)
					{
						newResolutionActionUI = this.currentResolutionActionViewModel.View as UIElement;
					}
				}
			}

			this.ResolutionActionUI = newResolutionActionUI;
		}

		/// <summary>
		/// The view has already changed IsChecked; a non-action argument becomes null, which the
		/// handler ignores.
		/// </summary>
		private void ItemCheckedAction(object checkedItem)
		{
			ResolutionActionItem resolutionActionItem = checkedItem as ResolutionActionItem;
			this.HandleResolutionActionCheckedStateChanged(resolutionActionItem);
		}

		/// <summary>
		/// Handles the resolution action checked state changed.
		/// </summary>
		/// <param name="resolutionActionItem">The resolution action item.</param>
		private void HandleResolutionActionCheckedStateChanged(ResolutionActionItem resolutionActionItem)
		{
			if (resolutionActionItem == null)
			{
				return;
			}

			// Checking an action unchecks its checked siblings first. If sibling A was checked and
			// B is then checked, the sibling pass subtracts 1 and this branch adds 1, so the count
			// stays the same.
			if (resolutionActionItem.IsChecked)
			{
				this.UpdateCheckedStateForResolutionActionSiblings(resolutionActionItem);
				// if a resolution action is marked as checked also mark it selected
				resolutionActionItem.IsSelected = true;
				this.checkedResolutionActionsCount += 1;
			}
			else
			{
				this.checkedResolutionActionsCount -= 1;
			}

			this.Validate();
		}

		/// <summary>
		/// Leaves at most this action checked under its parent and decrements the counter once for
		/// each sibling it unchecks.
		/// </summary>
		private void UpdateCheckedStateForResolutionActionSiblings(ResolutionActionItem resolutionActionItem)
		{
			ValidationResultItem validationResultItem = resolutionActionItem.ValidationDetail;

			if (validationResultItem == null) return;

			IList<ResolutionActionItem> resolutionActionItems = validationResultItem.ResolutionActions;

			if (resolutionActionItems == null) return;

			foreach (ResolutionActionItem resolutionActionItemSibling in resolutionActionItems)
			{
				if (resolutionActionItemSibling == resolutionActionItem)
				{
					continue;
				}

				if (resolutionActionItemSibling.IsChecked)
				{
					resolutionActionItemSibling.IsChecked = false;

					this.checkedResolutionActionsCount -= 1;
				}
			}
		}

        /// <summary>
        /// IsDataValid is true when actions are not displayed; otherwise it needs a non-empty bound
        /// list and at least one checked action. For example, 3 visible items with 0 checked gives
        /// false.
        /// </summary>
        public override void Validate()
		{
			bool hasValidationResults = this.ValidationResults != null && this.ValidationResults.Count > 0;
			bool hasCheckedResolutionActions = checkedResolutionActionsCount > 0;

            this.IsDataValid = (!this.displayResolutionActions || (hasValidationResults && hasCheckedResolutionActions)) ? true : false;
		}
						
		#region Private Methods

		/// <summary>
		/// Both toggles only refilter, and FilterValidationItems reads the showErrors and
		/// showWarnings fields, so those must already hold their new values.
		/// </summary>
		private void ToggleErrorsAction()
		{
			this.FilterValidationItems();
		}

		private void ToggleWarningsAction()
		{
			this.FilterValidationItems();
		}

		private void FilterValidationItems()
		{
			// For example, errors on and warnings off binds the error list, and both off binds
			// null.
			if (showErrors && showWarnings)
			{
				this.ValidationResults = this.allValidationItems;
			}
			else if (showErrors && !showWarnings)
			{
				this.ValidationResults = this.validationErrorItems;
			}
			else if (showWarnings && !showErrors)
			{
				this.ValidationResults = this.validationWarningItems;
			}
			else
			{
				this.ValidationResults = null;
			}

			// The recount covers only the newly bound list, so checked actions under hidden items
			// no longer count toward validity.
			this.checkedResolutionActionsCount = this.GetCheckedResolutionActionsCount(this.ValidationResults);

			this.Validate();

			// With nothing to show, the description and editor panel are cleared and no item is
			// selected.
			if (this.ValidationResults == null || this.ValidationResults.Count == 0)
			{
				this.DescriptionText = string.Empty;
				this.ResolutionActionUI = null;
				return;
			}

			// Clears any selected result and its description and editor, then selects the first
			// visible result.
			ValidationResultItem validationResultItem = this.ValidationResults.FirstOrDefault(x => x.IsSelected);
			if (validationResultItem != null)
			{
				validationResultItem.IsSelected = false;
				this.DescriptionText = string.Empty;
				this.ResolutionActionUI = null;
			}

			this.ValidationResults[0].IsSelected = true;
		}

		/// <summary>
		/// Counts checked actions across the given items; a null list counts as 0.
		/// </summary>
		private int GetCheckedResolutionActionsCount(IList<ValidationResultItem> validationResultItems)
		{
			if (validationResultItems == null)
			{
				return 0;
			}

			int retValue = 0;

			foreach (var validationItem in validationResultItems)
			{
				foreach (var resolutionActionItem in validationItem.ResolutionActions)
				{
					if (resolutionActionItem.IsChecked)
					{
						retValue += 1;
					}
				}
			}

			return retValue;
		}

		#endregion

        /// <summary>
        /// Bound flag that chooses whether error items stay in the filtered list; it notifies only
        /// on a real change.
        /// </summary>
        public bool ShowErrors
        {
            get
            {
                return this.showErrors;
            }
            set
            {
                if (this.showErrors != value)
                {
                    this.showErrors = value;
                    this.OnPropertyChanged("ShowErrors");
                }
            }
        }

        public bool ShowWarnings
        {
            get
            {
                return this.showWarnings;
            }
            set
            {
                if (this.showWarnings != value)
                {
                    this.showWarnings = value;
                    this.OnPropertyChanged("ShowWarnings");
                }
            }
        }
		
        public string DescriptionText
        {
            get
            {
                return this.descriptionText;
            }
            set
            {
                if (this.descriptionText != value)
                {
                    this.descriptionText = value;
                    this.OnPropertyChanged("DescriptionText");
                }
            }
        }

        public UIElement ResolutionActionUI
        {
            get
            {
                return this.resolutionActionUI;
            }
            
            set
            {
                if (this.resolutionActionUI != value)
                {
                    this.resolutionActionUI = value;
                    this.OnPropertyChanged("ResolutionActionUI");
                }
            }
        }

        public IList<ValidationResultItem> ValidationResults
        {
            get
            {
                return this.validationResultItems;
            }

            set
            {
                if (this.validationResultItems != value)
                {
                    this.validationResultItems = value;
                    this.OnPropertyChanged("ValidationResults");
                }
            }
        }

		/// <summary>
		/// The title has no public setter, so the change notification is raised here by hand.
		/// </summary>
		private void SetTitle(string title)
		{
			this.title = title;
			this.OnPropertyChanged("Title");
		}

		#region Properties

		public override string Title
		{
			get { return title; }
		}

        /// <summary>
        /// The short name is always the same as the current title.
        /// </summary>
        public override string ShortName
        {
            get { return this.Title; }
        }

		internal DslBridge DslBridge
		{
			get { return this.dslBridge; }
			set { this.dslBridge = value; }
		}
		#endregion

		/// <summary>
		/// Returns the first checked action, in error-then-warning order across all items, whose
		/// action reports it cannot execute, or null if there is none.
		/// </summary>
		private ResolutionActionItem GetFirstInvalidResolutionAction()
		{
			foreach (ValidationResultItem validationResultItem in this.allValidationItems)
			{
				foreach (ResolutionActionItem resolutionActionItem in validationResultItem.ResolutionActions)
				{
					if (resolutionActionItem != null && resolutionActionItem.IsChecked)
					{
						var action = resolutionActionItem.ResolutionAction;
						if (action != null && !action.CanExecute)
						{
							return resolutionActionItem;
						}
					}
				}
			}

			return null;
		}
	}
}
