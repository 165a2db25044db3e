using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.OutlookBar
{
    /// <summary>
    /// Converts a ResizerAlignment to a HorizontalAlignment
    /// </summary>
    public class ResizerAlignmentToHorizontalAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the binding supplies null or a value that is not a
            // ResizerAlignment.
            ResizerAlignment alignment = (ResizerAlignment)value;
            // A grip on the left edge yields Right placement, so the result is the mirror of the
            // grip side.
            if (alignment == ResizerAlignment.Left)
            {
                return HorizontalAlignment.Right;
            }
            else
            {
                // Every value other than Left, including Right and any undefined enum value, falls
                // through to Left.
                return HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or on a value that is not a boxed
            // HorizontalAlignment.
            HorizontalAlignment horizontalAlignment = (HorizontalAlignment)value;
            if (horizontalAlignment == HorizontalAlignment.Right)
            {
                return ResizerAlignment.Right;
            }
            else
            {
                // Left, Center, Stretch and any undefined value all come back as Left.
                return ResizerAlignment.Left;
            }
        }
    }
}
