/*
 * Declares the start-page view contract, which adds a state-refresh operation.
 */
namespace Telerik.OpenAccess.EFConverter.UI.Views
{
    using Telerik.OpenAccess.Common.UI;

    public interface IStartView : IView
    {
        void RefreshState();
    }
}
