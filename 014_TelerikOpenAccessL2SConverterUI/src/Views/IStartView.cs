using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    public interface IStartView : IView
    {
        /// <summary>
        /// Called by the start page on every activation to refresh command enablement.
        /// </summary>
        void RefreshState();
    }
}
