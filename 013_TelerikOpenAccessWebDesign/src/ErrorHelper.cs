/*
 * Shows designer messages in a dialog captioned Telerik Data Access and pulls the deepest message
 * out of an exception chain.
 */
using System;

namespace Telerik.OpenAccess.Web.Design
{
    public static class ErrorHelper
    {
        public static void ShowErrorMessage(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, "Telerik Data Access", System.Windows.Forms.MessageBoxButtons.OK);
        }

        public static void ShowWarningMessage(string message)
        {
            // Same dialog as ShowErrorMessage: only an OK button and no distinct icon.
            System.Windows.Forms.MessageBox.Show(message, "Telerik Data Access", System.Windows.Forms.MessageBoxButtons.OK);
        }

        public static string GetInnerExceptionMessage(Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            Exception innerException = exception;
            // Follows InnerException to the end, so an exception wrapping A, which wraps B, yields
            // B's message; null input yields an empty string.
            while (innerException.InnerException != null)
            {
                innerException = innerException.InnerException;
            }

            return innerException.Message;
    }
}
}
