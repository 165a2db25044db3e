namespace Telerik.OpenAccess.Profiler
{
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;

    /// <summary>
    /// Interaction logic for LineChartView.xaml
    /// </summary>
    public partial class LineChartView : UserControl
    {
    }
}
