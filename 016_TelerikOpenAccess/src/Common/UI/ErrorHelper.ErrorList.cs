/*
 * Reports mapping errors through one ErrorListProvider that all callers share and that is created
 * on first use. DisplayError adds one Error-category task, and DisplayErrors adds one task per
 * exception message. ClearErrors empties that same provider's tasks, so it removes what was added
 * through it.
 */
namespace Telerik.OpenAccess.Common.UI
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Telerik.VS.Data.Design;

    /// <summary>
    /// The mapping errors go to the Visual Studio Error List, one task per error; ClearErrors
    /// removes the tasks put there before.
    /// </summary>
    public static partial class ErrorHelper
    {
        private static ErrorListProvider errorList;

        public static ErrorListProvider ErrorList
        {
            get
            {
                if (errorList == null)
                {
                    // The provider is built from ServiceLocator.ServiceProvider as it stands at
                    // the first call, and it is kept afterwards.
                    errorList = new ErrorListProvider(ServiceLocator.ServiceProvider);
                }
                return errorList;
            }
        }

        public static void ClearErrors()
        {
            ErrorList.Tasks.Clear();
        }

        public static void DisplayErrors(IEnumerable<Exception> errors, string defaultDocument = null, IVsHierarchy documentHierarchy = null)
        {
            foreach (Exception error in errors)
            {
                // Only each exception's Message is shown, with no header, so inner exceptions and
                // stack traces are not listed.
                DisplayError(null, error.Message, defaultDocument, documentHierarchy);
            }
        }

        public static void DisplayError(string header, string message, string defaultDocument = null, IVsHierarchy documentHierarchy = null)
        {
            ErrorTask task = new ErrorTask();
            task.ErrorCategory = TaskErrorCategory.Error;
            // With header Mapping and message X, the task text is Mapping: X; a null or empty
            // header leaves just X.
            task.Text = string.IsNullOrEmpty(header) ? message : header + ": " + message;
            task.Document = defaultDocument;
            task.HierarchyItem = documentHierarchy;
            ErrorList.Tasks.Add(task);
        }
    }
}
