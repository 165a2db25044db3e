namespace Telerik.VS.Data.Design
{
    using System.Collections.Generic;
    using Microsoft.VisualStudio.TemplateWizard;

    /// <summary>
    /// This is the MultiProjectTemplateWizard class. It handles replacing
    /// safe project name.
    /// </summary>
    public class MultiProjectTemplateWizard : MultiProjectTemplateWizardBase
    {
        protected override void RunStartedAction(Dictionary<string, string> replacementsDictionary)
        {
            // The child project wizards read this name from GlobalDictionary, so every project in
            // the template shares the root project's safe name.
            GlobalDictionary[SafeProjectName] = replacementsDictionary[MultiProjectTemplateWizardBase.SafeProjectName];
        }
    }
}
