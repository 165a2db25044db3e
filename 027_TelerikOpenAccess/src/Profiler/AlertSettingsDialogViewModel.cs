/*
 * Opens a dialog whose only part is AlertSettingsViewModel and passes it a rule through session
 * keys that end with the alert's name. SetDialogSettings fixes that name, stores the rule and its
 * threshold kind, and then initializes the pages. GetNewConfiguration reads the result back under
 * the same name.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Edits the settings of one alert rule, through the same session keys as the settings dialog.
    /// </summary>
    public class AlertSettingsDialogViewModel : DialogViewModelBase<IContainerView>
    {
        private string alertName;

        public AlertSettingsDialogViewModel()
            : base(new DialogView())
        {
        }

        public void SetDialogSettings(AlertRuleConfiguration configuration, string thresholdValueType)
        {
            // The name is set before the session writes so that the keys and the part agree; for
            // example, a rule named "Slow" uses "ActualAlertRuleConfigurationSlow". The cast that
            // follows assumes the first part is AlertSettingsViewModel, the only one RegisterViews
            // lists, and any other first part would throw InvalidCastException.
            this.alertName = configuration.Name;
            ((AlertSettingsViewModel)PartViewModels[0]).AlertName = this.alertName;
            Session.SetData("ActualAlertRuleConfiguration" + this.alertName, configuration);
            Session.SetData("ThresholdValueKind" + this.alertName, thresholdValueType);
            // The pages are initialized only after both values are in the session.
            InitializePages();
        }

        public AlertRuleConfiguration GetNewConfiguration()
        {
            // Before SetDialogSettings the name is null, and C# joins null as empty text, so the
            // key is just "NewAlertRuleConfiguration".
            return Session.GetData<AlertRuleConfiguration>("NewAlertRuleConfiguration" + this.alertName);
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            return new List<IViewModelRegistration> { new ViewModelRegistration<AlertSettingsViewModel>("Alert Rule") };
        }

        public override string Title
        {
            get { return "Alert Rule Settings"; }
        }
    }
}
