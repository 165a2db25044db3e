/*
 * Static helpers that show modal messages. The three Show*Message methods and
 * ShowConfirmationMessage use the standard MessageBox with a fixed caption. The ShowCustomMessage
 * overloads all end in the one that takes a details string, which shows an ErrorView through
 * ErrorViewModel, owned by the given window. GetInnerExceptionMessage supplies the details text
 * for the overload that takes an exception.
 */
using System;
using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    public static partial class ErrorHelper
    {
        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, "Telerik Data Access", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowWarningMessage(string message)
        {
            MessageBox.Show(message, "Telerik Data Access", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void ShowInformationMessage(string message)
        {
            MessageBox.Show(message, "Telerik Data Access", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowCustomMessage(string message, Window owner)
        {
            ErrorHelper.ShowCustomMessage(message, string.Empty, owner);
        }

        public static void ShowCustomMessage(string message, Exception exception, Window owner)
        {
            string detailsMessage = ErrorHelper.GetInnerExceptionMessage(exception);
            ErrorHelper.ShowCustomMessage(message, detailsMessage, owner);
        }

        public static void ShowCustomMessage(string message, string details, Window owner)
        {
            ErrorViewModel viewModel = new ErrorViewModel();
            viewModel.MessageText = message;

            // Details stay hidden when the text is null or empty, which is what the message-only
            // overload passes.
            if (!string.IsNullOrEmpty(details))
            {
                viewModel.DetailsText = details;
                viewModel.ShowDetails = true;
            }

            viewModel.View.Owner = owner;
            // Blocks until the error window closes.
            viewModel.View.ShowDialog();
        }

        public static bool ShowConfirmationMessage(string message)
        {
            var result = MessageBox.Show(message, "Telerik Data Access", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Only a Yes answer returns true.
            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Returns the innermost exception's message, or an empty string for null. Example: an
        /// exception wrapping one that wraps an IOException yields the IOException's message.
        /// </summary>
        public static string GetInnerExceptionMessage(Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            Exception removeWrapper = exception;

            while (removeWrapper.InnerException != null)
            {
                removeWrapper = removeWrapper.InnerException;
            }

            return removeWrapper.Message;
        }
    }
}
