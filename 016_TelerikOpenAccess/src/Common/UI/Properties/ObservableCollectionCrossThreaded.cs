using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;

namespace Telerik.OpenAccess.Common.UI.Properties
{
    /// <summary>
    /// A collection that can be changed from a worker thread while bound to the UI: change
    /// notifications are raised on the thread that created it.
    /// </summary>
    public class ObservableCollectionCrossThreaded<T> : ObservableCollection<T>
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (dispatcher.CheckAccess())
            {
                base.OnCollectionChanged(e);
            }
            else
            {
                dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() => base.OnCollectionChanged(e)));
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (dispatcher.CheckAccess())
            {
                base.OnPropertyChanged(e);
            }
            else
            {
                dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() => base.OnPropertyChanged(e)));
            }
        }
    }
}
