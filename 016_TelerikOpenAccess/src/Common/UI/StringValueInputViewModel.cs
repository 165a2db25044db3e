/*
 * Edits the single name string of an action that lacks one. Initialize stores the action, sets the
 * caption and copies the action's ItemName into Value, which the view edits.
 * UpdateResolutionActionSettings writes Value back to ItemName. Validity comes from the action
 * itself: ErrorMessage forwards the action's message, and IsDataValid is true when that message is
 * null or empty.
 */
using System;

using Telerik.OpenAccess.Metadata.Validation;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class StringValueInputViewModel : InputViewModelBase<IStringValueInputView>
    {
        private IItemWithMissingNameAction resolutionAction;
        private string captionText;
        private string value;

        public StringValueInputViewModel()
            : this(new StringValueInputView())
        {           
        }

        public StringValueInputViewModel(IStringValueInputView view)
            : base(view)
        {            
        }

        public void Initialize(IItemWithMissingNameAction resolutionAction, string captionText)
        {
            this.resolutionAction = resolutionAction;
            this.CaptionText = captionText;
            if (this.resolutionAction != null)
            {
                // With a null action, Value keeps its previous contents.
                this.Value = this.resolutionAction.ItemName;
            }
        }

        public override void UpdateResolutionActionSettings()
        {
            if (this.resolutionAction != null)
            {
                // The text is written back as is, with no trimming or checking here.
                this.resolutionAction.ItemName = this.Value;
            }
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
                    this.OnPropertyChanged("CaptionText");
                }
            }
        }

        public string Value
        {
            get 
            { 
                return this.value; 
            }
 
            set 
            {
                // String inequality compares contents, so assigning equal text raises no
                // notification.
                if (this.value != value)
                {
                    this.value = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }

        public override IResolutionAction ResolutionAction
        {
            get
            {
                return this.resolutionAction;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                if (this.resolutionAction == null)
                {
                    return string.Empty;
                }

                // IsDataValid therefore depends on the action's own state, not directly on Value.
                return this.resolutionAction.ErrorMessage;
            }
        }

        public override bool IsDataValid
        {
            get
            {
                // A null action yields an empty message, so it counts as valid.
                return String.IsNullOrEmpty(this.ErrorMessage);
            }
        }
    }
}
