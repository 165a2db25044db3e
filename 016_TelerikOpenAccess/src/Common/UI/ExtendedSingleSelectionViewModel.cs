/*
 * Adds an always-visible check option, bound to an IItemWithMissingBoolValue, to the
 * single-selection view model. InitializeBoolValueSelection copies the action's BoolValue into
 * BoolOptionValue and sets whether the option is enabled. UpdateResolutionActionSettings writes
 * the selection first and then the bool value back to the action.
 */
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Common.UI
{
    public class ExtendedSingleSelectionViewModel : SingleSelectionViewModel
    {
        IItemWithMissingBoolValue resolutionAction;
        string boolOptionText;

        public void InitializeBoolValueSelection(IItemWithMissingBoolValue resolutionAction, string boolOptionText)
        {
            this.resolutionAction = resolutionAction;
            this.boolOptionText = boolOptionText;
            if (this.resolutionAction != null)
            {
                this.BoolOptionValue = resolutionAction.BoolValue;
                UpdateBoolOptionEnabled();
            }
        }

        public override void UpdateResolutionActionSettings()
        {
            base.UpdateResolutionActionSettings();

            if (this.resolutionAction != null)
            {
                resolutionAction.BoolValue = BoolOptionValue;
            }
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // Calls the base update directly so the new selection reaches the action first. It
            // then re-reads EnableSelection from the action. The bool value itself is not written
            // at this point.
            base.UpdateResolutionActionSettings();
            UpdateBoolOptionEnabled();
        }

        private void UpdateBoolOptionEnabled()
        {
            this.BoolOptionEnabled = resolutionAction != null ? resolutionAction.EnableSelection : false;
        }

        public override string BoolOptionText
        {
            get
            {
                return this.boolOptionText;
            }
        }

        public override bool BoolOptionVisible
        {
            get
            {
                return true;
            }
        }
    }
}
