/*
 * View model for choosing one ComboBoxItem for an IItemRequiresSelectionAction, with an optional
 * check option that subclasses can show. Initialize copies the action's available items and
 * current selection into the model. UpdateResolutionActionSettings writes the selection back and
 * recomputes the error message from the action. Derived classes react to selection changes by
 * overriding OnSelectedItemChanged.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Common.UI
{
    public class SingleSelectionViewModel : InputViewModelBase<ISingleSelectionView>
    {
        private IItemRequiresSelectionAction resolutionAction;
        private string captionText;
        private ComboBoxItem selectedItem;
        private IList<ComboBoxItem> availableItems;
        private string errorMessage;
        private bool boolOptionValue;
        private bool boolOptionEnabled;

        public SingleSelectionViewModel() : this(new SingleSelectionView()) { }
        public SingleSelectionViewModel(ISingleSelectionView view) : base(view) { }

        /// <summary>
        /// Clears the previous error first. AvailableItems is set before SelectedItem, so the list
        /// already holds the item when the selection is announced. With a null action, the old
        /// items and selection stay.
        /// </summary>
        public void Initialize(IItemRequiresSelectionAction resolutionAction, string captionText)
        {
            this.errorMessage = string.Empty;
            this.resolutionAction = resolutionAction;

            this.CaptionText = captionText;
            if (this.resolutionAction != null)
            {
                this.AvailableItems = resolutionAction.AvailableItems;
                this.SelectedItem = this.resolutionAction.SelectedItem;
            }
        }

        public override void UpdateResolutionActionSettings()
	    {
            if ((this.resolutionAction != null))
            {
                this.resolutionAction.SelectedItem = SelectedItem;
            }

            // Runs even without an action, which clears the message in that case.
            SetErrorMessage();
        }

        /// <summary>
        /// Only raises the SelectedItem notification here; an override must call the base method to
        /// keep that notification.
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            OnPropertyChanged("SelectedItem");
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

        public Telerik.OpenAccess.Metadata.Validation.ComboBoxItem SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // Compares identity, so an equal but distinct item still counts as a change.
                if (object.ReferenceEquals(this.selectedItem, value) == false)
                {
                    this.selectedItem = value;
                    OnSelectedItemChanged();
                }
            }
        }

        public IList<Telerik.OpenAccess.Metadata.Validation.ComboBoxItem> AvailableItems
        {
            get { return this.availableItems; }
            set
            {
                if (this.availableItems != value)
                {
                    this.availableItems = value;
                    OnPropertyChanged("AvailableItems"); 
                }
            }
        }

        public virtual string BoolOptionText
        {
            get { return string.Empty; }
        }

        public virtual bool BoolOptionVisible
        {
            get { return false; }
        }

        public bool BoolOptionValue
        {
            // Reads false while the option is disabled, whatever value is stored. The stored value
            // shows again once the option is enabled.
            get { return this.BoolOptionEnabled && boolOptionValue; }
            set
            {
                if (this.boolOptionValue != value)
                {
                    this.boolOptionValue = value;
                    this.OnPropertyChanged("BoolOptionValue");
                }
            }
        }

        public bool BoolOptionEnabled
        {
            get
            {
                return this.boolOptionEnabled;
            }
            set
            {
                if (this.boolOptionEnabled != value)
                {
                    this.boolOptionEnabled = value;
                    this.OnPropertyChanged("BoolOptionEnabled");
                    // BoolOptionValue is also announced because its getter depends on
                    // BoolOptionEnabled.
                    this.OnPropertyChanged("BoolOptionValue");
                }
            }
        }

        #region ResolutionUIActionViewModel Members

        public override IResolutionAction ResolutionAction
        {
            get { return this.resolutionAction; }
        }

        #endregion

        #region IInputViewModel Members

        public override string ErrorMessage
        {
            get { return errorMessage; }
        }

        public override bool IsDataValid
        {
            // Valid as soon as an item is selected; this does not check the action's CanExecute.
            get { return this.SelectedItem != null; }
        }

        #endregion

        private void SetErrorMessage()
        {
            // Takes the action's Error text only when the action reports that it cannot execute.
            // The message is kept until the next update.
            if (this.ResolutionAction != null && !this.ResolutionAction.CanExecute)
            {
                this.errorMessage = this.ResolutionAction.Error;
            }
            else
            {
                this.errorMessage = string.Empty;
            }
        }
    }

}
