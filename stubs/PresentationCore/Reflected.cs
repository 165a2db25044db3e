// Stands in for WPF's PresentationCore types under Mono, which has no WPF: the types that members
// of the tooling assembly name, which the designer package's MEF catalog loads as it reflects over
// every member of that assembly. Declarations only, without behaviour.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement : DependencyObject
    {
    }

    public enum Visibility : byte
    {
        Visible,
        Hidden,
        Collapsed
    }
}

namespace System.Windows.Input
{
    public class KeyEventArgs : RoutedEventArgs
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyboardFocusChangedEventArgs : RoutedEventArgs
    {
    }

    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class TextCompositionEventArgs : RoutedEventArgs
    {
    }

    /// <summary>WPF's command manager, which the wizard pages ask to query the commands again.</summary>
    public static class CommandManager
    {
        public static void InvalidateRequerySuggested()
        {
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
    }

    public abstract class ImageSource
    {
    }

    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
    }
}
