/*
 * Validator for the <connections> configuration section. It is a config check, so a missing config
 * file yields a warning before the check delegate runs, and its fix is reported as Manual.
 */
using System.Collections;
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
    public class ProjectConfigConnectionValidator : ProjectValidator
    {
        private Hashtable nodeMap = new Hashtable();
        public Hashtable NodeMap
        {
            get
            {
                // The first read on an empty table adds four keys, each mapped to null, so lookups
                // of those keys succeed before any value is assigned.
                if (nodeMap.Count == 0)
                {
                    nodeMap.Add("databasename", null);
                    nodeMap.Add("servername", null);
                    nodeMap.Add("integratedSecurity", null);
                    nodeMap.Add("backendconfigurationname", null);
                }

                return this.nodeMap;
            }
        }

        public ProjectConfigConnectionValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project)
            : base("<connections> section", logger, checkdel, fixdel, project, true)
        {
            Description = "This validator checks whether the config connection section is valid.";
            FixByOpenAccess = false;
        }

        public ProjectConfigConnectionValidator()
            : base("<connections> section")
        {

        }
    }
}
