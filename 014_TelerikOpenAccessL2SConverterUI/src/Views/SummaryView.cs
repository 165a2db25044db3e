/*
 * Builds the summary page in code. It holds three text blocks bound to Title, ProjectMessage and
 * BackupLocationMessage, a fixed note shown only while ShowExcludeOriginalFileMessage is true, and
 * a check box bound to ShowLog. The bindings name paths only, so they resolve against whatever
 * DataContext the page is given.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    /// <summary>
    /// Summary page of the LINQ to SQL conversion wizard; the view has no logic of its own.
    /// </summary>
    public class SummaryView : UserControl, ISummaryView
    {
        public SummaryView()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(BoundText("Title"));
            panel.Children.Add(BoundText("ProjectMessage"));
            panel.Children.Add(BoundText("BackupLocationMessage"));
            TextBlock excludeMessage = new TextBlock { Margin = new Thickness(4), Text = "The original LINQ to SQL model will be excluded from the project." };
            // The converter turns false into Collapsed, so the hidden note takes no space in the
            // stack.
            excludeMessage.SetBinding(UIElement.VisibilityProperty, new Binding("ShowExcludeOriginalFileMessage") { Converter = new BooleanToVisibilityConverter() });
            panel.Children.Add(excludeMessage);
            CheckBox showLog = new CheckBox { Margin = new Thickness(4), Content = "Show the conversion log" };
            // IsChecked binds two-way by default, so ticking the box writes ShowLog back to the
            // data context.
            showLog.SetBinding(ToggleButton.IsCheckedProperty, "ShowLog");
            panel.Children.Add(showLog);
            this.Content = panel;
        }

        private static TextBlock BoundText(string path)
        {
            TextBlock text = new TextBlock { Margin = new Thickness(4) };
            text.SetBinding(TextBlock.TextProperty, path);
            return text;
        }
    }
}
