using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A converter used to convert transaction's <see cref="IsolationLevel"/>.
    /// </summary>
    [ValueConversion(typeof(IsolationLevel), typeof(string))]
    public class IsolationLevelValueConverter : IValueConverter
    {
        /// <summary>
        /// Built lazily on first access and kept for the converter's lifetime.
        /// </summary>
        private IList<KeyValuePair<string, IsolationLevel>> isolationLevelList;

        #region Properties

        /// <summary>
        /// Gets the isolation level list.
        /// </summary>
        /// <value>The isolation level list.</value>
        public IList<KeyValuePair<string, IsolationLevel>> IsolationLevelList
        {
            get
            {
                if (this.isolationLevelList == null)
                {
                    // One entry per member of System.Data.IsolationLevel, so every defined level
                    // converts to a label. ConvertBack matches these labels case-insensitively, so
                    // "read committed" gives ReadCommitted; the member name "ReadCommitted"
                    // without the space does not match.
                    this.isolationLevelList = new List<KeyValuePair<string, IsolationLevel>>();
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Unspecified",
                        IsolationLevel.Unspecified));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Chaos",
                        IsolationLevel.Chaos));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Read Uncommitted",
                        IsolationLevel.ReadUncommitted));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Read Committed",
                        IsolationLevel.ReadCommitted));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Repeatable Read",
                        IsolationLevel.RepeatableRead));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Serializable",
                        IsolationLevel.Serializable));
                    this.isolationLevelList.Add(new KeyValuePair<string, IsolationLevel>(
                        "Snapshot",
                        IsolationLevel.Snapshot));
                }

                return this.isolationLevelList;
            }
        }

        #endregion

        #region IValueConverter Members

        /// <summary>
        /// Converts transaction's <see cref="System.Data.IsolationLevel"/>.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">It must be <b>string</b>.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A friendly string of the isolation level.</returns>
        /// <remarks>
        /// It expects <paramref name="value"/> to be of type <see cref="System.Data.IsolationLevel"/> otherwise the conversion would fail
        /// if the isolation level is not supported.
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value outside the list produces an empty string. Null or a non-IsolationLevel
            // value throws when unboxed. targetType is not checked.
            return EnumConverterHelper.Convert(value, this.IsolationLevelList);
        }

        /// <summary>
        /// Converts the provided string to its corresponding <see cref="System.Data.IsolationLevel"/> value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Returns the default isolation level value if value is null or the provided value is not recoginized. Otherwise the appropriate value is returned.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or unmatched text returns default(IsolationLevel).
            return EnumConverterHelper.ConvertBack(value, this.IsolationLevelList, default(IsolationLevel));
        }

        #endregion
    }
}
