/*
 * Builds its window in code rather than XAML: a wrapping message, a hyperlink, and an OK button
 * stacked vertically. All content comes through bindings on the DataContext. The constructor does
 * not set the DataContext, so nothing shows until a view model with Title, MessageText, LinkTitle
 * and OpenLinkCommand is assigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// The window of <see cref="MessageBoxWithLinkViewModel"/>: title, message, link, OK.
    /// </summary>
    public class MessageBoxWithLinkView : Window, IWindow
    {
        public MessageBoxWithLinkView()
        {
            // A fixed width with height taken from the content makes long messages wrap and the
            // window grow taller instead of wider.
            this.Width = 400;
            this.SizeToContent = SizeToContent.Height;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.SetBinding(TitleProperty, new Binding("Title"));

            TextBlock message = new TextBlock { TextWrapping = TextWrapping.Wrap };
            message.SetBinding(TextBlock.TextProperty, new Binding("MessageText"));

            Hyperlink link = new Hyperlink();
            // Clicking the link runs the bound command; the window itself opens nothing.
            link.SetBinding(Hyperlink.CommandProperty, new Binding("OpenLinkCommand"));
            Run linkText = new Run();
            linkText.SetBinding(Run.TextProperty, new Binding("LinkTitle"));
            link.Inlines.Add(linkText);

            // With both IsDefault and IsCancel set, Enter and Escape both press OK, which closes
            // the window.
            Button ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => this.Close();

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(message);
            // A Hyperlink is an inline element, so it needs a TextBlock to host it within the
            // panel.
            panel.Children.Add(new TextBlock(link) { Margin = new Thickness(0, 8, 0, 8) });
            panel.Children.Add(ok);
            this.Content = panel;
        }
    }
}
