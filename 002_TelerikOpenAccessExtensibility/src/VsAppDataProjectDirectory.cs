/*
 * A web directory built with the CodeFolderNames.AppData name whose Kind is
 * AppDataProjectDirectory; everything else is inherited from VsWebDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppDataProjectDirectory : VsWebDirectory, IAppDataProjectDirectory
    {
        public VsAppDataProjectDirectory() : base(CodeFolderNames.AppData)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppDataProjectDirectory; }
        }
    }
}
