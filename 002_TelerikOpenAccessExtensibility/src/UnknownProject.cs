using System.Diagnostics;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Stands for a project that does not exist yet: only its name and folder are known, its
    /// language and kind are decided when it is created.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class UnknownProject : VsProject
    {
        public UnknownProject(string name, string directory)
            : base(name, FileExtensions.DLL, Language.Unknown, new FrameworkVersion())
        {
            this.FullPath = PathUtility.Instance.Combine(PathUtility.Instance.Combine(directory, name), name);
        }

        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.Unknown; }
        }
    }
}
