/*
 * View model for entering a nullable integer for an IItemWithMissingIntValue resolution action.
 * Initialize stores the action and the caption and copies the action's IntValue into Value.
 * UpdateResolutionActionSettings copies Value back to the action. Value never stays null after a
 * set, because the setter replaces null with MinValue.
 */
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Common.UI
{
    public class IntValueInputViewModel : InputViewModelBase<IIntValueInputView>
    {
        IItemWithMissingIntValue resolutionAction;
        string captionText;
        int? value;

        public IntValueInputViewModel()
            : this(new IntValueInputView())
        {
        }

        public IntValueInputViewModel(IIntValueInputView view)
            : base(view) { }

        public void Initialize(IItemWithMissingIntValue resolutionAction, string captionText)
        {
            this.resolutionAction = resolutionAction;
            this.CaptionText = captionText;
            if (this.resolutionAction != null)
            {
                this.Value = this.resolutionAction.IntValue;
            }
        }

        public override void UpdateResolutionActionSettings()
        {
            if (resolutionAction != null)
            {
                this.resolutionAction.IntValue = Value;
            }
        }

        public int? Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged("Value");
                }
                // Null is replaced by MinValue through a second pass of this setter, which raises
                // a second change notification. For example, setting null when the value is 5
                // notifies for null, then sets 0 and notifies again. MinValue is a non-nullable
                // int, so the second pass always ends the recursion.
                if (!this.Value.HasValue)
                {
                    this.Value = this.MinValue;
                }
            }
        }

        public virtual int MinValue
        {
            get { return 0; }
        }

        public string CaptionText
        {
            get
            {
                return this.captionText;
            }
            set
            {
                if (this.captionText != value)
                {
                    this.captionText = value;
                    OnPropertyChanged("CaptionText");
                }
            }
        }

        public override IResolutionAction ResolutionAction
        {
            get { return this.resolutionAction; }
        }

        public override string ErrorMessage
        {
            get { return string.Empty; }
        }
    }

}
