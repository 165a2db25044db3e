/*
 * Holds the state behind the SQL events view: a collection view of SQL events, the selected event
 * and the selected batching record. It keeps a SqlDetailsViewModel in step with whichever of these
 * is chosen. Choosing a batching record selects that record's parent event and then sends that
 * event to the details model again, this time with the batch's parameters. The base trace model
 * reaches the selection through the overridden getters for the LINQ event, the analyzed entry, the
 * timestamp and the stack frames.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class SqlViewModel : TraceDataViewModel<ISqlView>, ISqlViewModel
    {
        SqlDetailsViewModel detailsViewModel;
        ICollectionView sqlEventEntries;
        SqlEventEntry selectedSqlEventEntry;
        SQLBatchingInfo selectedSqlBatchingInfo;

        /// <summary>
        /// The parameterless chain builds a SqlView and a SqlDetailsView, while the other
        /// constructors let callers supply their own views.
        /// </summary>
        public SqlViewModel() : this(new SqlView())
        {
        }

        public SqlViewModel(ISqlView view) : this(view, new SqlDetailsView())
        {
        }

        public SqlViewModel(ISqlView view, ISqlDetailsView detailsView)
            : base(view)
        {
            // This details model lives as long as this model does, and it is the instance that
            // DetailsViewModel returns.
            this.detailsViewModel = new SqlDetailsViewModel(detailsView);
        }

        protected override LinqEventEntry GetLinqEventEntry()
        {
            if (this.SelectedSqlEventEntry == null)
                return null;

            return this.SelectedSqlEventEntry.GetLinqEvent();
        }

        protected override AnalyzedSqlEventEntry GetAnalyzedSqlEventEntry()
        {
            if (this.SelectedSqlEventEntry == null)
                return null;

            return this.SelectedSqlEventEntry.GetAnalyzedSqlEventEntry();
        }


        public override DateTime GetSelectedTraceItemTimestamp()
        {
            // DateTime.MinValue is returned when nothing is selected, so callers get a value
            // rather than null.
            DateTime timestamp = DateTime.MinValue;

            if (this.SelectedSqlEventEntry != null)
            {
                timestamp = this.SelectedSqlEventEntry.Timestamp;
            }

            return timestamp;
        }

        internal void RefreshSqlEventsView()
        {
            // Does nothing until a collection view has been assigned.
            if (this.SqlEventEntries == null)
                return;

            this.SqlEventEntries.Refresh();
        }

        public ICollectionView SqlEventEntries
        {
            get
            {
                return sqlEventEntries;
            }
            set
            {
                // Compares references, so assigning the same view again raises no change
                // notification.
                if (sqlEventEntries != value)
                {
                    sqlEventEntries = value;
                    OnPropertyChanged("SqlEventEntries");
                }
            }
        }
        
        public SqlEventEntry SelectedSqlEventEntry
        {
            get
            {
                return this.selectedSqlEventEntry;
            }
            set
            {
                // StackTraceFrames is derived from the selection, so its change is announced here
                // too, and the details model is updated only when the selection actually changes.
                if (this.selectedSqlEventEntry != value)
                {
                    this.selectedSqlEventEntry = value;
                    OnPropertyChanged("SelectedSqlEventEntry");
                    OnPropertyChanged("StackTraceFrames");
                    this.detailsViewModel.SetSqlEventEntry(this.selectedSqlEventEntry);
                }
            }
        }

        public SQLBatchingInfo SelectedSqlBatchingInfo
        {
            get
            {
                return this.selectedSqlBatchingInfo;
            }
            set
            {
                // Unlike the event setter, this setter has no equality check and reads value's
                // members, so it expects a non-null batching record.
                this.selectedSqlBatchingInfo = value;
                OnPropertyChanged("SelectedSqlBatchingInfo");
                // Setting the event first sends the parent event alone to the details model, if it
                // changed. The next call then replaces that with the event plus the batch's
                // parameters, so this order must be kept.
                this.SelectedSqlEventEntry = this.selectedSqlBatchingInfo.ParentSqlEntry;
                this.detailsViewModel.SetSqlEventEntry(this.selectedSqlBatchingInfo.ParentSqlEntry, this.selectedSqlBatchingInfo.Parameters);
            }
        }

        public override IEnumerable<string> StackTraceFrames
        {
            get
            {
                // Prefers the event's own stack trace. When that trace is null or empty, it falls
                // back to the related LINQ event's trace, and it returns null if there is no LINQ
                // event.
                if (this.selectedSqlEventEntry != null)
                {
                    ObservableCollection<string> trace = this.selectedSqlEventEntry.StackTrace;

                    if (trace != null && trace.Count > 0)
                    {
                        return trace;
                    }
                    else
                    {
                        LinqEventEntry eventEntry = this.selectedSqlEventEntry.GetLinqEvent();
                        if (eventEntry != null)
                        {
                            return eventEntry.StackTrace;
                        }
                    }
                }

                return null;
            }
        }

        public override String Title
        {
            get
            {
                return "SQL Events";
            }
        }

        public override IDetailsViewModel DetailsViewModel
        {
            get
            {
                return this.detailsViewModel;
            }
        }

        /// <summary>
        /// Takes an untyped item and returns false for null or for anything that is not a
        /// SqlEventEntry.
        /// </summary>
        public bool IsSqlEventBatched(object obj)
        {
            SqlEventEntry sqlEventEntry = obj as SqlEventEntry;

            if (sqlEventEntry != null)
            {
                return sqlEventEntry.IsBatched;
            }
            else
            {
                return false;
            }
        }
    }
}
