using System;
namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents a helper class for Enum parsing.
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// Parses the string to Enum specified by T.
        /// </summary>
        /// <typeparam name="T">The Enum type, we want to convert to.</typeparam>
        /// <param name="value">The string value.</param>
        /// <param name="defaultValue">The default value, in case we cannot parse the string.</param>
        /// <returns>Returns the given Enum with value specified by the given string.</returns>
        public static T ParseEnum<T>(string value, T defaultValue) where T : struct 
        {
            // Parsing is case sensitive and also accepts numeric strings, so "99" yields an
            // undefined value instead of the default.
            try
            {
                return (T)Enum.Parse(typeof(T), value);
            }
            catch
            {
                // Any failure, including a null value or an unknown name, returns the default.
                return defaultValue;
            }
        }
    }
}
