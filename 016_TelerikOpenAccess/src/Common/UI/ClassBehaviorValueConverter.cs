using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A converter used to convert the data access kind of a generated class.
    /// </summary>
    [ValueConversion(typeof(DataAccessKind), typeof(string))]
    public class ClassBehaviorValueConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance on first access; the same list drives both directions.
        /// </summary>
        private IList<KeyValuePair<string, DataAccessKind>> classBehaviorList;

        /// <summary>
        /// Gets the class behavior list.
        /// </summary>
        /// <value>The class behavior list.</value>
        public IList<KeyValuePair<string, DataAccessKind>> ClassBehaviorList
        {
            get
            {
                if (this.classBehaviorList == null)
                {
                    // The public list is mutable, so entries added or removed later change what
                    // both Convert and ConvertBack accept. Order matters: on a duplicate value or
                    // label the first entry wins.
                    this.classBehaviorList = new List<KeyValuePair<string, DataAccessKind>>();
                    this.classBehaviorList.Add(new KeyValuePair<string, DataAccessKind>(
                        "Default",
                        DataAccessKind.Default));
                    this.classBehaviorList.Add(new KeyValuePair<string, DataAccessKind>(
                        "Read Write",
                        DataAccessKind.ReadWrite));
                    this.classBehaviorList.Add(new KeyValuePair<string, DataAccessKind>(
                        "Read Only",
                        DataAccessKind.ReadOnly));
                    this.classBehaviorList.Add(new KeyValuePair<string, DataAccessKind>(
                        "Insert Only",
                        DataAccessKind.InsertOnly));
                }

                return this.classBehaviorList;
            }
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts the data access kind of a generated class.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">It must be <b>string</b>.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A friendly string of the data access kind.
        /// </returns>
        /// <remarks>
        /// It expects <paramref name="value"/> to be of type <see cref="Telerik.OpenAccess.DataAccessKind"/> otherwise the conversion would fail
        /// if the data access kind is not supported.
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A DataAccessKind missing from the list gives an empty string. A null or
            // non-DataAccessKind value throws when unboxed. targetType is not checked.
            return EnumConverterHelper.Convert(value, this.ClassBehaviorList);
        }

        /// <summary>
        /// Converts the provided string to its corresponding <see cref="Telerik.OpenAccess.DataAccessKind"/> value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Returns Default if value is null or the provided value is not recoginized. Otherwise the appropriate value is returned.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching ignores case, so "read only" gives ReadOnly. Null or unknown text gives
            // Default.
            return EnumConverterHelper.ConvertBack(value, this.ClassBehaviorList, DataAccessKind.Default);
        }

        #endregion
    }
}
