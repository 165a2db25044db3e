/*
 * Shows SQL events grouped into AnalyzedSqlEventEntry items, plus a second selection for one
 * individual SQL event. Both selections feed a single SqlDetailsViewModel: the individual event is
 * shown when one is chosen, otherwise the group's first event. The overridden lookup methods
 * follow the same precedence, so the inherited navigation commands act on what the details pane
 * shows.
 */
namespace Telerik.OpenAccess.Profiler {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.ProfilerDataAdapter;

	public class AnalyzedSqlViewModel : TraceDataViewModel<ISqlView> {
		private SqlDetailsViewModel detailsViewModel;
		private ICollectionView sqlEventEntries;
		private AnalyzedSqlEventEntry selectedAnalyzedSqlEventEntry;
		private SqlEventEntry selectedSqlEvent;

		public AnalyzedSqlViewModel() : this(new AnalyzedSqlView()) { }

		public AnalyzedSqlViewModel(ISqlView view) : base(view) {
			this.detailsViewModel = new SqlDetailsViewModel();
		}

		/// <summary>
		/// Individual event first, then the selected group; null when neither is selected.
		/// </summary>
		protected override LinqEventEntry GetLinqEventEntry() {
			LinqEventEntry linqEvent = null;
			if (SelectedSqlEvent != null) {
				linqEvent = SelectedSqlEvent.GetLinqEvent();
			} else if (SelectedAnalyzedSqlEventEntry != null) {
				linqEvent = SelectedAnalyzedSqlEventEntry.GetLinqEvent();
			}
			return linqEvent;
		}

		protected override SqlEventEntry GetSqlEventEntry() {
			SqlEventEntry sqlEvent = null;
			if (SelectedSqlEvent != null) {
				sqlEvent = SelectedSqlEvent;
			} else if (SelectedAnalyzedSqlEventEntry != null) {
				// FirstOrDefault yields null for a group with no events.
				sqlEvent = selectedAnalyzedSqlEventEntry.Events.FirstOrDefault();
			}
			return sqlEvent;
		}

		public override DateTime GetSelectedTraceItemTimestamp() {
			DateTime timestamp = DateTime.MinValue;
			if (SelectedAnalyzedSqlEventEntry != null) {
				timestamp = SelectedAnalyzedSqlEventEntry.Timestamp;
			}

			return timestamp;
		}

		internal void RefreshSqlEventsView() {
			if (AnalyzedSqlEventEntries == null) {
				return;
			}
			AnalyzedSqlEventEntries.Refresh();

		}

		public ICollectionView AnalyzedSqlEventEntries {
			get {
				return sqlEventEntries;
			}
			set {
				if (sqlEventEntries != value) {
					sqlEventEntries = value;
					OnPropertyChanged("AnalyzedSqlEventEntries");
				}
			}
		}

		public AnalyzedSqlEventEntry SelectedAnalyzedSqlEventEntry {
			get {
				return selectedAnalyzedSqlEventEntry;
			}
			set {
				if (selectedAnalyzedSqlEventEntry != value) {
					selectedAnalyzedSqlEventEntry = value;
					OnPropertyChanged("SelectedAnalyzedSqlEventEntry");
					// Raised here because StackTraceFrames is computed from the selected group and
					// has no setter that could raise it.
					OnPropertyChanged("StackTraceFrames");
					if (selectedAnalyzedSqlEventEntry != null) {
						detailsViewModel.SetSqlEventEntry(selectedAnalyzedSqlEventEntry.Events.FirstOrDefault());
					} else {
						detailsViewModel.SetSqlEventEntry(null);
					}
				}
			}
		}

		public SqlEventEntry SelectedSqlEvent {
			get {
				return selectedSqlEvent;
			}
			set {
				if (selectedSqlEvent != value) {
					selectedSqlEvent = value;
					OnPropertyChanged("SelectedSqlEvent");
					// Clearing the individual event falls back to the group's first event rather
					// than emptying the details pane.
					if (selectedSqlEvent == null && selectedAnalyzedSqlEventEntry != null) {
						detailsViewModel.SetSqlEventEntry(selectedAnalyzedSqlEventEntry.Events.FirstOrDefault());
					} else {
						detailsViewModel.SetSqlEventEntry(selectedSqlEvent);
					}
				}
			}
		}

		public override IEnumerable<string> StackTraceFrames {
			get {
				if (selectedAnalyzedSqlEventEntry != null) {
					// Frames come from the LINQ event of the group's first SQL event; the result
					// is null when no group is selected or that event has no LINQ event.
					var linqEvent = selectedAnalyzedSqlEventEntry.Events[0].GetLinqEvent();
					if (linqEvent != null) {
						return linqEvent.StackTrace;
					}
				}
				return null;
			}
		}

		public override string Title {
			get { return "Grouped SQL Events"; }
		}

		public override IDetailsViewModel DetailsViewModel {
			get {
				return detailsViewModel;
			}
		}
	}
}
