/*
 * Project validator for the assembly references, named by the shared static title. It passes false
 * as the last base argument, so ProjectValidator.check skips the config-file existence test and
 * goes straight to the check delegate.
 */
using System;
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
    public class OAReferenceValidator : ProjectValidator
    {
        static String validatorTitle = "Telerik.OpenAccess assembly References";

        public OAReferenceValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project)
            : base(OAReferenceValidator.validatorTitle, logger, checkdel, fixdel, project, false)
        {
            Description = "This validator checks whether the Telerik.OpenAccess specific assembly references are valid.";
        }

        public OAReferenceValidator()
            : base(OAReferenceValidator.validatorTitle)
        {

        }

    }

}
