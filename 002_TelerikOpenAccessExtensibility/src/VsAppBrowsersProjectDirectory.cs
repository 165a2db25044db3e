/*
 * A web directory whose name is always CodeFolderNames.AppBrowsers and whose Kind reports
 * AppBrowsersProjectDirectory, so callers can tell it apart from other web directories.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppBrowsersProjectDirectory : VsWebDirectory, IAppBrowsersProjectDirectory
    {
        public VsAppBrowsersProjectDirectory()
            : base(CodeFolderNames.AppBrowsers)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppBrowsersProjectDirectory; }
        }
    }
}
