/*
 * Mapping validation step for a project. It is a config check and, unlike the configuration
 * section validators, reports a non-Manual fix provider; MetadataHandler is an untyped slot that
 * this class only stores.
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
    public class ProjectMetadataValidator : ProjectValidator
    {
        private Object metadataHandler;

        public Object MetadataHandler
        {
            get { return metadataHandler; }
            set { metadataHandler = value; }
        }


        public ProjectMetadataValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project) : base("Mapping Validations", logger, checkdel, fixdel, project, true)
        {

            FixByOpenAccess = true;
            Description = "This validator validates project mapping.";

        }

        /// <summary>
        /// Leaves Description null and the fix flag at its default of true.
        /// </summary>
        public ProjectMetadataValidator()
            : base("Mapping Validations")
        {

        }


    }
}
