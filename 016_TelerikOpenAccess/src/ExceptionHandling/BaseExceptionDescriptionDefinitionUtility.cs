/*
 * Turns an object into readable text by filling a definition's format string with the values of
 * the object's public properties, which are picked by name through reflection. If reading a
 * property or formatting fails, the error is swallowed and the raw format string is returned.
 */
using System;
using System.Reflection;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provices methods for work with BaseExceptionDescriptionDefinition.
    /// </summary>
    public static class BaseExceptionDescriptionDefinitionUtility
    {
        /// <summary>
        /// Builts the exception description text.
        /// </summary>
        /// <param name="obj">The exception object.</param>
        /// <param name="definition">The definition defining how object is to be described.</param>
        /// <returns>The crated description.</returns>
        public static string BuildDescription(object obj, BaseExceptionDescriptionDefinition definition)
        {
            string descriptionText = definition.FormatString;
            if (definition.ExceptionPropertyNames != null)
            {
                try
                {
                    int ind = 0;
                    // The array has one slot per listed name. A name that is empty or matches no
                    // public property is skipped, so later values move down a slot and null slots
                    // are left at the end.
                    object[] parameters = new object[definition.ExceptionPropertyNames.Count];
                    PropertyInfo info;
                    Type objType = obj.GetType();
                    foreach (string name in definition.ExceptionPropertyNames)
                    {
                        if (!string.IsNullOrEmpty(name))
                        {
                            info = objType.GetProperty(name);
                            if (info != null)
                            {
                                parameters[ind] = info.GetValue(obj, null);
                                ind++;
                            }
                        }
                    }

                    // For example, FormatString "{0} at {1}" with the names Message and Source
                    // gives both values. A placeholder past the array length throws
                    // FormatException, and the unformatted string is kept.
                    descriptionText = string.Format(descriptionText, parameters);
                }
                catch
                {
                }
            }
            return descriptionText;
        }
    }
}
