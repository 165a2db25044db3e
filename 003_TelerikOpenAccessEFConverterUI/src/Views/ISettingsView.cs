/*
 * Marks the settings view; it declares nothing beyond IView.
 */
namespace Telerik.OpenAccess.EFConverter.UI.Views
{
    using Telerik.OpenAccess.Common.UI;

    public interface ISettingsView : IView
    {
    }
}
