/*
 * Declares how the service step reports failures. Each call gets the view to report against plus
 * the failure detail.
 */
using System;
using System.CodeDom.Compiler;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Reports the errors of the service generation step.
    /// </summary>
    public interface IServiceGenerationAddInHelper
    {
        /// <summary>
        /// engineName identifies which engine's run failed.
        /// </summary>
        void HandleGenerationException(IView view, Exception exception, string engineName);
        void HandleLoadEntitiesException(IView view, Exception exception);
        void HandleValidateEntitiesException(IView view, Exception exception);
        void HandleInitializeViewModelException(IView view, IAddIn addIn, Exception exception);
        /// <summary>
        /// Receives the compiler errors of one generated file together with that file's name,
        /// instead of an exception.
        /// </summary>
        void HandleGenerationFileErrors(IView view, CompilerErrorCollection errors, string fileName);
    }
}
