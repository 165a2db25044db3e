/*
 * A web directory named by CodeFolderNames.AppThemes that reports Kind AppThemesProjectDirectory.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsAppThemesProjectDirectory : VsWebDirectory, IAppThemesProjectDirectory
    {
        public  VsAppThemesProjectDirectory() : base(CodeFolderNames.AppThemes)
        {
        }

        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.AppThemesProjectDirectory; }
        }

        /// <summary>
        /// Passes the item straight to VsWebDirectory, so adding to this folder follows exactly the
        /// same checks and attachment rules as adding to any other web directory.
        /// </summary>
        public override void AddProjectItem(IProjectItem projectItem)
        {
            base.AddProjectItem(projectItem);
        }
    }
}
