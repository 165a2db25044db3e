using System;

namespace Telerik.OpenAccess.Sdk.Addin.Utility
{
    internal static class StringHelper
    {
        /// <summary>
        /// The text without surrounding spaces and double quotes, e.g. an attribute argument
        /// ' "Name" ' gives "Name"; null stays null.
        /// </summary>
        public static string TrimQuotesAndSpaces(string text)
        {
            if (text == null)
                return null;
            return text.Trim().Trim('"').Trim();
        }

        /// <summary>
        /// The text before the last separator, e.g. "Ns.Class.field" with "." gives "Ns.Class";
        /// null when the separator does not occur.
        /// </summary>
        public static string RemoveLastElementFromString(string text, string separator)
        {
            int index = text.LastIndexOf(separator, StringComparison.Ordinal);
            if (index < 0)
                return null;
            return text.Substring(0, index);
        }
    }
}
