// Stands in for the masked input controls of the WPF control suite (RadMaskedInputBase and its
// numeric, currency, date/time and text boxes): they hold their values, no masking is drawn.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public abstract class RadMaskedInputBase : Control
    {
        internal static readonly DependencyProperty BindableValue =
            DependencyProperty.Register("BindableValue", typeof(object), typeof(RadMaskedInputBase));

        public DependencyProperty BindableValueProperty
        {
            get { return BindableValue; }
        }

        public bool IsReadOnly { get; set; }

        public string Mask { get; set; } = string.Empty;

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        public char Placeholder { get; set; } = '_';

        public string Text { get; set; } = string.Empty;
    }

    public abstract class RadMaskedInputBase<T> : RadMaskedInputBase
    {
        private T value;

        public T Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                this.SetValue(BindableValue, value);
                this.Text = value == null ? string.Empty : value.ToString();
            }
        }
    }

    public class RadMaskedNumericInput : RadMaskedInputBase<double?>
    {
    }

    public class RadMaskedCurrencyInput : RadMaskedInputBase<decimal?>
    {
    }

    public class RadMaskedDateTimeInput : RadMaskedInputBase<DateTime?>
    {
    }

    public class RadMaskedTextInput : RadMaskedInputBase<string>
    {
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using Telerik.Windows.Controls;

    public static class AutomationExtensions
    {
        // The item status that the suite's automation peers report: the control's state as text.
        public static string GetBaseControlItemStatus(Control control)
        {
            return string.Format("{0}!#{1}!#{2}", control.IsEnabled, control.IsFocused, control.Visibility);
        }
    }
}
