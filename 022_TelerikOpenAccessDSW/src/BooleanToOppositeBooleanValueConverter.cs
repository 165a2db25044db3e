/*
 * Inverts a bound boolean for WPF bindings in both directions. The value is parsed from its string
 * form and negated, and a null or unparsable value yields false.
 */
using System;
using Telerik.OpenAccess;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls.Primitives;

namespace Telerik.OpenAccess.DSW
{
    public class BooleanToOppositeBooleanValueConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result;
            // TryParse on the ToString() text accepts a real bool or text such as "True" or
            // "false", so "True" converts to false and "abc" falls through to false.
            if (value != null && Boolean.TryParse(value.ToString(), out result))
                return !result;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result;
            if (value != null && Boolean.TryParse(value.ToString(), out result))
                return !result;

            return false;
        }
        #endregion        
    }
}
