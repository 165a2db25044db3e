using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Represents a converter that converts a <see cref="ChangeType"/> value 
    /// to a <see cref="SolidColorBrush"/>.
    /// </summary>
    [ValueConversion(typeof(ChangeType), typeof(Brush))]
    public class ChangeTypeToSolidColorBrushConverter : IValueConverter
    {
        /// <summary>
        /// Each brush is created lazily on first use and reused for every later conversion by this
        /// converter instance.
        /// </summary>
        private SolidColorBrush greenBrush;

        private SolidColorBrush orangeBrush;

        private SolidColorBrush redBrush;

        #region Properties

        /// <summary>
        /// It gets the green brush.
        /// </summary>
        /// <value>The green brush.</value>
        public SolidColorBrush GreenBrush
        {
            get
            {
                if (this.greenBrush == null)
                {
                    this.greenBrush = new SolidColorBrush();
                    // Shown for ChangeType.Create.
                    this.greenBrush.Color = Color.FromRgb(0, 128, 0);
                }

                return this.greenBrush;
            }
        }

        /// <summary>
        /// It gets the orange brush.
        /// </summary>
        /// <value>The orange brush.</value>
        public SolidColorBrush OrangeBrush
        {
            get
            {
                if (this.orangeBrush == null)
                {
                    this.orangeBrush = new SolidColorBrush();
                    // Orange is the fallback for every change type other than Create and Remove.
                    this.orangeBrush.Color = Color.FromRgb(255, 165, 0);
                }

                return this.orangeBrush;
            }
        }

        /// <summary>
        /// It gets the red brush.
        /// </summary>
        /// <value>The red brush.</value>
        public SolidColorBrush RedBrush
        {
            get
            {
                if (this.redBrush == null)
                {
                    this.redBrush = new SolidColorBrush();
                    // Shown for ChangeType.Remove.
                    this.redBrush.Color = Color.FromRgb(255, 0, 0);
                }

                return this.redBrush;
            }
        }

        #endregion

        #region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when <paramref name="targetType"/> is not <see cref="System.Windows.Media.Brush"/>.</exception>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The comparison is exact. A target property typed SolidColorBrush or object throws
            // here, even though a SolidColorBrush is returned.
            if (targetType != typeof(Brush))
            {
                throw new InvalidOperationException("The specified target type must be Brush.");
            }

            // value must be a boxed ChangeType; null throws NullReferenceException and any other
            // type throws InvalidCastException.
            var changeType = (ChangeType)value;

            switch (changeType)
            {
                case ChangeType.Create:
                    return this.GreenBrush;
                case ChangeType.Remove:
                    return this.RedBrush;
                // Any other member, or an undefined numeric value, falls here.
                default:
                    return this.OrangeBrush;
            }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="System.NotSupportedException">Thrown always when the method is called.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a TwoWay binding using this converter throws when the target pushes a
            // value back.
            throw new NotSupportedException();
        }

        #endregion
    }
}
