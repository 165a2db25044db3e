namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using EnvDTE;

    /// <summary>
    /// Upgrades a project made with an older version: its references to the data-access
    /// assemblies are brought up to date and the upgrade log is shown.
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
            Telerik.OpenAccess.Tools.MappingMigration.Utils.UpdateAssemblyReferences(this.project);
        }
    }
}
