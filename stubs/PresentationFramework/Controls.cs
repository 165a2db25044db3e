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
}

namespace System.Windows.Controls
{
    public class Control : UIElement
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
