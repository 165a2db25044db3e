/*
 * Converts between a nullable Boolean value and its text form for WPF bindings, treating null and
 * empty text as "no value".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    public class BooleanToStringConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null )
            {
                return "";
            }
               
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return null;
            }
               

            // Boolean.Parse accepts "True" or "False" in any letter case with surrounding
            // whitespace, and throws FormatException for any other text.
            return Boolean.Parse(value.ToString());
        }

        #endregion
    }
}
