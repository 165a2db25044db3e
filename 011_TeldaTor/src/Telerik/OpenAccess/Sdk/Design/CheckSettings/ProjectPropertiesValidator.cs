/*
 * Checks project property values. It calls the base constructor without the config flag, so
 * IsConfigCheck stays false and check goes straight to the delegate.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public class ProjectPropertiesValidator : ProjectValidator
    {
        public ProjectPropertiesValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project)
            : base("Project Properties", logger, checkdel, fixdel, project)
        {
            Description = "This validator validates value of project properties.";
            this.FixByOpenAccess = false;
        }

        /// <summary>
        /// Also sets Description but keeps the fix flag at true, so FixProvider differs from the
        /// full constructor.
        /// </summary>
        public ProjectPropertiesValidator()
            : base("Project Properties")
        {
            Description = "This validator validates value of project properties.";
        }
    }
}
