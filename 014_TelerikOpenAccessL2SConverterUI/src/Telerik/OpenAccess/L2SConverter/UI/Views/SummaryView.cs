using System.Windows.Controls;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    /// <summary>
    /// Summary page of the LINQ to SQL conversion wizard; the view has no logic of its own.
    /// </summary>
    public class SummaryView : UserControl, ISummaryView
    {
    }
}
