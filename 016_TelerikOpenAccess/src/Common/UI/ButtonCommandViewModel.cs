/*
 * View model for a button that opens an editor dialog for the meta item of a
 * ShowEditorResolutionAction. Initialize stores the resolution action, the editor delegate and the
 * button caption. ButtonCommand lazily wraps InvokeButtonAction in a RelayCommand, so a click
 * calls the delegate with the action's MetaItem. Setting ButtonHeight, ButtonWidth or ButtonText
 * raises a change notification only when the value actually changes. The model reports no error
 * message and copies no settings back to the action.
 */
using System.Windows.Input;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Common.UI
{
    public class ButtonCommandViewModel<TItem> : InputViewModelBase<IButtonCommandView> where TItem : MetaItem
    {
        public delegate bool? ShowEditorDialogDelegate(TItem item);

        private ICommand buttonCommand;
        private int buttonHeight;
        private int buttonWidth;
        private string buttonText;

        private ShowEditorResolutionAction<TItem> resolutionAction;
        private ShowEditorDialogDelegate showEditorAction;

        public ButtonCommandViewModel() : this(new ButtonCommandView()) { }
        public ButtonCommandViewModel(IButtonCommandView view) : base(view) { }

        public override IResolutionAction ResolutionAction
        {
            get { return this.resolutionAction; }
        }

        public ButtonCommandViewModel<TItem>.ShowEditorDialogDelegate ShowEditorAction
        {
            get { return this.showEditorAction; }
        }

        public ICommand ButtonCommand
        {
            get
            {
                // Created on first read and then reused, so every later read returns the same
                // command instance.
                if (this.buttonCommand == null)
                    this.buttonCommand = new RelayCommand(InvokeButtonAction);
               
                return this.buttonCommand;
            }
        }

        public int ButtonHeight
        {
            get { return this.buttonHeight; }
            set
            {
                if (this.buttonHeight != value)
                {
                    this.buttonHeight = value;
                    OnPropertyChanged("ButtonHeight");
                }
            }
        }

        public int ButtonWidth
        {
            get { return this.buttonWidth; }
            set
            {
                if (this.buttonWidth != value)
                {
                    this.buttonWidth = value;
                    OnPropertyChanged("ButtonWidth");
                }
            }
        }

        public string ButtonText
        {
            get { return this.buttonText; }
            set
            {
                if (this.buttonText != value)
                {
                    this.buttonText = value;
                    OnPropertyChanged("ButtonText");
                }
            }
        }

        /// <summary>
        /// Until this runs, both the action and the delegate are null and a click does nothing. The
        /// caption is set through ButtonText so that the view is notified.
        /// </summary>
        internal void Initialize(ShowEditorResolutionAction<TItem> resolutionAction, ShowEditorDialogDelegate showEditorAction, string captionText)
        {
            this.resolutionAction = resolutionAction;
            this.showEditorAction = showEditorAction;
            this.ButtonText = captionText;
        }

        public void InvokeButtonAction(object p)
        {
            // Does nothing unless both values passed to Initialize were non-null. The delegate's
            // nullable bool result is discarded.
            if (this.ShowEditorAction != null && this.resolutionAction != null)
            {
                this.ShowEditorAction(this.resolutionAction.MetaItem);
            }
        }

        /// <summary>
        /// Nothing is copied back to the resolution action here; any edit happens through the
        /// editor delegate.
        /// </summary>
        public override void UpdateResolutionActionSettings()
        {
        }

        public override string ErrorMessage
        {
            get { return string.Empty; }
        }
    }

}
