/*
 * Declares a class with only an empty constructor and no state or behavior, so creating it has no
 * effect on the wizard's flow.
 */
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm;
using Telerik.OpenAccess.Sdk.Addin.Model;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    /// <summary>
    /// Handles the basic workflow of the wizard
    /// </summary>
    internal class WorkflowController
    {
        public WorkflowController()
        {
        }
    }
}
