/*
 * Lists profiler alerts and drives both their details pane and the editing of alert rule settings.
 * Selecting an alert pushes it into an AlertDetailsViewModel and clears any selected SQL event
 * that does not belong to it. The overridden Get...Entry methods feed the navigation commands of
 * TraceDataViewModel from that selection. The edit command opens a dialog for the selected alert's
 * rule type, applies and saves the result through ProfilerSettingsManager, and calls
 * RerunAlertRulesAction only when the configuration differs from the one the dialog started with.
 */
namespace Telerik.OpenAccess.Profiler {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using Telerik.OpenAccess.ProfilerDataAdapter;
	using Telerik.OpenAccess.Common.UI;
	using System.Windows.Input;


	public class AlertViewModel : TraceDataViewModel<IAlertView> {
		private AlertDetailsViewModel detailsViewModel;
		private ICollectionView alerts;
		private IEventAlert selectedAlert;
		private ICommand editAlertSettingsCommand;
		private SqlEventEntry selectedSqlEventEntry;

		public AlertViewModel() : this(new AlertView()) { }

		public AlertViewModel(IAlertView view) : base(view) {
			this.detailsViewModel = new AlertDetailsViewModel();
		}

		/// <summary>
		/// An explicitly selected SQL event wins; otherwise the alert's first SQL event is used, or
		/// null when the alert has none.
		/// </summary>
		protected override SqlEventEntry GetSqlEventEntry() {
			if (SelectedAlert == null) {
				return null;
			}
			if (SelectedSqlEventEntry != null) {
				return SelectedSqlEventEntry;
			}
			return SelectedAlert.SqlEvents.FirstOrDefault();
		}

		protected override LinqEventEntry GetLinqEventEntry() {
			if (SelectedAlert == null) {
				return null;
			}
			return SelectedAlert.LinqEvent;
		}

		internal void RefreshAlertsView() {
			if (Alerts == null) {
				return;
			}
			Alerts.Refresh();
		}

		private void EditAlertSettingsAction(object p) {
			if (SelectedAlert == null) {
				return;
			}

			var ruleType = SelectedAlert.EventAnalysisRuleType;
			AlertRuleConfiguration ruleConfig = null;
			// A configuration exception is reported to the user here; ruleConfig then stays null,
			// so the not-found message below is shown as well and the method returns.
			try {
				ruleConfig = ProfilerSettingsManager.GetAlertRuleConfigurationByTypeName(ruleType.Name);
			} catch (ProfilerConfigurationException ex) {
				string innerMsg = ErrorHelper.GetInnerExceptionMessage(ex);
				ErrorHelper.ShowCustomMessage("An error has occurred while loading configuration", innerMsg, UIHelper.GetOwner(View));
			}
			if (ruleConfig == null) {
				ErrorHelper.ShowErrorMessage(string.Format("Configuration not found for rule type {0}", ruleType.Name));
				return;
			}

			var model = new AlertSettingsDialogViewModel();
			string thresholdValueType = ProfilerSettingsManager.GetThresholdValueTypeForRuleType(ruleType);
			model.SetDialogSettings(ruleConfig, thresholdValueType);
			model.View.Owner = UIHelper.GetOwner(View);
			model.View.ShowDialog();
			if (model.DialogResult) {
				var newConfig = model.GetNewConfiguration();
				// Evaluated before ApplyConfiguration is called on ruleConfig, so the comparison
				// is against the settings the dialog was opened with.
				bool hasConfigurationChanged = !ruleConfig.Equals(newConfig);
				ruleConfig.ApplyConfiguration(newConfig);
				// Saved whenever the dialog was accepted, even with no change; only the rerun
				// below depends on the change check.
				ProfilerSettingsManager.SaveCustomConfiguration();
				if (RerunAlertRulesAction != null) {
					if (hasConfigurationChanged) {	
						RerunAlertRulesAction();
					}
				}
			}
		}

		/// <summary>
		/// Supplied by the owner; while it is null, accepted edits are still saved but alert rules
		/// are not re-run.
		/// </summary>
		public Action RerunAlertRulesAction {
			get;
			set;
		}

		public ICommand EditAlertSettingsCommand {
			get {
				if (editAlertSettingsCommand == null) {
					// Created once on first access so bindings keep seeing the same command
					// instance.
					editAlertSettingsCommand = new RelayCommand(EditAlertSettingsAction);
				}
				return editAlertSettingsCommand;
			}
		}

		public ICollectionView Alerts {
			get {
				return alerts;
			}
			set {
				if (alerts != value) {
					alerts = value;
					OnPropertyChanged("Alerts");
				}
			}
		}

		public IEventAlert SelectedAlert {
			get {
				return selectedAlert;
			}
			set {
				if (selectedAlert != value) {
					selectedAlert = value;
					OnPropertyChanged("SelectedAlert");
					// A SQL event picked under another alert no longer applies.
					if (selectedAlert == null || !selectedAlert.SqlEvents.Contains(selectedSqlEventEntry)) {
						SelectedSqlEventEntry = null;
					}
					// Runs after any clearing above, so the details model first receives a null
					// SQL event and then the new alert.
					detailsViewModel.SetAlert(selectedAlert);
				}
			}
		}

		public SqlEventEntry SelectedSqlEventEntry {
			get {
				return selectedSqlEventEntry;
			}
			set {
				if (selectedSqlEventEntry != value) {
					selectedSqlEventEntry = value;
					OnPropertyChanged("SelectedSqlEventEntry");
					detailsViewModel.SqlDetailsViewModel.SetSqlEventEntry(selectedSqlEventEntry);
				}
			}
		}

		public override string Title {
			get { return "Alerts"; }
		}

		public override IDetailsViewModel DetailsViewModel {
			get {
				return detailsViewModel;
			}
		}

		public override IEnumerable<string> StackTraceFrames {
			get {
				return null;
			}
		}

		/// <summary>
		/// DateTime.MinValue stands for "no alert selected".
		/// </summary>
		public override DateTime GetSelectedTraceItemTimestamp() {
			var timestamp = DateTime.MinValue;
			if (SelectedAlert != null) {
				timestamp = SelectedAlert.Timestamp;
			}
			return timestamp;
		}
	}
}
