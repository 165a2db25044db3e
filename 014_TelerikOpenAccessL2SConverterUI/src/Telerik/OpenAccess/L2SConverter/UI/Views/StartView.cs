using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    /// <summary>
    /// Start page of the LINQ to SQL conversion wizard; its content comes from the view model's
    /// bindings, the view has no logic of its own.
    /// </summary>
    public class StartView : UserControl, IStartView
    {
        public void RefreshState()
        {
            // Makes WPF re-evaluate CanExecute of all commands.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
