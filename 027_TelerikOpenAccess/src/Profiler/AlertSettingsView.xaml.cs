/*
 * Code-behind for the alert settings view, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Interaction logic for AlertSettingsView.xaml
    /// </summary>
    public partial class AlertSettingsView : UserControl, IAlertSettingsView
    {
        public AlertSettingsView()
        {
            this.InitializeComponent();
        }
    }
}
