// Stands in for the base types of WPF's controls, windows and converters (PresentationFramework)
// under Mono, which has no WPF: the designer package names control types built on them to have
// their assemblies loaded early, and looks through every type of its assembly (and its attributes)
// for an attribute; the shell library's own resources are read past its theme attribute.
// The views that are built in code (the model explorer's tree) keep their content, templates,
// styles and bindings here, and nothing is drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows
{
    /// <summary>
    /// Gives WPF's control, template, style and binding types plain properties; constructors drop
    /// their arguments and no declared event is raised.
    /// </summary>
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
        public static MessageBoxResult Show(string messageBoxText)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption, (System.Windows.Forms.MessageBoxButtons)button);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption, (System.Windows.Forms.MessageBoxButtons)button, (System.Windows.Forms.MessageBoxIcon)icon);
        }
    }

    /// <summary>The data a view binds to, which a view model sets on its view.</summary>
    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        /// <summary>
        /// Binds nothing and returns null, unlike WPF, which attaches the binding and returns its
        /// expression.
        /// </summary>
        public BindingExpressionBase SetBinding(DependencyProperty dp, BindingBase binding)
        {
            return null;
        }
    }

    public class FrameworkElementFactory
    {
        public FrameworkElementFactory(Type type)
        {
        }

        public void SetBinding(DependencyProperty dp, BindingBase binding)
        {
        }
    }

    public class FrameworkTemplate
    {
        public FrameworkElementFactory VisualTree { get; set; }
    }

    public class DataTemplate : FrameworkTemplate
    {
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        public BindingBase ItemsSource { get; set; }
    }

    public class SetterBase
    {
    }

    public class Setter : SetterBase
    {
        /// <summary>
        /// The property and value are dropped here; WPF keeps them as the setter's Property and
        /// Value.
        /// </summary>
        public Setter(DependencyProperty property, object value)
        {
        }
    }

    public sealed class SetterBaseCollection : Collection<SetterBase>
    {
    }

    public class Style
    {
        /// <summary>
        /// The target type is dropped, unlike WPF, which sets TargetType from it.
        /// </summary>
        public Style(Type targetType)
        {
            this.Setters = new SetterBaseCollection();
        }

        public SetterBaseCollection Setters { get; private set; }
    }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public T NewValue { get; private set; }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public event MouseButtonEventHandler MouseDoubleClick;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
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
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemsControl));

        public DataTemplate ItemTemplate { get; set; }

        public Style ItemContainerStyle { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock));
    }

    public class TreeViewItem : ItemsControl
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(TreeViewItem));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(TreeViewItem));
    }

    public class TreeView : ItemsControl
    {
        /// <summary>
        /// Never set here and SelectedItemChanged is never raised, unlike WPF's tree view, which
        /// tracks selection.
        /// </summary>
        public object SelectedItem { get; private set; }

        public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged;
    }
}

namespace System.Windows.Data
{
    public enum BindingMode
    {
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
        Default
    }

    public abstract class BindingBase
    {
    }

    public sealed class Binding : BindingBase
    {
        /// <summary>
        /// The path is dropped, unlike WPF, which keeps it as the binding's Path.
        /// </summary>
        public Binding(string path)
        {
        }

        public BindingMode Mode { get; set; }
    }

    public abstract class BindingExpressionBase
    {
    }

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
