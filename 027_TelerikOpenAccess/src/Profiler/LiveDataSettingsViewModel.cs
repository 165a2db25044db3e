/*
 * Edits polling and refresh intervals for a data source, loading them from an IStoreDataContainer
 * in Initialize and storing them back in Finish. LiveDataSettingsViewModel uses the LiveData* keys
 * and also handles the temp-file flag. LogFileDataSettingsViewModel reuses the same view type and
 * properties with LogFile* keys, skips the temp-file flag and reports HasSaveTempFileSetting as
 * false. Each interval must be at least 1.
 */
namespace Telerik.OpenAccess.Profiler {
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Metadata;

	public class LiveDataSettingsViewModel : PartViewModel<ILiveDataSettingsView> {
		private const string ErrorMessage = "The interval cannot be less than a millisecond.";
		/// <summary>
		/// Protected so the log-file subclass can set it in its own Initialize; Finish in either
		/// class writes only when it is non-null.
		/// </summary>
		protected IStoreDataContainer session;

		private int metricsPollInterval;
		private int eventsPollInterval;
		private int refreshInterval;
		private bool saveTempFile;

		public LiveDataSettingsViewModel() : this(new LiveDataSettingsView()) { }

		public LiveDataSettingsViewModel(ILiveDataSettingsView view) : base(view) { }

		public override void Initialize(IStoreDataContainer session) {
			if (session == null) {
				return;
			}
			MetricsPollInterval = session.GetData<int>("LiveDataMetricsPollInterval");
			EventsPollInterval = session.GetData<int>("LiveDataEventsPollInterval");
			RefreshInterval = session.GetData<int>("LiveDataUIRefreshInterval");
			SaveTempFile = session.GetData<bool>("LiveDataSaveTempFile");
			// Set after the reads, so a null container leaves it unset and Finish becomes a no-op.
			this.session = session;
		}

		public override void Finish() {
			if (session == null) {
				return;
			}
			session.SetData("LiveDataMetricsPollInterval", MetricsPollInterval);
			session.SetData("LiveDataEventsPollInterval", EventsPollInterval);
			session.SetData("LiveDataUIRefreshInterval", RefreshInterval);
			session.SetData("LiveDataSaveTempFile", SaveTempFile);
		}

		public override string ValidateProperty(string propertyName) {
			string errorMessage = string.Empty;
			if ("MetricsPollInterval".Equals(propertyName)) {
				errorMessage = ValidateIntValue(MetricsPollInterval);
			}

			if ("EventsPollInterval".Equals(propertyName)) {
				errorMessage = ValidateIntValue(EventsPollInterval);
			}

			if ("RefreshInterval".Equals(propertyName)) {
				errorMessage = ValidateIntValue(RefreshInterval);
			}

			// Taken from this call's result alone; a property name not listed above leaves
			// errorMessage empty and so sets IsDataValid to true.
			IsDataValid = string.IsNullOrEmpty(errorMessage);
			return errorMessage;
		}

		/// <summary>
		/// Any value of 1 or more passes; 0 or a negative interval returns the error message.
		/// </summary>
		private string ValidateIntValue(int value) {
			if (value < 1 ) {
				return ErrorMessage;

			}
			return string.Empty;
		}

		public override string Title {
			get {
				return "Live Data Settings";
			}
		}

		public override string ShortName {
			get {
				return string.Empty;
			}
		}

		public int MetricsPollInterval {
			get {
				return metricsPollInterval;
			}
			set {
				if (metricsPollInterval != value) {
					metricsPollInterval = value;
					OnPropertyChanged("MetricsPollInterval");
				}
			}
		}

		public int EventsPollInterval {
			get {
				return eventsPollInterval;
			}
			set {
				if (eventsPollInterval != value) {
					eventsPollInterval = value;
					OnPropertyChanged("EventsPollInterval");
				}
			}
		}

		public int RefreshInterval {
			get {
				return refreshInterval;
			}
			set {
				if (refreshInterval != value) {
					refreshInterval = value;
					OnPropertyChanged("RefreshInterval");
				}
			}
		}

		public bool SaveTempFile {
			get {
				return saveTempFile;
			}
			set {
				if (saveTempFile != value) {
					saveTempFile = value;
					OnPropertyChanged("SaveTempFile");
				}
			}
		}

		/// <summary>
		/// Lets the view decide whether to offer the temp-file option; true here, overridden to
		/// false by the log-file subclass.
		/// </summary>
		public virtual bool HasSaveTempFileSetting {
			get {
				return true;
			}
		}
	}

	/// <summary>
	/// Same editing against log-file keys; SaveTempFile is neither read nor written here, so it
	/// keeps its default of false.
	/// </summary>
	public class LogFileDataSettingsViewModel : LiveDataSettingsViewModel {
		public LogFileDataSettingsViewModel() : this(new LiveDataSettingsView()) { }

		public LogFileDataSettingsViewModel(ILiveDataSettingsView view) : base(view) { }


		public override void Initialize(IStoreDataContainer session) {
			if (session == null) {
				return;
			}
			// These keys differ from the LiveData* keys, so live and log-file sources keep
			// separate interval values in the container.
			MetricsPollInterval = session.GetData<int>("LogFileaMetricsPollInterval");
			EventsPollInterval = session.GetData<int>("LogFileEventsPollInterval");
			RefreshInterval = session.GetData<int>("LogFileUIRefreshInterval");
			this.session = session;
		}

		public override void Finish() {
			if (session == null) {
				return;
			}
			session.SetData("LogFileaMetricsPollInterval", MetricsPollInterval);
			session.SetData("LogFileEventsPollInterval", EventsPollInterval);
			session.SetData("LogFileUIRefreshInterval", RefreshInterval);
		}

		public override bool HasSaveTempFileSetting {
			get {
				return false;
			}
		}

		public override string Title {
			get {
				return "Log File Data Settings";
			}
		}
	}
}
