/*
 * Reports that an add-in's view model could not be initialised. The method checks its arguments,
 * then shows a message naming the add-in's type and the exception message, owned by the view's
 * window. Finally it writes the full exception text to the log under the DSW logger settings. One
 * shared instance is created lazily through Instance, and under the same lock Instance can be
 * swapped for any other ISolutionViewerAddInHelper.
 */
using System;
using System.Windows;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using System.Globalization;
using Telerik.OpenAccess.ExceptionHandling;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
    public class SolutionViewerAddInHelper : ISolutionViewerAddInHelper
    {
        /// <summary>
        /// Volatile so the unlocked first read in the getter sees a fully constructed instance
        /// published by another thread.
        /// </summary>
        private static volatile ISolutionViewerAddInHelper instance;
        private static object syncRoot = new object();

        private SolutionViewerAddInHelper() { }

        public static ISolutionViewerAddInHelper Instance
        {
            get
            {
                // Double-checked locking means only the first caller pays for the lock, and two
                // threads racing on first access still end up with a single instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new SolutionViewerAddInHelper();
                    }
                }

                return instance;
            }
            set
            {
                // Setting null makes the next read build a fresh default instance.
                if (instance != value)
                {
                    lock (syncRoot)
                    {
                        if (instance != value)
                            instance = value;
                    }
                }
            }
        }

        public void HandleInitializeViewModelException(IView view, IAddIn addIn, Exception exception)
        {
            if (view == null)
                throw new ArgumentNullException("view", ExceptionMessages.ArgumentNull);
            if (addIn == null)
                throw new ArgumentNullException("addIn", ExceptionMessages.ArgumentNull);
            if (exception == null)
                throw new ArgumentNullException("exception", ExceptionMessages.ArgumentNull);

            // The view is cast to DependencyObject to find its owning window. The text combines
            // the add-in's runtime type name with the exception message, formatted with the
            // current culture.
            ExceptionHandlingLayer.Instance.ShowMessage(Window.GetWindow(view as DependencyObject),
                string.Format(CultureInfo.CurrentCulture, ErrorMessages.CannotResetAddInData, addIn.GetType().Name.ToString(), exception.Message), ErrorMessages.CannotResetAddInDataCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            // Logging comes after the message call, so it only runs once ShowMessage returns.
            Logger.Instance.Write(addIn, DswConsts.LoggerSettings, exception.ToText());
        }
    }
}
