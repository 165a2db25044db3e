/*
 * Edits one alert rule's settings inside a settings dialog by exchanging data through a shared
 * IStoreDataContainer. Initialize reads the stored rule configuration and value label under keys
 * suffixed with AlertName and copies them into bindable properties. Finish builds a fresh
 * AlertRuleConfiguration from those properties and stores it under a separate "New..." key.
 * AlertName therefore has to be set before Initialize runs, and Finish writes nothing unless
 * Initialize received a non-null container. Every property setter raises PropertyChanged only when
 * the value actually changes, so reloading identical values causes no UI updates.
 */
namespace Telerik.OpenAccess.Profiler {
	using System.ComponentModel;

	using Telerik.OpenAccess.Metadata;
	using Telerik.OpenAccess.ProfilerDataAdapter;
	using Telerik.OpenAccess.Common.UI;

	public class AlertSettingsViewModel : PartViewModel<IAlertSettingsView>, IDataErrorInfo {
		private bool isAlertEnabled;
		private bool isLowThresholdEnabled;
		private bool isMediumThresholdEnabled;
		private bool isHighThresholdEnabled;
		private bool thresholdSettingsVisible;
		private int lowThresholdValue;
		private int mediumThresholdValue;
		private int highThresholdValue;
		private string valueDescription;
		private string title;

		/// <summary>
		/// Container passed to Initialize; Finish treats a null value here as "not initialized" and
		/// otherwise writes its result into it.
		/// </summary>
		private IStoreDataContainer session;

		public AlertSettingsViewModel() : this(new AlertSettingsView()) {
		}

		public AlertSettingsViewModel(IAlertSettingsView view) : base(view) {}

		public override void Initialize(IStoreDataContainer session) {
			if (session == null) {
				return;
			}
			// Stored before the configuration check, so even when no configuration is found Finish
			// still writes a rule carrying AlertName, IsEnabled and default threshold values.
			this.session = session;
			var ruleConfiguration = session.GetData<AlertRuleConfiguration>("ActualAlertRuleConfiguration" + AlertName);
			var thresholdValueKind = session.GetData<string>("ThresholdValueKind" + AlertName);
			if (ruleConfiguration == null) {
				return;
			}
			ValueDescription = thresholdValueKind;

			title = ruleConfiguration.Name;
			IsAlertEnabled = ruleConfiguration.IsEnabled;
			// Starts true and is ANDed with one presence check per threshold below, so the
			// threshold editors show only when all three thresholds exist; for example Low and
			// Medium present but High null ends as false.
			ThresholdSettingsVisible = true;

			var config = ruleConfiguration.LowThreshold;
			if (config != null) {
				IsLowThresholdEnabled = config.IsEnabled;
				LowThresholdValue = config.Value;
			}
			ThresholdSettingsVisible &= config != null;

			config = ruleConfiguration.MediumThreshold;
			if (config != null) {
				IsMediumThresholdEnabled = config.IsEnabled;
				MediumThresholdValue = config.Value;
			}
			ThresholdSettingsVisible &= config != null;

			config = ruleConfiguration.HighThreshold;
			if (config != null) {
				IsHighThresholdEnabled = config.IsEnabled;
				HighThresholdValue = config.Value;
			}
			ThresholdSettingsVisible &= config != null;
		}

		public override void Finish() {
			if (session == null) {
				return;
			}

			var ruleConfiguration = new AlertRuleConfiguration(); 
			ruleConfiguration.Name = AlertName;
			ruleConfiguration.IsEnabled = IsAlertEnabled;
			// When the editors were hidden, all three thresholds are left null on the new
			// configuration, even if one or two of them existed when Initialize read the rule.
			if (ThresholdSettingsVisible) {
				ruleConfiguration.LowThreshold = new AlertThresholdConfiguration() { IsEnabled = IsLowThresholdEnabled, Value = LowThresholdValue };
				ruleConfiguration.MediumThreshold = new AlertThresholdConfiguration() { IsEnabled = IsMediumThresholdEnabled, Value =  MediumThresholdValue };
				ruleConfiguration.HighThreshold = new AlertThresholdConfiguration() { IsEnabled = IsHighThresholdEnabled, Value = HighThresholdValue };
			}
			// Written under a key distinct from the one Initialize reads, so the container holds
			// the original and the edited configuration side by side.
			session.SetData("NewAlertRuleConfiguration" + AlertName, ruleConfiguration);
		}

		public string ValueDescription {
			get {
				return valueDescription;
			}
			set {
				if (valueDescription != value) {
					valueDescription = value;
					OnPropertyChanged("ValueDescription");
				}
			}
		}

		public bool IsAlertEnabled {
			get {
				return isAlertEnabled;
			}
			set {
				if (isAlertEnabled != value) {
					isAlertEnabled = value;
					OnPropertyChanged("IsAlertEnabled");
				}
			}
		}

		public bool IsLowThresholdEnabled {
			get {
				return isLowThresholdEnabled;
			}
			set {
				if (isLowThresholdEnabled != value) {
					isLowThresholdEnabled = value;
					OnPropertyChanged("IsLowThresholdEnabled");
				}
			}
		}

		public bool IsMediumThresholdEnabled {
			get {
				return isMediumThresholdEnabled;
			}
			set {
				if (isMediumThresholdEnabled != value) {
					isMediumThresholdEnabled = value;
					OnPropertyChanged("IsMediumThresholdEnabled");
				}
			}
		}

		public bool IsHighThresholdEnabled {
			get {
				return isHighThresholdEnabled;
			}
			set {
				if (isHighThresholdEnabled != value) {
					isHighThresholdEnabled = value;
					OnPropertyChanged("IsHighThresholdEnabled");
				}
			}
		}

		public int HighThresholdValue {
			get {
				return highThresholdValue;
			}
			set {
				if (highThresholdValue != value) {
					highThresholdValue = value;
					OnPropertyChanged("HighThresholdValue");
				}
			}
		}

		public int MediumThresholdValue {
			get {
				return mediumThresholdValue;
			}
			set {
				if (mediumThresholdValue != value) {
					mediumThresholdValue = value;
					OnPropertyChanged("MediumThresholdValue");
				}
			}
		}

		public int LowThresholdValue {
			get {
				return lowThresholdValue;
			}
			set {
				if (lowThresholdValue != value) {
					lowThresholdValue = value;
					OnPropertyChanged("LowThresholdValue");
				}
			}
		}

		public bool ThresholdSettingsVisible {
			get {
				return thresholdSettingsVisible;
			}
			set {
				if (thresholdSettingsVisible != value) {
					thresholdSettingsVisible = value;
					OnPropertyChanged("ThresholdSettingsVisible");
				}
			}
		}

		public string AlertName {
			get; set;
		}

		public override string Title {
			get {
				// Built from AlertName mapped through ProfilerSettingsManager, not from the name
				// read in Initialize; a null or empty AlertName gives "Alert Rule Settings".
				var title = string.IsNullOrEmpty(AlertName) ? "Alert Rule" : ProfilerSettingsManager.GetRuleNameForRuleType(AlertName);
				return title + " Settings";
			}
		}

		public override string ShortName {
			get {
				return string.Empty;
			}
		}
	}
}
