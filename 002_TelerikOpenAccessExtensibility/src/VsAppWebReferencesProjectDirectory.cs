/*
 * A web directory fixed to the CodeFolderNames.AppWebReferences name that reports Kind
 * AppWebReferencesProjectDirectory; it adds nothing else to VsWebDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppWebReferencesProjectDirectory : VsWebDirectory, IAppWebReferencesProjectDirectory
    {
        public VsAppWebReferencesProjectDirectory() : base(CodeFolderNames.AppWebReferences)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppWebReferencesProjectDirectory; }
        }
    }
}
