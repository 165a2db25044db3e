/*
 * Holds what SQL and LINQ profiler entries share and tells bound views about changes. Only
 * Duration, RowsFetched and FormattedQueryStatement raise PropertyChanged; the other properties
 * change silently.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// What SQL and LINQ event entries share: when, how long, in which context, which statement.
    /// </summary>
    [Serializable]
    public abstract class QueryEventEntry : INotifyPropertyChanged
    {
        private int? duration;
        private int? rowsFetched;
        private string formattedQueryStatement;

        protected QueryEventEntry()
        {
            StackTrace = new ObservableCollection<string>();
        }

        /// <summary>
        /// The class is Serializable, and this keeps the event's subscribers out of the serialized
        /// entry.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Timestamp { get; set; }

        public int? Duration
        {
            get { return this.duration; }
            set
            {
                // Raised only on a real change; going from null to 0 counts as one for these
                // nullable values.
                if (this.duration != value)
                {
                    this.duration = value;
                    OnPropertyChanged("Duration");
                }
            }
        }

        public int? RowsFetched
        {
            get { return this.rowsFetched; }
            set
            {
                if (this.rowsFetched != value)
                {
                    this.rowsFetched = value;
                    OnPropertyChanged("RowsFetched");
                }
            }
        }

        public int ContextId { get; set; }

        public string ContextName { get; set; }

        public string QueryStatement { get; set; }

        public string FormattedQueryStatement
        {
            // Until a formatted text is set, or after null is set, the raw QueryStatement is
            // returned.
            get { return this.formattedQueryStatement ?? QueryStatement; }
            set
            {
                // Unlike Duration, this raises the event even when the value is unchanged.
                this.formattedQueryStatement = value;
                OnPropertyChanged("FormattedQueryStatement");
            }
        }

        public string ErrorMessage { get; set; }

        public ObservableCollection<string> StackTrace { get; private set; }

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first, so an unsubscribe between the check and the call cannot
            // leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
