/*
 * Names the summary page's view; it adds no members to IView.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    public interface ISummaryView : IView
    {
    }
}
