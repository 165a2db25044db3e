/*
 * Code-behind for the metrics view, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Interaction logic for MetricsView.xaml
    /// </summary>
    public partial class MetricsView : UserControl, IMetricsView
    {
        public MetricsView()
        {
            InitializeComponent();
        }
    }
}
