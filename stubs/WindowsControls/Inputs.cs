// Stands in for the numeric up-down and date/time picker of the WPF control suite: they hold a
// value, its bounds and the culture they format with; nothing is drawn.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadNumericUpDown : Control
    {
        public double? Value { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; } = 100d;

        public string SelectedText { get; private set; }

        // The value moves by delta and stays within the bounds.
        protected virtual void ChangeValue(double delta)
        {
            double value = (this.Value ?? this.Minimum) + delta;
            this.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value));
        }

        public void SelectAll()
        {
            this.SelectedText = this.Value.HasValue ? this.Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }
    }

    public class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public CultureInfo Culture { get; set; }

        public DateTime? SelectedValue
        {
            get { return (DateTime?)this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }
    }
}
