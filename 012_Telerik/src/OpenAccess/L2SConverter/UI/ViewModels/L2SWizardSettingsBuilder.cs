/*
 * Fills a WizardSettings object from the Visual Studio project for the LINQ to SQL conversion
 * wizard, overriding the Build hooks of WizardSettingsBuilder. The candidate files are the
 * project's .dbml files that DbmlMetadataWorker can load. Each candidate also carries a sorted
 * list of its tables, with tables that lack a primary key marked as views. The preselected file is
 * the candidate whose path matches the given project item. Steps depend on earlier ones: the
 * backup directory reads the project directory and name, and the selected file reads the candidate
 * list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using EnvDTE;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine.Dbml;
using Telerik.OpenAccess.L2SConverter.UI.Collections;
using Telerik.OpenAccess.L2SConverter.Engine;
using Telerik.OpenAccess.Tools;
namespace Telerik.OpenAccess.L2SConverter.UI.ViewModels {
    /// <summary>
    /// Handles the used settings.
    /// </summary>
    public class L2SWizardSettingsBuilder : WizardSettingsBuilder {
        /// <summary>
        /// Null when the whole project is converted, which leaves SelectedFileForConversion null.
        /// </summary>
        private ProjectItem projectItem;
        private Project project;
        /// <summary>
        /// Initializes a new instance of the <see cref="L2SWizardSettingsBuilder"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="projectItem">The project item.</param>
        public L2SWizardSettingsBuilder(Project project, ProjectItem projectItem) {
            this.project = project;
            this.projectItem = projectItem;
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
            foreach(var i in BuildL2SUpdateItems()) {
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

            // Matches by exact full path, so it must run after BuildFilesForConversion. A .dbml
            // that failed to load is not in the list, so selecting it yields null. Duplicate paths
            // would make SingleOrDefault throw.
            WizardSettings.SelectedFileForConversion = WizardSettings.FilesForConversion.SingleOrDefault(f => f.FullPath == fileFullPath);
        }

        protected virtual List<UpdateItem> BuildL2SUpdateItems() {
            var items = new List<UpdateItem>();

            var dbmlFiles = VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(project, ".dbml");
            var projectDirectory = VisualStudioHelper.Instance.GetProjectDirectory(project);
            foreach(var file in dbmlFiles) {
                // A null result means the file could not be read as DBML. The file is then skipped
                // rather than failing the whole wizard setup.
                var dbmlMetadaWorker = DbmlMetadataWorker.TryLoadDbml(file);
                if (dbmlMetadaWorker == null) 
                    continue;

                // An L2SUpdateItem is used instead of a plain UpdateItem so the table list can be
                // attached to it.
                var updateItem = new L2SUpdateItem() { FullPath = file, FileName = GetUpdateItemFileName(file) };

                // Reuses the already loaded worker, so the file is not parsed a second time.
                updateItem.Tables = BuildSchemaViews(updateItem.FullPath, dbmlMetadaWorker);

                items.Add(updateItem);
            }

            return items;
        }

        protected virtual List<SchemaViewEntity> BuildSchemaViews(string itemFullPath, DbmlMetadataWorker metadataWorker) {
            List<SchemaViewEntity> l = new List<SchemaViewEntity>();
            foreach(var item in metadataWorker.Tables) {
                var tableName = item.Name;
                // A table with an empty name falls back to its class name. If both are missing,
                // the entry is created with a null or empty name.
                if (string.IsNullOrEmpty(tableName) && item.Class != null)
                    tableName = item.Class.Name;

                // Every entry starts with false as its first constructor argument, so all tables
                // begin in the same state.
                var selectionViewItem = new SchemaViewEntity(false, tableName);
                // A table without a primary key is treated as a view by default.
                selectionViewItem.IsView = !metadataWorker.TableContainsPrimaryKey(item);

                l.Add(selectionViewItem);
            }

            // The list is sorted by SchemaViewComparer before it is returned, so the order does
            // not depend on the order of tables in the file.
            l.Sort(new SchemaViewComparer());
            return l;
        }
    }
}
