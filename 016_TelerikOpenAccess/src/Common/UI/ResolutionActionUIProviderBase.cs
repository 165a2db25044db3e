/*
 * Maps resolution action types to delegates that build the view model for editing that action. The
 * constructor creates the empty map and then calls the virtual RegisterResolutionActionViews. A
 * derived class overrides it and registers one delegate per action type through
 * RegisterUIForAction, typically wrapping the protected helpers. Each helper creates a fresh view
 * model with its default view, casts the action to the interface that view model expects, and
 * initializes it with the caption.
 */
using System;
using System.Collections.Generic;

using Telerik.OpenAccess.Metadata.Validation;
using Telerik.OpenAccess.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class ResolutionActionUIProviderBase
    {
        private Dictionary<Type, GetResolutionActionUIDelegate> actionUiDictionary;

        public ResolutionActionUIProviderBase()
        {
            this.actionUiDictionary = new Dictionary<Type, GetResolutionActionUIDelegate>();
            // This is a virtual call from the base constructor. The override runs before the
            // derived constructor body, so fields assigned there are not yet set.
            this.RegisterResolutionActionViews();
        }

		public IResolutionActionViewModel GetUIForAction(IResolutionAction action)
        {
            if (action == null)
            {
                return null;
            }
            // The lookup uses the exact runtime type. A subclass of a registered action type, an
            // unregistered type or a null delegate all yield null.
            Type type = action.GetType();
            IResolutionActionViewModel viewModel = null;
            GetResolutionActionUIDelegate helper = null;
            bool hasResult = this.actionUiDictionary.TryGetValue(type, out helper);
            if (hasResult && helper != null)
            {
                viewModel = helper(action);		
            }

            return viewModel;
        }

        protected void RegisterUIForAction<T>(GetResolutionActionUIDelegate getActionUI) where T: IResolutionAction
        {
            if (getActionUI == null)
            {
                throw new ArgumentNullException("getActionUI");
            }

            // Dictionary.Add throws ArgumentException when the same action type is registered
            // twice.
            this.actionUiDictionary.Add(typeof(T), getActionUI);
        }

        protected virtual void RegisterResolutionActionViews()
        {
        }

        protected IResolutionActionViewModel GetIntValueInputViewModel(IResolutionAction resolutionAction, string captionText)
        {
            IntValueInputViewModel viewModel = new IntValueInputViewModel();
            viewModel.Initialize(resolutionAction as IItemWithMissingIntValue, captionText);
            return viewModel;
        }

        /// <summary>
        /// Sets up the UI for the ResolutionAction
        /// </summary>
		protected IResolutionActionViewModel GetStringValueInputViewModel(IResolutionAction resolutionAction, string captionText)
        {
            StringValueInputViewModel viewModel = new StringValueInputViewModel();
            // The `as` cast gives null when the action lacks the interface.
            // StringValueInputViewModel then only sets its caption.
            viewModel.Initialize(resolutionAction as IItemWithMissingNameAction, captionText);
            return viewModel;
        }

        protected IResolutionActionViewModel GetSingleSelectionViewModel(IResolutionAction resolutionAction, string captionText)
        {
            SingleSelectionViewModel viewModel = new SingleSelectionViewModel();
            viewModel.Initialize(resolutionAction as IItemRequiresSelectionAction, captionText);
            return viewModel;
        }

		protected IResolutionActionViewModel GetExtendedSelectionViewModel(IResolutionAction resolutionAction, string captionText, 
            string boolOptionText) 
        {
			ExtendedSingleSelectionViewModel viewModel = new ExtendedSingleSelectionViewModel();
			viewModel.Initialize(resolutionAction as IItemRequiresSelectionAction, captionText);
			// Both casts target the same action object. Each cast yields null for an interface the
			// action does not implement.
			viewModel.InitializeBoolValueSelection(resolutionAction as IItemWithMissingBoolValue, boolOptionText);
			return viewModel;
		}

        protected IResolutionActionViewModel GetMultipleSelectionViewModel(IResolutionAction resolutionAction, string captionText)
        {
            MultipleSelectionViewModel viewModel = new MultipleSelectionViewModel();
            // A null cast result leaves the multiple-selection list unset, as described in that
            // class's Initialize.
            viewModel.Initialize(resolutionAction as IItemRequiresMultipleSelectionAction, captionText);
            return viewModel;
        }
    }
}
