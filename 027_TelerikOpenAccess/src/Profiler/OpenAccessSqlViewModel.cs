using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// The SQL events a test step caused, for the test-automation tool's view: only the events
    /// between the view's start and end time and, when the view names a method, those whose LINQ
    /// call stack holds it. The view asks for a new display through UpdateDisplay.
    /// </summary>
    public class OpenAccessSqlViewModel : ViewModelBase<IOpenAccessSqlView>
    {
        public OpenAccessSqlViewModel(IOpenAccessSqlView view, SqlViewModel sqlViewModel)
            : base(view)
        {
            this.SqlViewModel = sqlViewModel;
            view.UpdateDisplay += (sender, e) => this.SqlViewModel.RefreshSqlEventsView();
        }

        public SqlViewModel SqlViewModel { get; private set; }

        public void SetSqlEventEntries(IEnumerable collection)
        {
            ICollectionView entries = CollectionViewSource.GetDefaultView(collection);
            entries.Filter = this.ShouldShowEvent;
            this.SqlViewModel.SqlEventEntries = entries;
        }

        private bool ShouldShowEvent(object item)
        {
            SqlEventEntry entry = item as SqlEventEntry;
            if (entry == null
                || (this.View.StartTime.HasValue && entry.Timestamp < this.View.StartTime.Value)
                || (this.View.EndTime.HasValue && entry.Timestamp > this.View.EndTime.Value))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.View.MethodName))
            {
                return true;
            }

            LinqEventEntry linqEvent = entry.GetLinqEvent();
            return linqEvent != null && linqEvent.StackTrace.Any(frame => frame.Contains(this.View.MethodName));
        }
    }
}
