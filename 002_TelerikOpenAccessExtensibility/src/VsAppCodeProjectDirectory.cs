/*
 * A web directory that is fixed to the CodeFolderNames.AppCode name and reports Kind
 * AppCodeProjectDirectory; all other behaviour comes from VsWebDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
   public class VsAppCodeProjectDirectory : VsWebDirectory, IAppCodeProjectDirectory
    {
           public VsAppCodeProjectDirectory()
            : base(CodeFolderNames.AppCode)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppCodeProjectDirectory; }
        }
    }
}
