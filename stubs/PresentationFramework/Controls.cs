// Stands in for the base types of WPF's controls, windows and converters (PresentationFramework)
// under Mono, which has no WPF: the designer package names control types built on them to have
// their assemblies loaded early, and looks through every type of its assembly (and its attributes)
// for an attribute; the shell library's own resources are read past its theme attribute.
// No control or window is created here.
using System.Globalization;

namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
        }
    }

    public class Window : System.Windows.Controls.ContentControl
    {
    }

    /// <summary>WPF's message box, shown as the WinForms one that Mono has (their values are the same).</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption, (System.Windows.Forms.MessageBoxButtons)button, (System.Windows.Forms.MessageBoxIcon)icon);
        }
    }

    /// <summary>The data a view binds to, which a view model sets on its view.</summary>
    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }

    public class HeaderedContentControl : ContentControl
    {
    }

    public class UserControl : ContentControl
    {
    }

    public class GroupBox : HeaderedContentControl
    {
    }

    public class ItemsControl : Control
    {
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ValueConversionAttribute : Attribute
    {
        public ValueConversionAttribute(Type sourceType, Type targetType)
        {
        }
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
