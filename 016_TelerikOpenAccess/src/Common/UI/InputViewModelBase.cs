/*
 * Shared base for the input view models that edit a resolution action, exposing them to WPF
 * validation through IDataErrorInfo.
 */
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class InputViewModelBase<TView> : ViewModelBase<TView>, IResolutionActionViewModel, IResolutionActionUI, System.ComponentModel.IDataErrorInfo where TView : IView
    {
        public InputViewModelBase(TView view)
            : base(view)
        {
        }

        public virtual bool IsDataValid
        {
            get { return true; }
        }

        public abstract IResolutionAction ResolutionAction { get; }

        public abstract string ErrorMessage { get; }

        #region IResolutionActionViewModel Members

        public abstract void UpdateResolutionActionSettings();

        IView IResolutionActionViewModel.View
        {
            get { return this.View; }
        }

        #endregion


        #region IDataErrorInfo Members

        public string Error
        {
            get { return string.Empty; }
        }

        public string this[string propertyName]
        {
            get
            {
                // Each validation query, for any property, first pushes the current input into the
                // resolution action. It returns ErrorMessage if the action reports that it cannot
                // execute, and an empty string otherwise, so validation also writes data.
                UpdateResolutionActionSettings();
                if ((this.ResolutionAction != null) && (!this.ResolutionAction.CanExecute))
                {
                    return this.ErrorMessage;
                }

                return string.Empty;
            }
        }

        #endregion
    }
}
