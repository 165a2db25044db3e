/*
 * Reports failures from the service generation wizard to the user. Each handler checks its
 * arguments, finds the WPF window hosting the view to own a message box, formats a localized
 * message, and shows it with an OK button and information icon. It then logs the full exception or
 * compiler errors. One shared instance is reached through Instance, which can also be replaced
 * with another IServiceGenerationAddInHelper.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.CodeDom.Compiler;
    using System.Globalization;
    using System.Windows;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.ExceptionHandling;
    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Telerik.OpenAccess.Common.UI.ExceptionHandling;

    public class ServiceGenerationAddInHelper : IServiceGenerationAddInHelper
    {
        /// <summary>
        /// Guards both creation and replacement of the shared instance.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// Declared volatile so that a thread reading a non-null instance outside the lock sees a
        /// fully assigned reference.
        /// </summary>
        private static volatile IServiceGenerationAddInHelper instance;

        /// <summary>
        /// Private, so the default instance is only ever created inside the Instance getter.
        /// </summary>
        private ServiceGenerationAddInHelper()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IServiceGenerationAddInHelper Instance
        {
            // The unlocked null check avoids the lock once an instance exists. The second check
            // inside the lock stops two threads that both saw null from each creating a helper.
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ServiceGenerationAddInHelper();
                        }
                    }
                }

                return instance;
            }

            // Setting null clears the instance, so the next read creates a new default helper.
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

        /// <summary>
        /// A null view or exception, or an empty engine name, throws before anything is shown. The
        /// engine name appears in both the message and the caption.
        /// </summary>
        public void HandleGenerationException(IView view, Exception exception, string engineName)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);
            }

            if (string.IsNullOrEmpty(engineName))
            {
                throw new ArgumentException(ExceptionMessages.ArgumentNullOrEmptyString, "engineName");
            }

            var exceptionHandler = ExceptionHandlingLayer.Instance;
            // The view is cast to DependencyObject for Window.GetWindow, so the message box is
            // owned by the window that hosts the view.
            var ownerWindow = Window.GetWindow(view as DependencyObject);

            var message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotGenerateService, engineName, exception.Message);
            exceptionHandler.ShowMessage(ownerWindow, message, string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotGenerateServiceCaption, engineName), MessageBoxButton.OK, MessageBoxImage.Asterisk);

            // The log gets the exception's full text, while the user sees only its Message.
            Logger.Instance.Write(this, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>
        /// Follows the same flow as HandleGenerationException, with a fixed caption and no engine
        /// name.
        /// </summary>
        public void HandleLoadEntitiesException(IView view, Exception exception)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);
            }

            var exceptionHandler = ExceptionHandlingLayer.Instance;
            var ownerWindow = Window.GetWindow(view as DependencyObject);

            var message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotLoadEntities, exception.Message);
            exceptionHandler.ShowMessage(ownerWindow, message, ErrorMessages.CannotLoadEntitiesCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            Logger.Instance.Write(this, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>
        /// Follows the same flow for entity validation failures, with its own message and caption.
        /// </summary>
        public void HandleValidateEntitiesException(IView view, Exception exception)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);
            }

            var exceptionHandler = ExceptionHandlingLayer.Instance;
            var ownerWindow = Window.GetWindow(view as DependencyObject);

            var message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotValidateEntities, exception.Message);
            exceptionHandler.ShowMessage(ownerWindow, message, ErrorMessages.CannotValidateEntitiesCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            Logger.Instance.Write(this, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>
        /// The add-in's runtime type name identifies it in the message, and the add-in, not this
        /// helper, is passed as the log entry's source.
        /// </summary>
        public void HandleInitializeViewModelException(IView view, IAddIn addIn, Exception exception)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (addIn == null)
            {
                throw new ArgumentNullException("addIn", ExceptionMessages.ArgumentNull);
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);
            }

            var exceptionHandler = ExceptionHandlingLayer.Instance;
            var ownerWindow = Window.GetWindow(view as DependencyObject);

            var message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotResetAddInData, addIn.GetType().Name.ToString(), exception.Message);
            exceptionHandler.ShowMessage(ownerWindow, message, ErrorMessages.CannotResetAddInDataCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            Logger.Instance.Write(addIn, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>
        /// Reports one file whose generation produced compiler errors. The user sees only the file
        /// name, while the whole error collection goes to the log.
        /// </summary>
        public void HandleGenerationFileErrors(IView view, CompilerErrorCollection errors, string fileName)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (errors == null)
            {
                throw new ArgumentNullException("errors", ExceptionMessages.ArgumentNull);
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(ExceptionMessages.ArgumentNullOrEmptyString, "fileName");
            }

            var exceptionHandler = ExceptionHandlingLayer.Instance;
            var ownerWindow = Window.GetWindow(view as DependencyObject);

            var message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.FileNotGeneratedSuccessfully, fileName);
            exceptionHandler.ShowMessage(ownerWindow, message, ErrorMessages.FileNotGeneratedSuccessfullyCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            Logger.Instance.Write(this, DswConsts.LoggerSettings, errors.ToText());
        }
    }
}
