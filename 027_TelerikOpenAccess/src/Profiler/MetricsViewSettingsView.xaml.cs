/*
 * Code-behind for the metrics settings view, which does nothing beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Interaction logic for MetricsViewSettingsView.xaml
    /// </summary>
    public partial class MetricsViewSettingsView : UserControl, IMetricsViewSettingsView
    {
        public MetricsViewSettingsView()
        {
            InitializeComponent();
        }
    }
}
