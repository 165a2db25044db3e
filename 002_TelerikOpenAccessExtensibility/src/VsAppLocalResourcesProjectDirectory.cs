/*
 * A web directory named by CodeFolderNames.AppLocalResources that reports Kind
 * AppLocalResourcesProjectDirectory; its item handling and path logic come from VsWebDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppLocalResourcesProjectDirectory : VsWebDirectory, IAppLocalResourcesProjectDirectory
    {
        public VsAppLocalResourcesProjectDirectory()
            : base(CodeFolderNames.AppLocalResources)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppLocalResourcesProjectDirectory; }
        }
    }
}
