namespace Telerik.OpenAccess.Profiler
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Goes to the trace item the getter returns when the command runs (the current selection).
    /// It can run only while enabled, with an item and a go-to action that accepts the item.
    /// </summary>
    public class NavigateToTraceItemCommand<T> : ICommand where T : class
    {
        private readonly Func<T> getTraceItem;

        public NavigateToTraceItemCommand(Func<T> getTraceItem)
        {
            this.getTraceItem = getTraceItem;
            this.IsEnabled = true;
        }

        public Func<T, bool> CanGoToTraceItemAction { get; set; }

        public Action<T> GoToTraceItemAction { get; set; }

        public bool IsEnabled { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (!this.IsEnabled || this.GoToTraceItemAction == null)
            {
                return false;
            }

            T item = this.getTraceItem();
            return item != null && (this.CanGoToTraceItemAction == null || this.CanGoToTraceItemAction(item));
        }

        public void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                this.GoToTraceItemAction(this.getTraceItem());
            }
        }
    }
}
