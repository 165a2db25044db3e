// Stands in for the width converter of the WPF control suite's grid: a nested grid's width follows
// its parent's width less a margin given as the converter parameter.
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class ParentToChildGridWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double width = System.Convert.ToDouble(value, culture);
            double margin = parameter == null ? 0d : System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            return Math.Max(0d, width - margin);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
