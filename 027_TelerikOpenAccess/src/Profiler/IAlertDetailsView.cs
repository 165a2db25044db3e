/*
 * Gives the alert details view its own type; it adds nothing to IView.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IAlertDetailsView : IView
    {
    }
}
