/*
 * Builds one text from an exception and all of its inner exceptions, one message per line.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
    using System;
    using System.Globalization;

    public static class ExceptionHelper
    {
        public static string BuildErrorMessage(Exception exception)
        {
            string res = string.Empty;
            
            if (exception != null)
            {
                // Recursion ends when the inner exception is null and adds an empty string, so
                // outer "A" with inner "B" gives "A", newline, "B", newline.
                res = string.Format(CultureInfo.CurrentUICulture, "{0}{1}{2}", exception.Message, Environment.NewLine,
                    BuildErrorMessage(exception.InnerException));
            }

            return res;
        }
    }
}
