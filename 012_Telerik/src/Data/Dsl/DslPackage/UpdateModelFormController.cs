namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using EnvDTE;
    using Telerik.OpenAccess.Sdk.Design.Core;
    using Telerik.OpenAccess.Tools;
    using Telerik.OpenAccess.Tools.MappingMigration;

    /// <summary>
    /// Converts a classic project to a domain model: builds the migration tree for the project,
    /// shows it in the upgrade view, and on OK updates the items left checked and shows the log.
    /// </summary>
    internal class UpdateModelFormController
    {
        private readonly Project project;

        public UpdateModelFormController(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            this.project = project;
        }

        public void ShuwUpgradeProjectView()
        {
            UpdateContext context = new UpdateContext();
            SolutionItem solutionItem = new SolutionItem(context);
            solutionItem.ChildItems.Add(this.CreateProjectItem(context));

            using (UpdateModelForm form = new UpdateModelForm(solutionItem.ChildItems))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            solutionItem.Update();

            string logFilePath = Path.Combine(VisualStudioHelper.Instance.GetProjectDirectory(this.project), UpdateContext.LogFileName);
            context.LoggerService.SaveLog(logFilePath);
            VisualStudioHelper.Instance.ShowLog(this.project, logFilePath);
        }

        /// <summary>
        /// A project whose classes the reverse mapping made lists its reversemapping.config and
        /// becomes a .rlinq model; any other classic project is forward mapped and gets a fluent mapping.
        /// </summary>
        private Telerik.OpenAccess.Tools.MappingMigration.ProjectItem CreateProjectItem(UpdateContext context)
        {
            foreach (EnvDTE.ProjectItem item in this.project.ProjectItems)
            {
                if (item.Name == AddinDefs.ReverseEngineeringConfigFilename)
                {
                    return new ReverseMappedProjectItem(context, this.project);
                }
            }
            return new ForwardMappedProjectItem(context, this.project);
        }
    }
}
