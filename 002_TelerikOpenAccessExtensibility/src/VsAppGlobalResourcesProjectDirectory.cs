/*
 * A web directory that always takes the CodeFolderNames.AppGlobalResources name and reports Kind
 * AppGlobalResourcesProjectDirectory; item handling is inherited unchanged from VsWebDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppGlobalResourcesProjectDirectory : VsWebDirectory, IAppGlobalResourcesProjectDirectory
    {
        public VsAppGlobalResourcesProjectDirectory() : base(CodeFolderNames.AppGlobalResources)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppGlobalResourcesProjectDirectory; }
        }
    }
}
