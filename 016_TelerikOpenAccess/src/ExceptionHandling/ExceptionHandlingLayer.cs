using System;
using System.Diagnostics;
using System.Windows;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// ErrorReport generation layer.
    public sealed class ExceptionHandlingLayer : IExceptionHandlingLayer
    {
        /// Singleton instance.
        private static volatile IExceptionHandlingLayer instance;
        /// <summary>
        /// One static lock guards the singleton field and every instance's service provider, so all
        /// those accesses serialize on it.
        /// </summary>
        private static object syncRoot = new Object();

        /// Service provider.
        IServiceProvider serviceProvider;

        #region Constructors

        /// Default provider constructor
        private ExceptionHandlingLayer()
        {
        }

        #endregion

        #region Public Properties

        /// Gets singleton instance.
        public static IExceptionHandlingLayer Instance
        {
            get
            {
                // Every read takes the lock; the default instance is created on the first read.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new ExceptionHandlingLayer();
                    }
                }

                return instance;
            }
            // Lets a host substitute any IExceptionHandlingLayer. Assigning null makes the next
            // read create a fresh default ExceptionHandlingLayer.
            set
            {
                lock (syncRoot)
                {
                    if (value != instance)
                    {
                        instance = value;
                    }
                }
            }
        }

        /// Gets service provider.
        public IServiceProvider ServiceProvider
        {
            get
            {
                // The default container is built on first use. Assigning null has the same effect
                // and re-creates the defaults on the next read.
                lock (syncRoot)
                {
                    if (serviceProvider == null)
                    {
                        serviceProvider = CreateDefaultServiceProvider();
                    }
                }

                return this.serviceProvider;
            }
            set
            {
                lock (syncRoot)
                {
                    if (value != serviceProvider)
                    {
                        serviceProvider = value;
                    }
                }
            }
        }

        #endregion

        #region IExceptionHandlingLayer Members

        /// Used to handle an exception.
        /// <param name="ex">An exception.</param>
        public void HandleException(Exception ex)
        {
            this.HandleException(null, ex);
        }

        /// Used to handle an exception.
        /// <param name="parent">A parent window for this window.</param>
        /// <param name="ex">An exception.</param>
        public void HandleException(System.Windows.Window parent, Exception ex)
        {
            this.HandleException(parent, ex, new ExceptionHandlingSettings());
        }

        /// Used to handle an exception.
        /// <param name="ex">An exception.</param>
        /// <param name="settings">Exception handling settings </param>
        public void HandleException(Exception ex, ExceptionHandlingSettings settings)
        {
            this.HandleException(null, ex, settings);
        }

        /// Used to handle an exception.
        /// <param name="parent">A parent window for this window.</param>
        /// <param name="ex">An exception.</param>
        /// <param name="settings">Exception handling settings </param>
        public void HandleException(System.Windows.Window parent, Exception ex, ExceptionHandlingSettings settings)
        {
            try
            {
                // The builder is chosen by the runtime type of ex. A null ex, a missing builder or
                // a missing service throws here and lands in the catch below, so these failures
                // are not rethrown to the caller.
                IErrorMessageBuilder builder = ErrorMessageBuilderRegister.GetBuilder(ex.GetType());
                ErrorMessage message = builder.GetErrorMessage(ex);
                // The report is built before the dialog is shown, so the same instance is
                // displayed and, if confirmed, passed to SendErrorReport.
                ErrorReport report = this.ServiceProvider.GetService<IErrorReportBuilder>().GetErrorReport(ex);

                Common.UI.IWindow dialog = this.ServiceProvider.GetService<IMainViewFactory>().CreateWindow(this.ServiceProvider, message, report, settings);
                if (dialog == null)
                {
                    // Throwing sends a null window through the same failure path as any other
                    // error.
                    throw new InvalidOperationException("The created Window is null.");
                }

                // A null parent leaves the dialog unowned.
                dialog.Owner = parent;

                bool? dialogResult = dialog.ShowDialog();

                // Only an explicit true result sends the report. false, or a dialog closed without
                // a result, does not.
                if ((dialogResult ?? false) && dialogResult != null)
                {
                    this.OnSendErrorReport(report);
                }
            }
            catch (Exception ex1)
            {
                // An exception thrown by an ErrorOccurred handler escapes this method.
                this.DebugFail(ex1.Message);
                this.OnErrorOccurred(ex1);
            }
        }

        /// Used to show an error message.
        /// <param name="message">An error message.</param>
        public void ShowErrorMessage(ErrorMessage message)
        {
            this.ShowErrorMessage(null, message);
        }

        /// Used to show an error message.
        /// <param name="parent">A parent window for this window.</param>
        /// <param name="message">An error message.</param>
        public void ShowErrorMessage(System.Windows.Window parent, ErrorMessage message)
        {
            try
            {
                // No report is passed, so these settings also hide the report view, the
                // step-by-step entry and sending.
                Common.UI.IWindow dialog = this.ServiceProvider.GetService<IMainViewFactory>().CreateWindow(this.ServiceProvider, message, null, new ExceptionHandlingSettings()
                    {
                        SendErrorReportBehaviour = SendErrorReportBehaviour.None,
                        AllowViewErrorReport = false,
                        AllowEnterStepByStepDescription = false
                    });
                if (dialog == null)
                {
                    throw new InvalidOperationException("The created Window is null.");
                }

                dialog.Owner = parent;
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                // Unlike HandleException, failures here skip DebugFail and go only to
                // ErrorOccurred.
                this.OnErrorOccurred(ex);
            }
        }

        /// Shows the provided message as message box message inside a message box.
        /// <param name="message">A text to display.</param>
        /// <param name="caption">A text to display in the title bar.</param>
        /// <param name="buttons">One of the <see cref="System.Windows.MessageBoxButton" /> values that specifies which button or buttons to display.</param>
        /// <param name="image">One of the <see cref="System.Windows.MessageBoxImage" /> values that specifies which icon to display.</param>
        /// <returns>One of the <see cref="System.Windows.MessageBoxResult" /> values.</returns>
        public MessageBoxResult ShowMessage(string message, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            return this.ShowMessage(null, message, caption, buttons, image);
        }

        /// Shows the provided message as message box message inside a message box.
        /// <param name="parent">The parent that owns the window.</param>
        /// <param name="message">A text to display.</param>
        /// <param name="caption">A text to display in the title bar.</param>
        /// <param name="buttons">One of the <see cref="System.Windows.MessageBoxButton" /> values that specifies which button or buttons to display.</param>
        /// <param name="image">One of the <see cref="System.Windows.MessageBoxImage" /> values that specifies which icon to display.</param>
        /// <returns>One of the <see cref="System.Windows.MessageBoxResult" /> values.</returns>
        public MessageBoxResult ShowMessage(Window parent, string message, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            try
            {
                // Without a parent the box is shown unowned.
                if (parent == null)
                {
                    return MessageBox.Show(message, caption, buttons, image);
                }

                return MessageBox.Show(parent, message, caption, buttons, image);
            }
            catch (Exception ex)
            {
                this.OnErrorOccurred(ex);
            }

            // Reached only after a failure; callers receive None when the box could not be shown.
            return MessageBoxResult.None;
        }

        /// Used to fail.
        /// <param name="message">A fail message.</param>
        public void DebugFail(string message)
        {
            // Debug.Fail is conditional on DEBUG, so in release builds this call does nothing and
            // failures surface only through ErrorOccurred.
            System.Diagnostics.Debug.Fail(message);
        }

        #endregion

        #region IExceptionHandlingLayer<Exception> Members

        /// Registers an exception builder.
        /// <param name="exceptionType">A Type of a builder's exception.</param>
        /// <param name="builder">An exception builder.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool RegisterBuilder(Type exceptionType, IErrorMessageBuilder builder)
        {
            // The registers are static, so registrations are process-wide and shared by every
            // ExceptionHandlingLayer instance.
            return ErrorMessageBuilderRegister.RegisterBuilder(exceptionType, builder);
        }

        /// Unregisters an exception builder.
        /// <param name="exceptionType">Builder's exception type.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool UnregisterBuilder(Type exceptionType)
        {
            return ErrorMessageBuilderRegister.UnregisterBuilder(exceptionType);
        }

        /// Gets an exception builder.
        /// <param name="exceptionType">Builder's exception type</param>
        /// <returns>A builder if the builder is found, null otherwise.</returns>
        public IErrorMessageBuilder GetBuilder(Type exceptionType)
        {
            return ErrorMessageBuilderRegister.GetBuilder(exceptionType);
        }

        #endregion

        #region IExceptionHandlingLayer<ExceptionDescriptionDefinition> Members

        /// Registers an exception description definition for a CLR exception.
        /// <param name="exceptionType">An exception type.</param>
        /// <param name="definition">An exception description definition.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool RegisterDefinition(Type exceptionType, BaseExceptionDescriptionDefinition definition)
        {
            // Type-keyed definitions live in the same static register as the string- and
            // ODBC-keyed overloads below, separated only by their key arguments.
            return BaseExceptionDescriptionDefinitionRegister.RegisterDefinition(exceptionType, definition);
        }

        /// Unregisters an exception description definition for a CLR exception.
        /// <param name="exceptionType">Definition's exception type.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool UnregisterDefinition(Type exceptionType)
        {
            return BaseExceptionDescriptionDefinitionRegister.UnregisterDefinition(exceptionType);
        }

        /// Gets an exception description definition for a CLR exception.
        /// <param name="exceptionType">Definition's exception type</param>
        /// <returns>A definition if the definition is found, null otherwise.</returns>
        public BaseExceptionDescriptionDefinition GetDefinition(Type exceptionType)
        {
            return BaseExceptionDescriptionDefinitionRegister.GetDefinition(exceptionType);
        }

        #endregion

        #region IExceptionHandlingLayer<string> Members

        /// Registers an exception description definition for an OpenAccess native exception.
        /// <param name="errorCode">An error code of a native exception.</param>
        /// <param name="definition">An exception description definition.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool RegisterDefinition(string errorCode, BaseExceptionDescriptionDefinition definition)
        {
            return BaseExceptionDescriptionDefinitionRegister.RegisterDefinition(errorCode, definition);
        }

        /// Unregisters an exception description definition for an OpenAccess native exception.
        /// <param name="errorCode">An error code of a native exception.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool UnregisterDefinition(string errorCode)
        {
            return BaseExceptionDescriptionDefinitionRegister.UnregisterDefinition(errorCode);
        }

        /// Gets an exception description definition for of an OpenAccess native exception.
        /// <param name="errorCode">An error code of a native exception.</param>
        /// <returns>A definition if the definition is found, null otherwise.</returns>
        public BaseExceptionDescriptionDefinition GetDefinition(string errorCode)
        {
            return BaseExceptionDescriptionDefinitionRegister.GetDefinition(errorCode);
        }

        #endregion

        #region IExceptionHandlingLayer<String, Int32> Members

        /// Registers an exception description definition for an OpenAccess ODBC exception.
        /// <param name="odbcDriverName">An ODBC driver name.</param>
        /// <param name="nativeErrorCode">A native error code of an ODBC exception.</param>
        /// <param name="definition">An exception description definition.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool RegisterDefinition(string odbcDriverName, string nativeErrorCode, BaseExceptionDescriptionDefinition definition)
        {
            // The key is the pair of driver name and native error code.
            return BaseExceptionDescriptionDefinitionRegister.RegisterDefinition(odbcDriverName, nativeErrorCode, definition);
        }

        /// Unregisters an exception description definition for an OpenAccess ODBC exception.
        /// <param name="odbcDriverName">An ODBC driver name.</param>
        /// <param name="nativeErrorCode">A native error code of an ODBC exception.</param>
        /// <returns>True on success, false otherwise</returns>
        public bool UnregisterDefinition(string odbcDriverName, string nativeErrorCode)
        {
            return BaseExceptionDescriptionDefinitionRegister.UnregisterDefinition(odbcDriverName, nativeErrorCode);
        }

        /// Gets an exception description definition for of an OpenAccess ODBC exception.
        /// <param name="odbcDriverName">An ODBC driver name.</param>
        /// <param name="nativeErrorCode">A native error code of an ODBC exception.</param>
        /// <returns>A definition if the definition is found, null otherwise.</returns>
        public BaseExceptionDescriptionDefinition GetDefinition(string odbcDriverName, string nativeErrorCode)
        {
            return BaseExceptionDescriptionDefinitionRegister.GetDefinition(odbcDriverName, nativeErrorCode);
        }

        #endregion

        #region Service Provider Initialization

        /// Creates a default service provider
        private IServiceProvider CreateDefaultServiceProvider()
        {
            ServiceContainer defaultServiceProvider = new ServiceContainer();

            // Registered under the concrete type, so code holding this provider can obtain the
            // layer via typeof(ExceptionHandlingLayer) but not via the interface.
            defaultServiceProvider.AddService(this.GetType(), this);

            // Each default service is a single instance returned for every request to this
            // container.
            defaultServiceProvider.AddService(typeof(IErrorReportBuilder), new BaseErrorReportBuilder());
            defaultServiceProvider.AddService(typeof(IErrorReportEmailSender), new BaseErrorReportEmailSender());

            // Every dialog method resolves IMainViewFactory or IMessageBoxWithLinkViewFactory from
            // here. A replacement provider without them makes those calls fail into ErrorOccurred.
            defaultServiceProvider.AddService(typeof(IMainViewFactory), new MainViewFactory());
            defaultServiceProvider.AddService(typeof(IStepByStepSampleViewFactory), new StepByStepSampleViewFactory());
            defaultServiceProvider.AddService(typeof(IErrorReportViewFactory), new ErrorReportViewFactory());
            defaultServiceProvider.AddService(typeof(ISaveFileDialogService), new SaveFileDialogService());
            defaultServiceProvider.AddService(typeof(IMessageBoxWithLinkViewFactory), new MessageBoxWithLinkViewFactory());
            return defaultServiceProvider;
        }

        #endregion

        #region Events

        /// SendErrorReport event.
        private event EventHandler<SendErrorReportEventArgs> sendErrorReport;
        /// ErrorOccurred event.
        private event EventHandler<ErrorOccurredEventArgs> errorOccurred;

        #endregion

        #region IExceptionHandlingLayer Members

        /// Occurs when an exception is thrown by the exception handling layer
        public event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                System.EventHandler<ErrorOccurredEventArgs> handler = this.errorOccurred;
                System.EventHandler<ErrorOccurredEventArgs> newHandler;

                do
                {
                    // Lock-free subscription: CompareExchange stores the combined delegate only if
                    // the field still holds the value read; otherwise it returns the newer value
                    // and the loop recombines from it. Delegate != compares invocation lists, so
                    // the loop ends once the field holds a list equal to the one just built.
                    newHandler = (System.EventHandler<ErrorOccurredEventArgs>)System.Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.errorOccurred, newHandler, handler);
                }
                while (handler != newHandler);
            }
            remove
            {
                System.EventHandler<ErrorOccurredEventArgs> handler = this.errorOccurred;
                System.EventHandler<ErrorOccurredEventArgs> newHandler;

                do
                {
                    // Same pattern for removal. Removing a handler that was never added leaves the
                    // list unchanged.
                    newHandler = (System.EventHandler<ErrorOccurredEventArgs>)System.Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.errorOccurred, newHandler, handler);
                }
                while (handler != newHandler);
            }
        }


        /// Occurs when the user sends an error report.
        public event System.EventHandler<SendErrorReportEventArgs> SendErrorReport
        {
            add
            {
                System.EventHandler<SendErrorReportEventArgs> handler = this.sendErrorReport;
                System.EventHandler<SendErrorReportEventArgs> newHandler;

                do
                {
                    // Same lock-free pattern as ErrorOccurred.
                    newHandler = (System.EventHandler<SendErrorReportEventArgs>)System.Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.sendErrorReport, newHandler, handler);
                }
                while (handler != newHandler);
            }
            remove
            {
                System.EventHandler<SendErrorReportEventArgs> handler = this.sendErrorReport;
                System.EventHandler<SendErrorReportEventArgs> newHandler;

                do
                {
                    // Same lock-free removal as ErrorOccurred.
                    newHandler = (System.EventHandler<SendErrorReportEventArgs>)System.Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.sendErrorReport, newHandler, handler);
                }
                while (handler != newHandler);
            }
        }

        /// Used to raise the SendErrorReport event.
        private void OnSendErrorReport()
        {
            EventHandler<SendErrorReportEventArgs> handler = sendErrorReport;

            if (handler != null)
            {
                handler(this, new SendErrorReportEventArgs());
            }
        }

        /// Used to raise the SendErrorReport event.
        /// <param name="report">An exception handling report.</param>
        private void OnSendErrorReport(ErrorReport report)
        {
            // The local copy means a concurrent unsubscribe that sets the field to null between
            // the check and the call cannot cause a NullReferenceException.
            EventHandler<SendErrorReportEventArgs> handler = sendErrorReport;

            if (handler != null)
            {
                handler(this, new SendErrorReportEventArgs(report));
            }
        }

        /// Used to raise the ErrorOccurred event.
        /// <param name="exception">An exception.</param>
        private void OnErrorOccurred(Exception exception)
        {
            // Local copy for the same reason as in OnSendErrorReport.
            EventHandler<ErrorOccurredEventArgs> handler = errorOccurred;

            if (handler != null)
            {
                handler(this, new ErrorOccurredEventArgs(exception));
            }
        }

        #endregion

        /// <summary>
        /// This Method shows a popup window with the given message and a link to online resource. 
        /// </summary>
        /// <param name="parent">A parent window of this window.</param>
        /// <param name="message">A message text.</param>
        /// <param name="linkText">The display text for the link.</param>
        /// <param name="linkTargetUrl">The absolute URL of the link.</param>
        public void ShowMessageWithLink(System.Windows.Window parent, string message, string linkText, string linkTargetUrl)
        {
            try
            {
                // The caption is fixed. The link text and URL go to the factory unchanged.
                Common.UI.IWindow dialog = this.ServiceProvider.GetService<IMessageBoxWithLinkViewFactory>().CreateWindow(this.ServiceProvider, "Telerik Data Access", message, linkText, linkTargetUrl);
                if (dialog == null)
                {
                    throw new InvalidOperationException("The created Window is null.");
                }

                dialog.Owner = parent;
                dialog.ShowDialog();
            }
            catch (Exception dialogException)
            {
                // Same failure path as HandleException: a debug assertion, then ErrorOccurred.
                this.DebugFail(dialogException.Message);
                this.OnErrorOccurred(dialogException);
            }
        }
    }
}
