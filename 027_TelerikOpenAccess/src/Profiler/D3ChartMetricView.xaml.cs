namespace Telerik.OpenAccess.Profiler
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for D3ChartMetricView.xaml
    /// </summary>
    public partial class D3ChartMetricView : UserControl
    {
    }
}
