/*
 * Shows each metrics view chart type as a row that the user can switch on or off, and writes the
 * choices back. Initialize reads the "MetricsViewConfiguration" entry from the shared
 * IStoreDataContainer and builds one MetricsViewSettings row for each chart type that has a
 * display name. Finish turns the rows back into the DisabledCharts set and stores the
 * configuration under the same key. Finish does work only when Initialize got both a session and a
 * configuration, so it never walks the row list while that list is still unset.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class MetricsViewSettingsViewModel : PartViewModel<IMetricsViewSettingsView>
    {
        private IStoreDataContainer session;

        private IList<MetricsViewSettings> metricsViewSettings;
        private MetricsViewConfiguration metricsViewConfiguration;

        public MetricsViewSettingsViewModel()
            : this(new MetricsViewSettingsView())
        { }

        public MetricsViewSettingsViewModel(IMetricsViewSettingsView view)
            : base(view)
        { }

        public override string Title {
            get {
                return "Metrics View Settings";
            }
        }

        public override string ShortName {
            get {
                return string.Empty;
            }
        }

        public IStoreDataContainer Session {
            get {
                return session;
            }
        }

        public MetricsViewConfiguration MetricsViewConfiguration {
            get {
                return metricsViewConfiguration;
            }
        }

        public IList<MetricsViewSettings> MetricsViewSettings {
            get {
                return metricsViewSettings;
            }
        }

        public override void Initialize(IStoreDataContainer session) {
            // The session is stored before it is checked, so Session reflects the last call even
            // when the argument is null.
            this.session = session;
            if (Session == null) {
                return;
            }

            metricsViewConfiguration = Session.GetData<MetricsViewConfiguration>("MetricsViewConfiguration");
            if (MetricsViewConfiguration == null) {
                return;
            }

            // If either early return above is taken, this line does not run and the list keeps its
            // previous value, which may be null.
            metricsViewSettings = new List<MetricsViewSettings>();

            UpdateViewFromModel();
        }

        public override void Finish() {
            if (Session == null || MetricsViewConfiguration == null) {
                return;
            }

            UpdateModelFromView();
        }

        private void UpdateViewFromModel() {
            var availableChartTypes = MetricsViewConfiguration.AvailableChartTypes;
            foreach (var chartType in availableChartTypes) {
                var chartName = ProfilerSettingsManager.GetChartNameForChartType(chartType);

                // don't add non-supported Chart types.
                if (string.IsNullOrEmpty(chartName)) {
                    continue; 
                }

                bool isChartEnabled = true;
                // Rows are matched to DisabledCharts by the type's FullName. A type whose full
                // name is in that set gets IsEnabled false, and every other listed type starts
                // enabled.
                if (MetricsViewConfiguration.DisabledCharts.Contains(chartType.FullName)) {
                    isChartEnabled = false;
                }

                var chartSetting = new MetricsViewSettings() { 
                    Type = chartType, 
                    DisplayName = chartName, 
                    IsEnabled = isChartEnabled,
                };

                MetricsViewSettings.Add(chartSetting);
            }

            // Raised once, after all rows are added. The backing store is a plain List, which
            // raises no change events of its own, so the view learns of the new rows only through
            // this notification.
            OnPropertyChanged("MetricsViewSettings");
        }

        private void UpdateModelFromView() {
            // DisabledCharts is rebuilt from the rows alone. A name in it whose chart type got no
            // row, because it has no display name, is not kept after Finish.
            MetricsViewConfiguration.DisabledCharts.Clear();
            foreach (var setting in MetricsViewSettings) {
                var isEnabled = setting.IsEnabled;
                var chartTypeName = setting.Type.FullName;

                if (!isEnabled) {
                    MetricsViewConfiguration.DisabledCharts.Add(chartTypeName);
                }
            }

            // Stores the same configuration object back under the key that Initialize read it
            // from.
            Session.SetData<MetricsViewConfiguration>("MetricsViewConfiguration", MetricsViewConfiguration);
        }

    }

    /// <summary>
    /// One row: the chart type, its display name, and whether the user left it enabled.
    /// </summary>
    public class MetricsViewSettings
    {
        public string DisplayName { get; set; }
        public bool IsEnabled { get; set; }
        public Type Type { get; set; }
    }
}
