using System.Windows;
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
        public StartView()
        {
            TextBlock title = new TextBlock { Margin = new Thickness(4) };
            title.SetBinding(TextBlock.TextProperty, "Title");
            this.Content = title;
        }

        public void RefreshState()
        {
            // Makes WPF re-evaluate CanExecute of all commands.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
