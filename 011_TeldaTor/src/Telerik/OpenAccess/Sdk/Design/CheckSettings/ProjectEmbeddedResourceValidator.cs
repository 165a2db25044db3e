/*
 * Validator for the build action of the config file. It is a config check, so
 * ProjectValidator.check warns and stops when the file is missing, and it leaves Description unset
 * and the fix flag at the base default of true.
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
    public class ProjectEmbeddedResourceValidator : ProjectValidator
    {
        private object configProjectItem;
        
        public ProjectEmbeddedResourceValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project) : base("Build action for Config file", logger, checkdel, fixdel, project, true)
        {

        }

        public ProjectEmbeddedResourceValidator()
            : base("Build action for Config file")
        {

        }

        /// <summary>
        /// Untyped holder for a project item; this class only stores it.
        /// </summary>
        public object ConfigProjectItem
        {
            get { return configProjectItem; }
            set { configProjectItem = value; }
        }
    }
}
