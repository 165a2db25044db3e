using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A window as its view model drives it.
    /// </summary>
    public interface IWindow : IView
    {
        Window Owner { get; set; }

        bool? DialogResult { get; set; }

        bool? ShowDialog();

        void Hide();

        void Close();
    }
}
