// Stands in for WPF's PresentationFramework types under Mono, which has no WPF: the types that
// members of the tooling assembly name, which the designer package's MEF catalog loads as it
// reflects over every member of that assembly. Declarations only, without behaviour.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public class ExitEventArgs : EventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public class FrameworkContentElement : DependencyObject
    {
    }
}

namespace System.Windows.Controls
{
    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public class ControlTemplate
    {
    }

    public class Image : UIElement
    {
    }

    public class Border : UIElement
    {
    }

    public class DockPanel : UIElement
    {
    }

    public class ListBox : ItemsControl
    {
    }

    public class TextBox : Control
    {
    }

    public class CheckBox : ContentControl
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class WebBrowser : UIElement
    {
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public class Grid : UIElement
    {
    }

    public class Button : ContentControl
    {
    }

    public class RadioButton : ContentControl
    {
    }

    public class ComboBox : ItemsControl
    {
    }

    public class DataGrid : ItemsControl
    {
    }

    public class DataGridComboBoxColumn
    {
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public sealed class ScrollBar : Control
    {
    }

    public class Popup : UIElement
    {
    }
}

namespace System.Windows.Interop
{
    public sealed class WindowInteropHelper
    {
    }
}

namespace System.Windows.Navigation
{
    public class RequestNavigateEventArgs : RoutedEventArgs
    {
    }
}

namespace Microsoft.Win32
{
    /// <summary>
    /// WPF's SaveFileDialog derives from FileDialog and has FileName, Filter and ShowDialog. This
    /// one derives only from object and has no members.
    /// </summary>
    public sealed class SaveFileDialog
    {
    }
}
