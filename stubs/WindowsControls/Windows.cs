// Stands in for the base types of the WPF control suite's root namespace (routed event args,
// items control base, scrolling and theming contracts, weak event listener).
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs()
        {
        }

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }

    public interface IControlPanelItem
    {
        object Content { get; }
    }

    public interface IWeakEventListener<T>
    {
    }
}

namespace Telerik.Windows.Controls
{
    public interface IScrollingServiceCore
    {
    }

    public interface IScrollingInfo
    {
    }

    public interface IThemable
    {
    }

    public class BaseItemsControl : ItemsControl
    {
    }
}
