/*
 * A web directory built with the CodeFolderNames.Bin name whose Kind is BinProjectDirectory; all
 * other behaviour is inherited.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsBinProjectDirectory : VsWebDirectory, IBinProjectDirectory
    {
        public VsBinProjectDirectory() : base(CodeFolderNames.Bin)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.BinProjectDirectory; }
        }
    }
}
