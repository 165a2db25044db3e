using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This is a helper class that is used to simplify the <see cref="System.Windows.Data.IValueConverter"/> implementations for enums.
    /// </summary>
    public class EnumConverterHelper
    {
        /// <summary>
        /// Converts <see cref="System.Enum"/> to <see cref="System.String"/>.
        /// </summary>
        /// <typeparam name="T">The type of the <see cref="System.Enum"/>.</typeparam>
        /// <param name="value">An <see cref="System.Enum"/> value.</param>
        /// <param name="list">A collection of key-pair values.</param>
        /// <returns>A string value.</returns>
        public static object Convert<T>(object value, IList<KeyValuePair<string, T>> list) where T : struct
        {
            // A null list returns an empty string before value is touched, so even a null value is
            // accepted in that case.
            if (list == null)
            {
                return string.Empty;
            }

            // Unboxing: null throws NullReferenceException, and a value of another type throws
            // InvalidCastException.
            var enumValue = (T)value;
            foreach (var lKey in list)
            {
                // The static Equals boxes both operands and compares the enum values; the first
                // matching entry wins.
                if (Equals(lKey.Value, enumValue))
                {
                    return lKey.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts <see cref="System.String"/> to <see cref="System.Enum"/>, ignoring the case when comparing.
        /// </summary>
        /// <typeparam name="T">The type of the <see cref="System.Enum"/>.</typeparam>
        /// <param name="value">An <see cref="System.String"/> value.</param>
        /// <param name="list">A collection of key-pair values.</param>
        /// <param name="defaultValue">The default value of the provided enum type.</param>
        /// <returns>An enum value.</returns>
        public static object ConvertBack<T>(object value, IList<KeyValuePair<string, T>> list, T defaultValue) where T : struct
        {
            if (value == null)
            {
                return defaultValue;
            }

            // Any object is accepted through ToString. Under OrdinalIgnoreCase, text "SNAPSHOT"
            // matches a key "Snapshot".
            var stringValue = value.ToString();
            foreach (var lKey in list)
            {
                if (string.Equals(lKey.Key, stringValue, StringComparison.OrdinalIgnoreCase))
                {
                    return lKey.Value;
                }
            }

            // Also reached for an empty list.
            return defaultValue;
        }
    }
}
