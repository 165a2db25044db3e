/*
 * Base for a single page hosted by a container view model. It supplies no-op hooks that the
 * container calls (Initialize with the shared session, Finish, Validate), and an IsDataValid flag
 * that the dialog reads after Validate. It also supports IDataErrorInfo, routing per-property
 * checks to ValidateProperty, and offers simple message box helpers for derived pages.
 */
using System.ComponentModel;
using System.Windows;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class PartViewModel<TView> : ViewModelBase<TView>, IPartViewModel, INotifyPropertyChanged, IDataErrorInfo
        where TView : IView
    {
        private bool isDataValid;

        public PartViewModel(TView view) : base(view)
        {
            // Pages start valid; the dialog treats a page as invalid only after its Validate sets
            // this to false.
            this.IsDataValid = true;
        }

        public abstract string Title { get; }
        public abstract string ShortName { get; }

        public virtual bool IsDataValid
        {
            get
            {
                return this.isDataValid;
            }
            set
            {
                if (this.isDataValid != value)
                {
                    this.isDataValid = value;
                    this.OnPropertyChanged("IsDataValid");
                }
            }
        }

        /// <summary>
        /// An empty object-level error means the page reports no error for the object as a whole.
        /// </summary>
        public string Error
        {
            get { return string.Empty;  }
        }

        /// <summary>
        /// Exposes the typed view through the non-generic interface the container works with.
        /// </summary>
        IView IPartViewModel.View
        {
            get
            {
                return this.View;
            }
        }

        public virtual string SubTitle
        {
            get { return string.Empty; }
        }

        public virtual bool IsPageSkippable
        {
            get { return false; }
        }

        public string this[string propertyName]
        {
            // WPF binding validation reads this indexer; a null or empty string from
            // ValidateProperty means the property has no error.
            get
            {
                var errorMessage = this.ValidateProperty(propertyName);
                return errorMessage;
            }
        }

        public virtual void Initialize(IStoreDataContainer session)
        {
        }

        public virtual void Activate(IStoreDataContainer session)
        {
        }

        public virtual void Deactivate(IStoreDataContainer session)
        {
        }

        public virtual void Finish()
        {
        }

        public virtual void Validate()
        {
        }

        /// <summary>
        /// Override to return an error message for the named property; the default reports none.
        /// </summary>
        public virtual string ValidateProperty(string propertyName)
        {
            return string.Empty;
        }

        public virtual void FocusInvalidChildView()
        {
        }

        internal virtual void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        internal virtual void ShowInformation(string message)
        {
            MessageBox.Show(message, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        internal virtual bool ShowWarning(string message)
        {
            // Returns true only when the user picks Yes.
            MessageBoxResult result = MessageBox.Show(message, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            return result == MessageBoxResult.Yes;
        }        
    }
}
