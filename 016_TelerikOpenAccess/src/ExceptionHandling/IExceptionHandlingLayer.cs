/*
 * Declares the service that turns exceptions and messages into dialogs. Each display method comes
 * with and without a parent Window, and HandleException also takes optional settings. Message
 * builders and description definitions sit in registries keyed by exception type, by error code,
 * or by ODBC driver name together with a native error code. Two events let other code follow
 * errors and report sending.
 */
using System;
using System.Windows;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Shows errors and messages to the user and keeps the builders and descriptions that explain
    /// exceptions (see ExceptionHandlingLayer.Instance).
    /// </summary>
    public interface IExceptionHandlingLayer
    {
        IServiceProvider ServiceProvider { get; set; }
        void HandleException(Exception ex);
        void HandleException(System.Windows.Window parent, Exception ex);
        void HandleException(Exception ex, ExceptionHandlingSettings settings);
        void HandleException(System.Windows.Window parent, Exception ex, ExceptionHandlingSettings settings);
        void ShowErrorMessage(ErrorMessage message);
        void ShowErrorMessage(System.Windows.Window parent, ErrorMessage message);
        /// <summary>
        /// Returns the standard WPF MessageBoxResult, so callers branch on the button the user
        /// pressed just as with MessageBox.
        /// </summary>
        MessageBoxResult ShowMessage(string message, string caption, MessageBoxButton buttons, MessageBoxImage image);
        MessageBoxResult ShowMessage(Window parent, string message, string caption, MessageBoxButton buttons, MessageBoxImage image);
        void DebugFail(string message);
        /// <summary>
        /// Every registry has a Register, Unregister and Get method that share one key, so a
        /// removal or lookup must use the exact key the entry was registered under.
        /// </summary>
        bool RegisterBuilder(Type exceptionType, IErrorMessageBuilder builder);
        bool UnregisterBuilder(Type exceptionType);
        IErrorMessageBuilder GetBuilder(Type exceptionType);
        bool RegisterDefinition(Type exceptionType, BaseExceptionDescriptionDefinition definition);
        bool UnregisterDefinition(Type exceptionType);
        BaseExceptionDescriptionDefinition GetDefinition(Type exceptionType);
        bool RegisterDefinition(string errorCode, BaseExceptionDescriptionDefinition definition);
        bool UnregisterDefinition(string errorCode);
        BaseExceptionDescriptionDefinition GetDefinition(string errorCode);
        /// <summary>
        /// ODBC definitions use a two-part key, so the same native error code can hold a different
        /// definition for each driver.
        /// </summary>
        bool RegisterDefinition(string odbcDriverName, string nativeErrorCode, BaseExceptionDescriptionDefinition definition);
        bool UnregisterDefinition(string odbcDriverName, string nativeErrorCode);
        BaseExceptionDescriptionDefinition GetDefinition(string odbcDriverName, string nativeErrorCode);
        event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event System.EventHandler<SendErrorReportEventArgs> SendErrorReport;
        void ShowMessageWithLink(System.Windows.Window parent, string message, string linkText, string linkTargetUrl);
    }
}
