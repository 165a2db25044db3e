using System;
using System.Globalization;
using System.Windows;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.ExceptionHandling;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>Represents an helper for <see cref="SelectDomainModelAddIn"/> which handles validation, loading and saving of data. </summary>
    public class SelectDomainModelAddInHelper : ISelectDomainModelAddInHelper
    {
        #region Private fields

        /// <summary>
        /// Lock object for singleton instantiation synchronization
        /// </summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static volatile ISelectDomainModelAddInHelper instance;

        #endregion

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="SelectDomainModelAddInHelper"/> class from being created. 
        /// </summary>
        private SelectDomainModelAddInHelper()
        {
        }
        #endregion

        #region Properties

        /// <summary>Gets the singleton instance.</summary>
        /// <value>The instance.</value>
        public static ISelectDomainModelAddInHelper Instance
        {
            get
            {
                // This is double-checked locking. The volatile field makes the assignment visible
                // to other threads, and the unlocked check avoids taking the lock on every read
                // once an instance exists.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check inside the lock stops two threads that both saw null
                        // from each creating an instance.
                        if (instance == null)
                        {
                            instance = new SelectDomainModelAddInHelper();
                        }
                    }
                }

                return instance;
            }

            set
            {
                // Assigning the current instance again skips the lock. Assigning null makes the
                // next read create a new default helper.
                if (value != instance)
                {
                    lock (syncRoot)
                    {
                        instance = value;
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>Shows the message that the output service project framework is less than the framework of the code behind project.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="outProject">The web output project.</param>
        /// <param name="codeBehindProject">The code behind project.</param>
        public void ShowOutputServiceProjectFrameworkVersionIncompatibleMessage(IView view, IProject outProject, IProject codeBehindProject)
        {
            // Every Show and Handle method here checks its arguments first. It throws
            // ArgumentNullException before any message is shown or logged.
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (outProject == null)
            {
                throw new ArgumentNullException("outProject", ExceptionMessages.ArgumentNull);
            }

            if (codeBehindProject == null)
            {
                throw new ArgumentNullException("codeBehindProject", ExceptionMessages.ArgumentNull);
            }

            // The output project name is the first format argument and the code-behind project
            // name is the second.
            string message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.WebOutputProjectFrmVerLessThanCodeBehinds, outProject.Name, codeBehindProject.Name);
            // The view must be a DependencyObject. Otherwise the 'as' cast passes null to
            // Window.GetWindow, which throws ArgumentNullException.
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), message, ErrorMessages.WebOutputProjectFrmVerLessThanCodeBehindsCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Shows the message that the selected service projects languages are not compatible.</summary>
        /// <param name="view">The view invoking the operation.</param>
        public void ShowLanguagesIncompatibleMessage(IView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            // This message takes no format arguments, so only the view is required.
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), ErrorMessages.CodeBehindProjectLanguageNotEqualToWebOutput, ErrorMessages.CodeBehindProjectLanguageNotEqualToWebOutputCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Shows the message that the dal project framework is less than the framework of the output web project.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="dalProject">The data access layer project.</param>
        /// <param name="outProject">The output web project.</param>
        public void ShowTargetFrameworkIncompatibleMessage(IView view, IProject dalProject, IProject outProject)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (dalProject == null)
            {
                throw new ArgumentNullException("dalProject", ExceptionMessages.ArgumentNull);
            }

            if (outProject == null)
            {
                throw new ArgumentNullException("outProject", ExceptionMessages.ArgumentNull);
            }

            // The parameter order is dal then out, but the format arguments put the output project
            // first and the DAL project second.
            string message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.WebOutputProjectFrmVerLessThanDals, outProject.Name, dalProject.Name);
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), message, ErrorMessages.WebOutputProjectFrmVerLessThanDalsCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Shows the message that there is no code behind project selected.</summary>
        /// <param name="view">The view invoking the operation.</param>
        public void ShowNoCodeBehindProjectSelected(IView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), ErrorMessages.NoCodeBehindProjectSelected, ErrorMessages.NoCodeBehindProjectSelectedCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Shows the message that there is no web project selected.</summary>
        /// <param name="view">The view invoking the operation.</param>
        public void ShowNoWebProjectSelected(IView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), ErrorMessages.NoWebProjectSelected, ErrorMessages.NoWebProjectSelectedCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Shows the message that there is no source selected.</summary>
        /// <param name="view">The view.</param>
        public void ShowNoSourceMessage(IView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), ErrorMessages.NoSourceSelected, ErrorMessages.NoSourceSelectedCaption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Handles the exception thrown on InitializeViewModelCore.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="addIn">The add-in invoking the operation. </param>
        /// <param name="exception">The exception that has been thrown.</param>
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

            // The message names the add-in by its runtime type name and adds the exception's
            // message. Only the short message is shown to the user.
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotInitializeAddIn, addIn.GetType().Name.ToString(), exception.Message), ErrorMessages.CannotInitializeAddInCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            // The full exception text is logged with the add-in as the source, after the message
            // has been shown.
            Logger.Instance.Write(addIn, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>Handles the exception thrown on SaveData.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="addIn">The add-in invoking the operation. </param>
        /// <param name="exception">The exception that has been thrown.</param>
        public void HandleSaveDataException(IView view, IAddIn addIn, Exception exception)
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

            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotSaveAddInData, addIn.GetType().Name.ToString(), exception.Message), ErrorMessages.CannotSaveAddInDataCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            Logger.Instance.Write(addIn, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>Handles the exception thrown on ResetData.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="addIn">The add-in invoking the operation. </param>
        /// <param name="exception">The exception that has been thrown.</param>
        public void HandleResetDataException(IView view, IAddIn addIn, Exception exception)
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

            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotResetAddInData, addIn.GetType().Name.ToString(), exception.Message), ErrorMessages.CannotResetAddInDataCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            Logger.Instance.Write(addIn, DswConsts.LoggerSettings, exception.ToText());
        }

        /// <summary>Handles domain model loading exceptions.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="exception">The exception that has been thrown.</param>
        public void HandleLoadDomainModelsException(IView view, Exception exception)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);
            }

            // No add-in is passed here, so the message carries only the exception's message.
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject), string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotLoadDomainModels, exception.Message), ErrorMessages.CannotLoadDomainModelsCaption, MessageBoxButton.OK, MessageBoxImage.Information);

            // The helper itself is the logging source here because no add-in is available.
            Telerik.OpenAccess.Extensibility.Logger.Instance.Write(this, DswConsts.LoggerSettings,  exception.ToText());
        }

        /// <summary>Handles errors with incompatible selection <see cref="IncompatibleFluentContextException"/>.</summary>
        /// <param name="view">The view invoking the operation.</param>
        /// <param name="exception">The exception that has been thrown.</param>
        public void HandleIncompatibleFluentContextException(IView view, IncompatibleFluentContextException exception)
        {
            // There are no argument checks in this method, so a null exception fails when
            // exception.Message is read. The help link title and link come from the exception
            // itself.
            ExceptionHandlingLayer.Instance.ShowMessageWithLink(Window.GetWindow(view as DependencyObject), exception.Message, exception.HelpLinkTitle, exception.HelpLink);

            Telerik.OpenAccess.Extensibility.Logger.Instance.Write(this, DswConsts.LoggerSettings, exception.ToText());
        }
        #endregion
    }
}
