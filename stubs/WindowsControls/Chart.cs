// Stands in for the chart, the split button and the menu item of the WPF control suite: the chart
// keeps its series and axes, a line series its bindings and brush, an axis its range and ticks;
// nothing is drawn. The menu item is a WPF menu item whose click is also raised with the suite's
// routed event args.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadSplitButton : ContentControl
    {
        public bool IsOpen { get; set; }
    }

    public class RadMenuItem : MenuItem
    {
        public new event EventHandler<Telerik.Windows.RadRoutedEventArgs> Click;

        protected override void OnClick()
        {
            base.OnClick();
            this.Click?.Invoke(this, new Telerik.Windows.RadRoutedEventArgs(MenuItem.ClickEvent, this));
        }
    }

    public class RadCartesianChart : Control
    {
        public Collection<ChartSeries> Series { get; } = new Collection<ChartSeries>();

        public CartesianAxis HorizontalAxis { get; set; }

        public CartesianAxis VerticalAxis { get; set; }
    }

    public class ChartSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(ChartSeries));
    }

    public class LineSeries : ChartSeries
    {
        public DataPointBinding CategoryBinding { get; set; }

        public DataPointBinding ValueBinding { get; set; }

        public Brush Stroke { get; set; }
    }

    public abstract class DataPointBinding
    {
    }

    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public PropertyNameDataPointBinding(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public abstract class CartesianAxis : Control
    {
    }

    public class DateTimeContinuousAxis : CartesianAxis
    {
        public int MaximumTicks { get; set; }
    }

    public class LinearAxis : CartesianAxis
    {
        public double MajorStep { get; set; }

        public ValueRange<double> ActualRange { get; set; }
    }

    public struct ValueRange<T>
    {
        public T Maximum { get; set; }
    }
}
