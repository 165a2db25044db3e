using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Represents a converter that converts a <see cref="System.Boolean"/> value 
    /// to the oposite <see cref="System.Nullable&lt;Boolean&gt;"/> value.
    /// </summary>
    [ValueConversion(typeof(Nullable<bool>), typeof(bool))]
    public class BooleanToOpositeBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when <paramref name="targetType"/> is not <see cref="System.Nullable&lt;boolean&gt;"/>.</exception>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The comparison is exact, so a target typed bool or object throws here.
            if (targetType != typeof(Nullable<bool>))
            {
                throw new InvalidOperationException("The specified target type must be bool.");
            }

            // A missing value or a missing ConverterParameter gives false.
            if (value == null || parameter == null)
            {
                return false;
            }

            // Both operands must parse as "True" or "False" in any case; other text throws
            // FormatException.
            var expValue = bool.Parse(parameter.ToString());
            var sourceValue = bool.Parse(value.ToString());

            // Negated XOR is equality: value true with parameter "True" gives true, value false
            // with parameter "True" gives false. Binding a radio button per option with its own
            // parameter checks only the matching one.
            return !(sourceValue ^ expValue);
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when <paramref name="targetType"/> is not <see cref="System.Boolean"/>.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The comparison is exact; a nullable bool target type throws here.
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The specified target type must be nullable bool.");
            }

            if (value == null || parameter == null)
            {
                return false;
            }

            var expValue = bool.Parse(parameter.ToString());
            var sourceValue = bool.Parse(value.ToString());

            // Same equality rule in reverse: a checked button (true) with parameter "False" writes
            // false back to the source.
            return !(sourceValue ^ expValue);
        }
    }
}
