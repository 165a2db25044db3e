using System;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Reports the errors of the solution preview step.
    /// </summary>
    public interface ISolutionViewerAddInHelper
    {
        void HandleInitializeViewModelException(IView view, IAddIn addIn, Exception exception);
    }
}
