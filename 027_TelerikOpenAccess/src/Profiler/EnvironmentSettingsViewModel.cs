/*
 * Edits how many recent log files and live connections are remembered, and whether the last source
 * reopens at startup. Initialize reads these values from an IStoreDataContainer, and Finish writes
 * them back under the same keys. Validation keeps the last error for each count separately, so
 * IsDataValid stays false while either count is out of range, no matter which property was
 * validated last.
 */
namespace Telerik.OpenAccess.Profiler {
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Metadata;

	public class EnvironmentSettingsViewModel : PartViewModel<IEnvironmentSettingsView> {
		private const string ErrorMessage = "The history entries count should be a number between 0 and 10.";

		private int logFilesHistoryCount;
		private int liveConnectionsHistoryCount;
		private bool openLastSourceOnStartup;

		private string logFilesHistoryError;
		private string liveConnectionHistoryError;

		private IStoreDataContainer session;

		public EnvironmentSettingsViewModel() : this(new EnvironmentSettingsView()) {}

		public EnvironmentSettingsViewModel(IEnvironmentSettingsView view) : base(view) {}

		public override void Initialize(IStoreDataContainer session) {
			if (session == null) {
				return;
			}
			LogFilesHistoryCount = session.GetData<int>("LogFilesHistoryCount");
			LiveConnectionsHistoryCount = session.GetData<int>("LiveConnectionsHistoryCount");
			OpenLastSourceOnStartup = session.GetData<bool>("OpenLastSourceOnStartup");
			// Assigned only after the reads, so Finish writes nothing unless Initialize received a
			// container.
			this.session = session;
		}

		public override void Finish() {
			if (session == null) {
				return;
			}
			session.SetData("LogFilesHistoryCount", LogFilesHistoryCount);
			session.SetData("LiveConnectionsHistoryCount", LiveConnectionsHistoryCount);
			session.SetData("OpenLastSourceOnStartup", OpenLastSourceOnStartup);
		}

		public override string ValidateProperty(string propertyName) {
			string errorMessage = string.Empty;
			if ("LogFilesHistoryCount".Equals(propertyName)) {
				errorMessage = ValidateIntValue(LogFilesHistoryCount);
				// Remembered per field: with LogFilesHistoryCount at 11, a later validation of
				// LiveConnectionsHistoryCount at 5 still leaves IsDataValid false because this
				// stored error is non-empty.
				logFilesHistoryError = errorMessage;
			}

			if ("LiveConnectionsHistoryCount".Equals(propertyName)) {
				errorMessage = ValidateIntValue(LiveConnectionsHistoryCount);
				liveConnectionHistoryError = errorMessage;
			}

			// Property names other than the two counts leave errorMessage empty but still
			// recompute IsDataValid from the stored errors.
			IsDataValid = string.IsNullOrEmpty(logFilesHistoryError) && string.IsNullOrEmpty(liveConnectionHistoryError);
			return errorMessage;
		}

		/// <summary>
		/// Accepts 0 through 10 inclusive; 10 passes, while 11 and -1 return the error message.
		/// </summary>
		private string ValidateIntValue(int value) {
			if (value < 0 || value > 10) {
				return ErrorMessage;

			}
			return string.Empty;
		}

		public override string Title {
			get {
				return "Environment Settings";
			}
		}

		public override string ShortName {
			get {
				return string.Empty;
			}
		}

		public int LogFilesHistoryCount {
			get {
				return logFilesHistoryCount;
			}
			set {
				if (logFilesHistoryCount != value) {
					logFilesHistoryCount = value;
					OnPropertyChanged("LogFilesHistoryCount");
				}
			}
		}

		public int LiveConnectionsHistoryCount {
			get {
				return liveConnectionsHistoryCount;
			}
			set {
				if (liveConnectionsHistoryCount != value) {
					liveConnectionsHistoryCount = value;
					OnPropertyChanged("LiveConnectionsHistoryCount");
				}
			}
		}

		public bool OpenLastSourceOnStartup {
			get {
				return openLastSourceOnStartup;
			}
			set {
				if (openLastSourceOnStartup != value) {
					openLastSourceOnStartup = value;
					OnPropertyChanged("OpenLastSourceOnStartup");
				}
			}
		}
	}
}
