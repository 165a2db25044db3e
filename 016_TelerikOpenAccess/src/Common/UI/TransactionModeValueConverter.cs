using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A converter class for <see cref="TransactionMode"/>.
    /// </summary>
    public class TransactionModeValueConverter : IValueConverter
    {
        /// <summary>
        /// Created on first access. The same list instance serves Convert, ConvertBack and any
        /// binding to TransactionModeList.
        /// </summary>
        private IList<KeyValuePair<string, TransactionMode>> transactionModeList;

        /// <summary>
        /// Gets a transaction mode list which contains all
        /// available values for <see cref="TransactionMode"/>.
        /// </summary>
        /// <value>The transaction mode list with all <see cref="TransactionMode"/> available values.</value>
        public IList<KeyValuePair<string, TransactionMode>> TransactionModeList
        {
            get
            {
                if (this.transactionModeList == null)
                {
                    // Labels need not match member names: "Pessimistic Locking All" maps to
                    // PessimisticLockAll. Only these exact strings, in any case, convert back.
                    this.transactionModeList = new List<KeyValuePair<string, TransactionMode>>();
                    this.transactionModeList.Add(new KeyValuePair<string, TransactionMode>(
                        "Optimistic",
                        TransactionMode.Optimistic));
                    this.transactionModeList.Add(new KeyValuePair<string, TransactionMode>(
                        "Pessimistic Explicit",
                        TransactionMode.PessimisticExplicit));
                    this.transactionModeList.Add(new KeyValuePair<string, TransactionMode>(
                        "Pessimistic Locking All",
                        TransactionMode.PessimisticLockAll));
                    this.transactionModeList.Add(new KeyValuePair<string, TransactionMode>(
                        "Pessimistic Locking First",
                        TransactionMode.PessimisticLockFirst));
                }

                return this.transactionModeList;
            }
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts a provided value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <remarks>
        /// It expects <paramref name="value"/> to be of type <see cref="Telerik.OpenAccess.TransactionMode"/> otherwise the conversion would fail
        /// if the transaction mode is not supported.
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A TransactionMode absent from the list yields an empty string. Null or a value of
            // another type throws on unboxing.
            return EnumConverterHelper.Convert(value, this.TransactionModeList);
        }

        /// <summary>
        /// Converts a provided value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Returns Optimistic if value is null or the provided value is not recoginized. Otherwise the appropriate value is returned.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or unrecognised text falls back to Optimistic. The empty string that Convert
            // gives for an unlisted mode therefore comes back as Optimistic.
            return EnumConverterHelper.ConvertBack(value, this.TransactionModeList, TransactionMode.Optimistic);
        }

        #endregion
    }
}
