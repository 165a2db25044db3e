/*
 * Renders an exception and its chain of inner exceptions as plain text, one entry per exception,
 * with the outermost first. The public overload handles null and owns the StringBuilder. The
 * private overload appends one entry and then recurses into InnerException at a deeper level.
 */
using System;
using System.Text;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provides methods for constructing text description of an exception object.
    /// </summary>
    public static class ExceptionMessageBuilder
    {
        /// <summary>
        /// Cosntructs the message.
        /// </summary>
        /// <param name="ex">The exception to be described.</param>
        /// <returns>Text the describes the exception.</returns>
        public static string ConstructMessage(Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            ConstructMessage(sb, 0, ex);

            return sb.ToString();
        }

        private static void ConstructMessage(StringBuilder builder, int innerExceptionLevel, Exception ex)
        {
            if (innerExceptionLevel > 0)
            {
                // The level equals the nesting depth: the outer exception gets no tab, its inner
                // exception one tab, and the next one two tabs. Only the first line of an entry is
                // indented, because line breaks inside the stack trace are copied as they are.
                builder.Append('\t', innerExceptionLevel);
            }

            builder.Append(
                string.Format(
                    "Exception Message: '{0}', Type: '{1}', Source: '{2}', StackTrace: '{3}'{4}",
                    ex.Message,
                    ex.GetType().ToString(),
                    ex.Source,
                    ex.StackTrace,
                    Environment.NewLine));

            if (ex.InnerException != null)
            {
                ExceptionMessageBuilder.ConstructMessage(builder, innerExceptionLevel + 1, ex.InnerException);
            }
        }
    }
}
