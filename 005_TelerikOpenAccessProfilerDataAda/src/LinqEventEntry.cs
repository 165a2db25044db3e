/*
 * Extends QueryEventEntry for a LINQ call with an observable collection of its SQL events and an
 * APIEventType. That property uses the base OnPropertyChanged and raises it only on a real change.
 * It also adds an internal IsClientSide flag and a ServerSideQuery string.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System.Collections.ObjectModel;

    public class LinqEventEntry : QueryEventEntry
    {
        private APIEventType apiEventType;

        public LinqEventEntry()
        {
            SqlEvents = new ObservableCollection<SqlEventEntry>();
        }

        public ObservableCollection<SqlEventEntry> SqlEvents { get; private set; }

        public APIEventType APIEventType
        {
            get
            {
                return this.apiEventType;
            }

            set
            {
                if (this.apiEventType != value)
                {
                    this.apiEventType = value;
                    OnPropertyChanged("APIEventType");
                }
            }
        }

        internal bool IsClientSide { get; set; }

        internal string ServerSideQuery { get; set; }
    }
}
