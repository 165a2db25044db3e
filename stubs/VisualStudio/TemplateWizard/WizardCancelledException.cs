// Stands in for Microsoft.VisualStudio.TemplateWizard.WizardCancelledException
// (Microsoft.VisualStudio.TemplateWizardInterface.dll): thrown by a wizard to stop the template run.
using System;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public class WizardCancelledException : Exception
    {
        public WizardCancelledException()
        {
        }

        public WizardCancelledException(string message)
            : base(message)
        {
        }

        public WizardCancelledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
