/*
 * Declares the reporting calls of the domain model step. The Show methods tell the user that a
 * choice is missing or incompatible, the Handle methods report a caught exception, and each call
 * gets the view to report against.
 */
using System;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Shows the messages and reports the errors of the domain model step.
    /// </summary>
    public interface ISelectDomainModelAddInHelper
    {
        /// <summary>
        /// The parameter order differs from ShowTargetFrameworkIncompatibleMessage: here the web
        /// output project comes first, there the domain model project does.
        /// </summary>
        void ShowOutputServiceProjectFrameworkVersionIncompatibleMessage(IView view, IProject outProject, IProject codeBehindProject);
        void ShowLanguagesIncompatibleMessage(IView view);
        void ShowTargetFrameworkIncompatibleMessage(IView view, IProject dalProject, IProject outProject);
        void ShowNoCodeBehindProjectSelected(IView view);
        void ShowNoWebProjectSelected(IView view);
        void ShowNoSourceMessage(IView view);
        void HandleInitializeViewModelException(IView view, IAddIn addIn, Exception exception);
        void HandleSaveDataException(IView view, IAddIn addIn, Exception exception);
        void HandleResetDataException(IView view, IAddIn addIn, Exception exception);
        void HandleLoadDomainModelsException(IView view, Exception exception);
        /// <summary>
        /// Takes the narrower exception type, so this failure can be reported apart from
        /// HandleLoadDomainModelsException.
        /// </summary>
        void HandleIncompatibleFluentContextException(IView view, IncompatibleFluentContextException exception);
    }
}
