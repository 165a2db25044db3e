/*
 * Base for profiler trace lists that offers navigation commands to a SQL event, a grouped SQL
 * event or a LINQ event. Each NavigateToTraceItemCommand is built around one of the virtual
 * Get...Entry methods, so it asks the subclass for the current selection whenever it runs. The
 * owner attaches can-execute and execute delegates through the Set...Actions methods. Each command
 * is created lazily by either its property getter or its Set...Actions method, whichever comes
 * first, and is then reused.
 */
namespace Telerik.OpenAccess.Profiler {
	using System;
	using System.Collections.Generic;
	using System.Windows.Input;

	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.ProfilerDataAdapter;
	using Telerik.OpenAccess.Profiler;
	using Telerik.Windows.Data;

	public abstract class TraceDataViewModel<T> : ViewModelBase<T>, ITraceDataViewModel
		where T : IView {
		private NavigateToTraceItemCommand<SqlEventEntry> goToSqlEventCommand;
		private NavigateToTraceItemCommand<LinqEventEntry>  goToLinqEventCommand;
		private NavigateToTraceItemCommand<AnalyzedSqlEventEntry> goToAnalyzedSqlEventCommand;
		private ICommand showEventOnChartCommand;

		/// <summary>
		/// Starts as an empty collection, so bindings never see null unless a null is assigned
		/// through the setter.
		/// </summary>
		private FilterDescriptorCollection filterDescriptors = new FilterDescriptorCollection();


		public abstract DateTime GetSelectedTraceItemTimestamp();

		public TraceDataViewModel(T view) : base(view) {}

		/// <summary>
		/// The defaults return null; a subclass overrides the ones matching the items it lists, and
		/// the command built from each method calls it for the current item.
		/// </summary>
		protected virtual SqlEventEntry GetSqlEventEntry() {
			return null;
		}

		protected virtual AnalyzedSqlEventEntry GetAnalyzedSqlEventEntry() {
			return null;
		}

		protected virtual LinqEventEntry GetLinqEventEntry() {
			return null;
		}

		internal void SetGoToSqlEventCommandActions(Func<SqlEventEntry, bool> canGoToSqlEventAction, Action<SqlEventEntry> goToSqlEventAction) {
			if (goToSqlEventCommand == null) {
				// Creating the command here too lets actions be attached before the view first
				// reads GoToSqlEventCommand; the getter then returns this same instance with its
				// delegates already set.
				goToSqlEventCommand = new NavigateToTraceItemCommand<SqlEventEntry>(GetSqlEventEntry);
			}
			// Replaces any delegates set earlier, so a repeated call rewires the existing command
			// instead of creating a new one.
			goToSqlEventCommand.CanGoToTraceItemAction = canGoToSqlEventAction;
			goToSqlEventCommand.GoToTraceItemAction = goToSqlEventAction;
		}

		internal void SetGoToAnalyzedSqlEventCommandActions(Func<AnalyzedSqlEventEntry, bool> canGoToAnalyzedSqlEventAction, Action<AnalyzedSqlEventEntry> goToAnaylzedSqlEventAction) {
			if (goToAnalyzedSqlEventCommand == null) {
				// Uses GetAnalyzedSqlEventEntry, which yields null unless a subclass overrides it.
				goToAnalyzedSqlEventCommand = new NavigateToTraceItemCommand<AnalyzedSqlEventEntry>(GetAnalyzedSqlEventEntry);
			}
			goToAnalyzedSqlEventCommand.CanGoToTraceItemAction = canGoToAnalyzedSqlEventAction;
			goToAnalyzedSqlEventCommand.GoToTraceItemAction = goToAnaylzedSqlEventAction;
		}

		internal void SetGoToLinqEventCommandActions(Func<LinqEventEntry, bool> canGoToLinqEventAction, Action<LinqEventEntry> goToLinqEventAction) {
			if (goToLinqEventCommand == null) {
				goToLinqEventCommand = new NavigateToTraceItemCommand<LinqEventEntry>(GetLinqEventEntry);
			}
			goToLinqEventCommand.CanGoToTraceItemAction = canGoToLinqEventAction;
			goToLinqEventCommand.GoToTraceItemAction = goToLinqEventAction;
		}

		public ICommand GoToSqlEventCommand {
			get {
				if (goToSqlEventCommand == null) {
					goToSqlEventCommand = new NavigateToTraceItemCommand<SqlEventEntry>(GetSqlEventEntry);
				}
				return goToSqlEventCommand;
			}
		}

		public ICommand GoToAnalyzedSqlEventCommand {
			get {
				if (goToAnalyzedSqlEventCommand == null) {
					goToAnalyzedSqlEventCommand = new NavigateToTraceItemCommand<AnalyzedSqlEventEntry>(GetAnalyzedSqlEventEntry);
				}
				return goToAnalyzedSqlEventCommand;
			}
		}

		public ICommand GoToLinqEventCommand {
			get {
				if (goToLinqEventCommand == null) {
					goToLinqEventCommand = new NavigateToTraceItemCommand<LinqEventEntry>(GetLinqEventEntry);
				}
				return goToLinqEventCommand;
			}
		}

		public ICommand ShowEventOnChartCommand {
			get {
				return showEventOnChartCommand;
			}
			set {
				if (showEventOnChartCommand != value) {
					showEventOnChartCommand = value;
					OnPropertyChanged("ShowEventOnChartCommand");
				}
			}
		}

		public FilterDescriptorCollection FilterDescriptors {
			get {
				return filterDescriptors;
			}
			set {
				if (filterDescriptors != value) {
					filterDescriptors = value;
					OnPropertyChanged("FilterDescriptors");
				}
			}
		}

		/// <summary>
		/// Explicit implementation exposing the typed View as IView for callers that only know
		/// ITraceDataViewModel.
		/// </summary>
		IView ITraceDataViewModel.View {
			get { return View; }
		}

		public virtual string Title {
			get {
				return string.Empty;
			}
		}

		public virtual IEnumerable<string> StackTraceFrames {
			get {
				return null;
			}
		}

		public virtual IDetailsViewModel DetailsViewModel {
			get {
				return null;
			}
		}
	}
}
