/*
 * Common base that ties a view model to its view and raises property change notification.
 */
using System.ComponentModel;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class ViewModelBase<TView> : INotifyPropertyChanged
        where TView : IView
    {
        private TView view;

        public ViewModelBase(TView view)
        {
            this.view = view;

            // A null view is allowed; otherwise the view's DataContext becomes this model, so the
            // view's bindings resolve against it.
            if (this.view != null)
            {
                View.DataContext = this;
            }
        }

        public TView View { get { return this.view; } }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps one removed between the null check and the call
            // from causing a null reference.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
