/*
 * Backs the LINQ/API events list. It holds a collection view of LINQ events, the selected LINQ
 * event and an optional SQL event chosen under it, and keeps a LinqDetailsViewModel in step with
 * both selections. Setting the LINQ selection raises notifications for itself and
 * StackTraceFrames. It drops a SQL selection that does not belong to the new event, then feeds the
 * event to the details. Setting the SQL selection goes straight to the inner SQL details.
 * GetSqlEventEntry resolves which SQL event the base class works on, and GetAnalyzedSqlEventEntry
 * builds on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class LinqViewModel : TraceDataViewModel<ILinqView>
    {
        private LinqDetailsViewModel linqDetailsViewModel;
        private ICollectionView linqEventEntries;
        private LinqEventEntry selectedLinqEventEntry;
        private SqlEventEntry selectedSqlEventEntry;

        public LinqViewModel()
            : this(new LinqView())
        {
        }

        public LinqViewModel(ILinqView view)
            : base(view)
        {
            linqDetailsViewModel = new LinqDetailsViewModel();
        }

        /// <summary>
        /// An explicitly chosen SQL event wins. Without one, the selected LINQ event's first SQL
        /// event is used, and with neither the result is null. For example, a LINQ event with SQL
        /// events A and B and nothing chosen yields A; choosing B yields B.
        /// </summary>
        protected override SqlEventEntry GetSqlEventEntry()
        {
            if (SelectedSqlEventEntry != null)
            {
                return SelectedSqlEventEntry;
            }
            if (SelectedLinqEventEntry == null)
            {
                return null;
            }
            return SelectedLinqEventEntry.SqlEvents.FirstOrDefault();
        }

        /// <summary>
        /// Null from GetSqlEventEntry passes through as null, so callers must check for it before
        /// analysing.
        /// </summary>
        protected override AnalyzedSqlEventEntry GetAnalyzedSqlEventEntry()
        {
            SqlEventEntry sqlEventEntry = GetSqlEventEntry();
            if (sqlEventEntry != null)
            {
                return sqlEventEntry.GetAnalyzedSqlEventEntry();
            }
            return null;
        }

        /// <summary>
        /// Does nothing until a collection view has been assigned; Refresh re-reads the view over
        /// its source.
        /// </summary>
        internal void RefreshLinqEventsView()
        {
            if (LinqEventEntries == null)
            {
                return;
            }
            LinqEventEntries.Refresh();
        }

        /// <summary>
        /// DateTime.MinValue stands for "no LINQ event selected".
        /// </summary>
        public override DateTime GetSelectedTraceItemTimestamp()
        {
            DateTime timestamp = DateTime.MinValue;
            if (SelectedLinqEventEntry != null)
            {
                timestamp = SelectedLinqEventEntry.Timestamp;
            }
            return timestamp;
        }

        public ICollectionView LinqEventEntries
        {
            get
            {
                return linqEventEntries;
            }
            set
            {
                if (linqEventEntries != value)
                {
                    linqEventEntries = value;
                    OnPropertyChanged(nameof(LinqEventEntries));
                }
            }
        }

        public LinqEventEntry SelectedLinqEventEntry
        {
            get
            {
                return selectedLinqEventEntry;
            }
            set
            {
                if (selectedLinqEventEntry != value)
                {
                    selectedLinqEventEntry = value;
                    OnPropertyChanged(nameof(SelectedLinqEventEntry));
                    // StackTraceFrames is computed from the selected LINQ event, so its listeners
                    // are told here rather than through a setter of its own.
                    OnPropertyChanged(nameof(StackTraceFrames));
                    // A SQL event picked under another LINQ event no longer applies; one of this
                    // event's own, picked in its child grid, stays.
                    if (selectedLinqEventEntry == null || !selectedLinqEventEntry.SqlEvents.Contains(selectedSqlEventEntry))
                    {
                        SelectedSqlEventEntry = null;
                    }
                    // This runs after any clearing above, so the details are left showing the new
                    // event's first SQL event.
                    linqDetailsViewModel.SetLinqEventEntry(selectedLinqEventEntry);
                }
            }
        }

        public SqlEventEntry SelectedSqlEventEntry
        {
            get
            {
                return selectedSqlEventEntry;
            }
            set
            {
                if (selectedSqlEventEntry != value)
                {
                    selectedSqlEventEntry = value;
                    OnPropertyChanged(nameof(SelectedSqlEventEntry));
                    // Only the inner SQL details are replaced; the LINQ statement shown stays as
                    // it was.
                    linqDetailsViewModel.SqlDetailsViewModel.SetSqlEventEntry(selectedSqlEventEntry);
                }
            }
        }

        public override IEnumerable<String> StackTraceFrames
        {
            get
            {
                // Null rather than an empty sequence when no LINQ event is selected.
                if (selectedLinqEventEntry != null)
                {
                    return selectedLinqEventEntry.StackTrace;
                }
                return null;
            }
        }

        public override string Title
        {
            get { return "LINQ/API Events"; }
        }


        public override IDetailsViewModel DetailsViewModel
        {
            get { return linqDetailsViewModel; }
        }
    }
}
