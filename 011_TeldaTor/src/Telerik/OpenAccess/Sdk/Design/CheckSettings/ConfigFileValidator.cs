/*
 * Declares a project validator for the <openaccess> configuration section. It passes true as the
 * base constructor's last argument, so ProjectValidator.check first requires the config file to
 * exist, and it reports its fix as Manual; the actual check and fix run through the delegates
 * handed to the base.
 */
using System.Collections;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public class ConfigFileValidator : ProjectValidator
    {
        private readonly Hashtable nodeMap = new Hashtable();
        public Hashtable NodeMap
        {
            get
            {
                // The first read on an empty table adds four keys, each mapped to null, so callers
                // can look those keys up before any value is assigned.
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

        public ConfigFileValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project) : base("<openaccess> section", logger, checkdel, fixdel, project, true)
        {
            Description = "This validator checks whether the openaccess section is valid.";
            FixByOpenAccess = false;
        }

        public ConfigFileValidator()
            : base("<openaccess> section")
        {
            
        }
    }
}
