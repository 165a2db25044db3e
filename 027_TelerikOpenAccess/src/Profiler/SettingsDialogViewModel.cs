/*
 * Backs the profiler settings dialog. It copies the current custom configuration into session
 * entries, registers the settings pages, and, when the dialog is confirmed, builds a new
 * configuration from the session and saves it. Initialize fills the session before InitializePages
 * runs; MetricsViewSettingsViewModel.Initialize, for one, returns early if its
 * "MetricsViewConfiguration" entry is missing. The alertRuleTypes list decides which per-rule
 * session keys are written on open and which are read on close. After saving, Finish calls
 * RerunAlertRulesAction or RefreshMetricsViewAction when the matching part of the configuration
 * changed and that callback is set.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Profiler
{
    public class SettingsDialogViewModel : DialogViewModelBase<IContainerView>
    {
        /// <summary>
        /// Each rule type's Name becomes the suffix of its session keys. RegisterViews sets the
        /// same Name as the AlertName of each alert page.
        /// </summary>
        List<Type> alertRuleTypes = new List<Type>() { 
                typeof(LongRunningQueryRule),
                typeof(NPlusOneProblemRule),
                typeof(MultipleCUDStatements),
                typeof(TooManyRecordsFetchedRule),
                typeof(RuntimeExceptionRule),
                typeof(ClientSideQueryRule)
            };

        /// <summary>
        /// Optional callbacks; Finish skips either one while it is null.
        /// </summary>
        public Action RerunAlertRulesAction {
            get;
            set;
        }

        public Action RefreshMetricsViewAction {
            get;
            set;
        }

        public SettingsDialogViewModel()
            : base(new DialogView()) {
            // Runs in the constructor, so the session entries and pages exist as soon as the
            // dialog model is created.
            Initialize();
        }

        private void Initialize() {
            var configuration = ProfilerSettingsManager.CustomConfiguration;
            // Without a custom configuration, no session entries are written and InitializePages
            // is not called.
            if (configuration == null) {
                return;
            }

            Session.SetData<int>("LogFilesHistoryCount", configuration.Environment.LogFilesHistoryCount);
            Session.SetData<int>("LiveConnectionsHistoryCount", configuration.Environment.LiveConnectionsHistoryCount);
            Session.SetData<bool>("OpenLastSourceOnStartup", configuration.Environment.OpenLastSourceOnStartup);
            Session.SetData<bool>("LoadFileAsLastSource", configuration.Environment.LoadFileAsLastSource);

            Session.SetData<int>("LiveDataMetricsPollInterval", configuration.LiveData.MetricsPollInterval);
            Session.SetData<int>("LiveDataEventsPollInterval", configuration.LiveData.EventsPollInterval);
            Session.SetData<int>("LiveDataUIRefreshInterval", configuration.LiveData.RefreshInterval);
            Session.SetData<bool>("LiveDataSaveTempFile", configuration.LiveData.SaveTempFile);

            // The same key string is read in Finish, so the two must change together.
            Session.SetData<int>("LogFileaMetricsPollInterval", configuration.LogFileData.MetricsPollInterval);
            Session.SetData<int>("LogFileEventsPollInterval", configuration.LogFileData.EventsPollInterval);
            Session.SetData<int>("LogFileUIRefreshInterval", configuration.LogFileData.RefreshInterval);

            // The metrics page works on a new MetricsViewConfiguration instance filled through
            // ApplyConfiguration, not on ProfilerSettingsManager's own object. Finish copies it
            // back only when the dialog is confirmed.
            var snapshotConfiguration = new MetricsViewConfiguration();
            snapshotConfiguration.ApplyConfiguration(configuration.MetricsViewConfiguration);
            Session.SetData<MetricsViewConfiguration>("MetricsViewConfiguration", snapshotConfiguration);

            foreach (var ruleType in alertRuleTypes) {
                SetSessionDataForAlertRuleType(ruleType);
            }

            InitializePages();
        }

        /// <summary>
        /// Writes two entries per rule: the current AlertRuleConfiguration under
        /// "ActualAlertRuleConfiguration" plus the type name, and the threshold value kind under
        /// "ThresholdValueKind" plus the type name. For example, LongRunningQueryRule yields the
        /// key "ActualAlertRuleConfigurationLongRunningQueryRule".
        /// </summary>
        private void SetSessionDataForAlertRuleType(Type ruleType) {
            var type = ruleType.Name;
            var alertRuleDataKey = "ActualAlertRuleConfiguration" + type;
            var thresholdValueKind = "ThresholdValueKind" + type;

            var alertConfiguration = ProfilerSettingsManager.GetAlertRuleConfigurationByTypeName(type);
            var thresholdValueType = ProfilerSettingsManager.GetThresholdValueTypeForRuleType(ruleType);
            Session.SetData<AlertRuleConfiguration>(alertRuleDataKey, alertConfiguration);
            Session.SetData<string>(thresholdValueKind, thresholdValueType);
        }

        /// <summary>
        /// Returns five top-level pages in this order. The Alert Rules page carries six child
        /// pages, one per rule, each an AlertSettingsViewModel that is told which rule it edits
        /// through AlertName.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews() {
            var registrations = new List<IViewModelRegistration>();

            var environmentRegistration = new ViewModelRegistration<EnvironmentSettingsViewModel>("Environment");
            registrations.Add(environmentRegistration);

            var liveDataRegistration = new ViewModelRegistration<LiveDataSettingsViewModel>("Live Data");
            registrations.Add(liveDataRegistration);

            var logFileDataRegistration = new ViewModelRegistration<LogFileDataSettingsViewModel>("Log File Data");
            registrations.Add(logFileDataRegistration);

            var metricsViewSettingsRegistration = new ViewModelRegistration<MetricsViewSettingsViewModel>("Metrics View");
            registrations.Add(metricsViewSettingsRegistration);

            #region Alert Rules

            var alertRulesSettingsRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Alert Rules");
            registrations.Add(alertRulesSettingsRegistration);

            var longRunningQueryRuleRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Long Running Query");
            // AlertName is set to the rule type's Name, the same suffix used in this rule's
            // session keys.
            longRunningQueryRuleRegistration.ViewModelInstance.AlertName = typeof(LongRunningQueryRule).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(longRunningQueryRuleRegistration);

            var nPlusOneProblemRuleRegistration = new ViewModelRegistration<AlertSettingsViewModel>("N Plus One Problem");
            nPlusOneProblemRuleRegistration.ViewModelInstance.AlertName = typeof(NPlusOneProblemRule).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(nPlusOneProblemRuleRegistration);

            var multipleCUDStatementsRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Multiple CUD Statements");
            multipleCUDStatementsRegistration.ViewModelInstance.AlertName = typeof(MultipleCUDStatements).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(multipleCUDStatementsRegistration);

            var tooManyRecordsFetchedRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Too Many Records Fetched");
            tooManyRecordsFetchedRegistration.ViewModelInstance.AlertName = typeof(TooManyRecordsFetchedRule).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(tooManyRecordsFetchedRegistration);

            var runtimeExceptionRuleRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Runtime Exception");
            runtimeExceptionRuleRegistration.ViewModelInstance.AlertName = typeof(RuntimeExceptionRule).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(runtimeExceptionRuleRegistration);

            var clientSideQueryRegistration = new ViewModelRegistration<AlertSettingsViewModel>("Client-side LINQ Query");
            clientSideQueryRegistration.ViewModelInstance.AlertName = typeof(ClientSideQueryRule).Name;
            alertRulesSettingsRegistration.ChildRegistrations.Add(clientSideQueryRegistration);

            #endregion

            return registrations;
        }

        public override void Finish() {
            base.Finish();

            // base.Finish runs first in every case. If the dialog was cancelled, the stored
            // configuration is left unchanged.
            if (!DialogResult) {
                return;
            }

            var configuration = ProfilerSettingsManager.CustomConfiguration;
            // The new configuration is built only from session values and then applied onto the
            // current one.
            var newConfiguration = new ProfilerConfiguration();

            var environmentConfiguration = newConfiguration.Environment;
            environmentConfiguration.LogFilesHistoryCount = Session.GetData<int>("LogFilesHistoryCount");
            environmentConfiguration.LiveConnectionsHistoryCount = Session.GetData<int>("LiveConnectionsHistoryCount");
            environmentConfiguration.OpenLastSourceOnStartup = Session.GetData<bool>("OpenLastSourceOnStartup");
            environmentConfiguration.LoadFileAsLastSource = Session.GetData<bool>("LoadFileAsLastSource");

            var liveDataConfiguration = newConfiguration.LiveData;
            liveDataConfiguration.MetricsPollInterval = Session.GetData<int>("LiveDataMetricsPollInterval");
            liveDataConfiguration.EventsPollInterval = Session.GetData<int>("LiveDataEventsPollInterval");
            liveDataConfiguration.RefreshInterval = Session.GetData<int>("LiveDataUIRefreshInterval");
            liveDataConfiguration.SaveTempFile = Session.GetData<bool>("LiveDataSaveTempFile");

            var logFileDataConfiguration = newConfiguration.LogFileData;
            logFileDataConfiguration.MetricsPollInterval = Session.GetData<int>("LogFileaMetricsPollInterval");
            logFileDataConfiguration.EventsPollInterval = Session.GetData<int>("LogFileEventsPollInterval");
            logFileDataConfiguration.RefreshInterval = Session.GetData<int>("LogFileUIRefreshInterval");

            // Rules are read back from "NewAlertRuleConfiguration" plus the type name, not from
            // the "ActualAlertRuleConfiguration" keys written in Initialize. A rule with no entry
            // under that key is left out of the new configuration.
            foreach (var ruleType in alertRuleTypes) {
                var configurationItem = GetSessionDataForAlertRuleType(ruleType);

                if (configurationItem != null) {
                    newConfiguration.AlertRulesConfiguration.Add(configurationItem);
                }
            }

            var snapshotConfiguration = Session.GetData<MetricsViewConfiguration>("MetricsViewConfiguration");
            newConfiguration.MetricsViewConfiguration.ApplyConfiguration(snapshotConfiguration);

            // compare the alert configurations if something changed
            var alertRulesOld = configuration.AlertRulesConfiguration;
            var alertRulesNew = newConfiguration.AlertRulesConfiguration;
            // Changes are detected with object.Equals, so what counts as a change depends on how
            // these types implement Equals. Both comparisons run before ApplyConfiguration, while
            // configuration still holds the values from before the dialog.
            var alertRulesChanged = !object.Equals(alertRulesOld, alertRulesNew);

            var snapshotRulesOld = configuration.MetricsViewConfiguration;
            var snapshotRulesNew = newConfiguration.MetricsViewConfiguration;
            var snapshotRulesChanged = !object.Equals(snapshotRulesOld, snapshotRulesNew);

            // The configuration is applied and saved before the callbacks run, so a callback that
            // reads ProfilerSettingsManager.CustomConfiguration sees the new settings.
            configuration.ApplyConfiguration(newConfiguration);
            ProfilerSettingsManager.SaveCustomConfiguration();

            if (RerunAlertRulesAction != null && alertRulesChanged) {
                RerunAlertRulesAction();
            }

            if (RefreshMetricsViewAction != null && snapshotRulesChanged) {
                RefreshMetricsViewAction();
            }
        }

        /// <summary>
        /// Returns whatever the session holds under the key. Finish treats a null result as a rule
        /// with no settings to save.
        /// </summary>
        private AlertRuleConfiguration GetSessionDataForAlertRuleType(Type ruleType) {
            var alertRuleDataKey = "NewAlertRuleConfiguration" + ruleType.Name;

            var configuration = Session.GetData<AlertRuleConfiguration>(alertRuleDataKey);
            return configuration;
        }

		public override string Title {
			get {
			    return "Profiler Settings";
			}
		}
    }
}
