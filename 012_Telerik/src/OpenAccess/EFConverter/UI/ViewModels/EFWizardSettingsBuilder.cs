/*
 * Fills a WizardSettings object with values read from the Visual Studio project for the Entity
 * Framework conversion wizard. Each Build step overrides a hook of WizardSettingsBuilder.
 * EFWizardViewModel creates the builder with the project and an optional project item, calls
 * BuildWizardSettings and then reads WizardSettings. The candidate files are every .edmx file the
 * project reports, and the preselected file is the entry whose path matches the given project
 * item. Some steps read values set by others: the backup directory needs the project directory and
 * name, and the selected file needs the file list.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;

using EnvDTE;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Tools;

namespace Telerik.OpenAccess.EFConverter.UI.ViewModels {
    /// <summary>
    /// Handles the used settings.
    /// </summary>
    public class EFWizardSettingsBuilder : WizardSettingsBuilder {
        /// <summary>
        /// Null when the whole project is converted, in which case no file is preselected.
        /// </summary>
        private ProjectItem projectItem;
        private Project project;
        /// <summary>
        /// Initializes a new instance of the <see cref="EFWizardSettingsBuilder"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="projectItem">The project item.</param>
        public EFWizardSettingsBuilder(Project project, ProjectItem projectItem) {
            this.project = project;
            this.projectItem = projectItem;
            // Created here so that every Build step writes into the same instance the caller later
            // reads through WizardSettings.
            WizardSettings = new WizardSettings();
        }

        protected override void BuildSolutionDirectory() {
            WizardSettings.SolutionDirectory = VisualStudioHelper.Instance.GetSolutionDirectory(project);
        }

        /// <summary>
        /// Builds the namespace.
        /// </summary>
        protected override void BuildNamespace() {
            WizardSettings.Namespace = VisualStudioHelper.Instance.GetProjectDefaultNamespace(project);
        }

        /// <summary>
        /// Builds the name of the project.
        /// </summary>
        protected override void BuildProjectName() {
            WizardSettings.ProjectName = VisualStudioHelper.Instance.GetProjectName(project);
        }

        /// <summary>
        /// Builds the target language.
        /// </summary>
        protected override void BuildProjectLanguage() {
            WizardSettings.ProjectLanguage = VisualStudioHelper.Instance.GetProjectLanguage(project);
        }

        /// <summary>
        /// Builds the directory of the project.
        /// </summary>
        protected override void BuildProjectDirectory() {
            WizardSettings.ProjectDirectory = VisualStudioHelper.Instance.GetProjectDirectory(project);
        }

        /// <summary>
        /// Builds the backup directory.
        /// </summary>
        protected override void BuildBackupDirectory() {
            // Needs ProjectDirectory and ProjectName to be set first. For example, directory
            // C:\Work\Shop and name Shop give C:\Work\Shop\Shop_Backup.
            WizardSettings.BackupDirectory = Path.Combine(WizardSettings.ProjectDirectory, WizardSettings.ProjectName + "_Backup");
        }
        
        protected override void BuildFilesForConversion() {
            foreach(var i in BuildEFUpdateItems()) {
                WizardSettings.FilesForConversion.Add(i);
            }
        }

        protected override void BuildShowBrowseForFolderDialog() {
            // Copies the inherited showBrowseForFolderDialog value into the settings unchanged.
            WizardSettings.ShowBrowseForFolderDialog = showBrowseForFolderDialog;
        }
        

        /// <summary>
        /// Builds the file for conversion.
        /// </summary>
        protected override void BuildSelectedFileForConversion() {
            if(projectItem == null) {
                WizardSettings.SelectedFileForConversion = null;
                return;
            }

            var fileFullPath = VisualStudioHelper.Instance.GetProjectItemFullPath(projectItem);

            // Matches by exact full path against FilesForConversion, so it must run after
            // BuildFilesForConversion. If the item is not one of the listed .edmx files, the
            // result is null. Two entries with the same path would make SingleOrDefault throw.
            WizardSettings.SelectedFileForConversion = WizardSettings.FilesForConversion.SingleOrDefault(f => f.FullPath == fileFullPath);
        }

        protected virtual IEnumerable<UpdateItem> BuildEFUpdateItems() {
            var items = new List<UpdateItem>();

            var efmxFiles = VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(project, ".edmx");
            var projectDirectory = VisualStudioHelper.Instance.GetProjectDirectory(project);
            foreach(var file in efmxFiles) {
                // Each .edmx path becomes one item with no further checks, unlike the LINQ to SQL
                // builder, which skips files that fail to load.
                var updateItem = new UpdateItem() { FullPath = file, FileName = GetUpdateItemFileName(file) };

                items.Add(updateItem);
            }

            return items;
        }
    }
}
