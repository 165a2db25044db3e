/*
 * Grid view contract adding reset and data-update hooks to IView.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IDataGridView : IView
    {
        void ResetView();
        void OnDataUpdating();
        void OnDataUpdated();
    }
}
