/*
 * Declares an internal class whose only member is an empty parameterless constructor, so it holds
 * no state.
 */
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext;
using Microsoft.WizardFramework;
using Microsoft.VisualStudio.TemplateWizard;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    internal class WorkflowController
    {
        public WorkflowController()
        {
            
        }
    }
}
