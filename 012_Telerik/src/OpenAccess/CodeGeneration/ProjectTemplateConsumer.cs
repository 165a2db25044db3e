/*
 * Copies a set of template files into a folder and adds each written file to an EnvDTE project.
 * SetTemplatePackage walks the files in order. For each file it resolves the target path, which
 * also creates missing folders. When the file already exists it asks the user through a conflict
 * dialog, then hands the file to HandleTemplateFile to check out, write and add. The path, dialog
 * and write steps are virtual so subclasses can replace them.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using EnvDTE;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Common.UI.Views;
    using Telerik.OpenAccess.Tools;
    using Window = System.Windows.Window;

    /// <summary>
    /// Consumer which is aggregated by a project and provides methods for manipulating project items.
    /// </summary>
    public partial class ProjectTemplateConsumer : ITemplateConsumer
    {
        /// <summary>
        /// Guaranteed non-null by the constructor. Every written file is checked out against it and
        /// added to its ProjectItems.
        /// </summary>
        private readonly Project project;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTemplateConsumer"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        public ProjectTemplateConsumer(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            this.project = project;
        }

        /// <summary>
        /// Sets the template package.
        /// </summary>
        /// <param name="templatePackage">The template package.</param>
        /// <param name="destinationFolder">The destination folder.</param>
        public void SetTemplatePackage(IEnumerable<TemplateFile> templatePackage, string destinationFolder)
        {
            if (templatePackage == null)
            {
                throw new ArgumentNullException("templatePackage");
            }

            if (destinationFolder == null)
            {
                throw new ArgumentNullException("destinationFolder");
            }

            // A destination made only of whitespace is rejected here, before any file is touched.
            if (String.Equals(destinationFolder.Trim(), String.Empty))
            {
                throw new ArgumentException("destinationFolder");
            }

            // These flags carry over between loop iterations. For example, with three files where
            // the first two exist, answering the first dialog with do-for-all set and replace
            // cleared skips both existing files without a second dialog, and only the new third
            // file is written.
            bool doForAllConflicts = false;
            bool replaceConfirmed = false;
            foreach (var templateFile in templatePackage)
            {
                // The target folder is created here even when the file later turns out to be
                // skipped.
                string fileFullPath = this.GetFileFullPath(destinationFolder, templateFile);

                if (!doForAllConflicts && PathUtility.Instance.ExistsFile(fileFullPath))
                {
                    var fileConflictViewModel = GetFileConflictViewModel();
                    fileConflictViewModel.FilePath = fileFullPath;
                    this.SetActiveWindow(fileConflictViewModel);
                    // Cancelling or closing the dialog returns at once. The remaining files are
                    // not processed, and files already written stay in the project.
                    bool? dialogResult = fileConflictViewModel.View.ShowDialog();
                    // The condition is true only when the dialog result is exactly true.
                    if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                    {
                        doForAllConflicts = fileConflictViewModel.DoForAllConflicts;
                        replaceConfirmed = fileConflictViewModel.ReplaceConfirmed;
                    }
                    else
                    {
                        return;
                    }

                    fileConflictViewModel.View.Close();
                }

                // A file that did not exist is always written. An existing one is written only if
                // the latest answer confirmed replacement.
                if (!PathUtility.Instance.ExistsFile(fileFullPath) || replaceConfirmed)
                {
                    this.HandleTemplateFile(templateFile, fileFullPath);
                }
            }
        }

        /// <summary>
        /// Handles the template file.
        /// </summary>
        /// <param name="templateFile">The template file.</param>
        /// <param name="fileFullPath">The file full path.</param>
        protected virtual void HandleTemplateFile(TemplateFile templateFile, string fileFullPath)
        {
            if (templateFile == null)
            {
                throw new ArgumentNullException("templateFile");
            }

            if (String.IsNullOrEmpty(fileFullPath))
            {
                throw new ArgumentNullException("fileFullPath");
            }
			
// The target is checked out before either branch writes to it.
VisualStudioHelper.Instance.CheckoutItem(this.project, fileFullPath);

            // EndsWith here is case-sensitive, so a name ending in ".TT" takes the plain-file
            // branch.
            if (templateFile.Name.EndsWith(".tt"))
            {
                // The file is added to the project while it holds this minimal valid template.
                // CustomTool is cleared before the real content replaces it, so the real template
                // is never present when the file is added.
                File.WriteAllText(fileFullPath, "<#@ template  debug=\"true\" hostSpecific=\"true\" #>\r\n<#@ output extension=\".cs\" #>\r\n<#@ Assembly Name=\"System.Core\" #>\r\n<#@ Assembly Name=\"System.Windows.Forms\" #>\r\n<#@ import namespace=\"System\" #>\r\n<#\r\n\t// This is temporary content in order to be a valid T4 for the default Custom Tool which is set for each new template file in the project.\r\n#>\r\n");
                ProjectItem projectItem = this.project.ProjectItems.AddFromFile(fileFullPath);
                projectItem.Properties.Item("CustomTool").Value = string.Empty;

                // append is false, so the placeholder is overwritten rather than extended.
                using (StreamWriter sw = new StreamWriter(fileFullPath, false))
                {
                    sw.Write(templateFile.Content);
                }
            }
            else
            {
                File.WriteAllText(fileFullPath, templateFile.Content);
                this.project.ProjectItems.AddFromFile(fileFullPath);
            }
        }

        /// <summary>
        /// Gets the file conflict view model.
        /// </summary>
        /// <returns>returns a GenerateFileConflictViewModel</returns>
        protected virtual GenerateFileConflictViewModel GetFileConflictViewModel()
        {
            // A new dialog is built for every conflict, so no state from earlier answers appears
            // in it.
            GenerateFileConflictViewModel viewModel =
                new GenerateFileConflictViewModel(
                new GenerateFileConflictView(), "Copy and Replace", "Replace the file in the solution with the file you are copying.",
                "Do not Copy", "Leave the file in the solution unchanged.");

            return viewModel;
        }

        /// <summary>
        /// Gets the file full path.
        /// </summary>
        /// <param name="destinationFolder">The destination folder.</param>
        /// <param name="templateFile">The template file.</param>
        /// <returns>returns the file's path</returns>
        protected virtual string GetFileFullPath(string destinationFolder, TemplateFile templateFile)
        {
            if (templateFile == null)
            {
                throw new ArgumentNullException("templateFile");
            }

            if (String.IsNullOrEmpty(destinationFolder))
            {
                throw new ArgumentNullException("destinationFolder");
            }

            // templateFile.Location is joined under destinationFolder and then Name under that.
            // For example, destination Templates, location Sub and name a.tt give a.tt inside
            // Templates/Sub.
            string fileLocation = PathUtility.Instance.Combine(destinationFolder, templateFile.Location);
            if (!PathUtility.Instance.ExistsDirectory(fileLocation))
            {
                PathUtility.Instance.CreateDirectory(fileLocation);
            }

            string fileFullPath = PathUtility.Instance.Combine(fileLocation, templateFile.Name);
           
            return fileFullPath;
        }

        private void SetActiveWindow(GenerateFileConflictViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            if (Application.Current != null)
            {
                // SingleOrDefault throws if more than one window reports IsActive. With no active
                // window the main window becomes owner, and without a WPF Application no owner is
                // set.
                Window activeWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(w => w.IsActive);
                if (activeWindow != null)
                {
                    viewModel.View.Owner = activeWindow;
                }
                else
                {
                    viewModel.View.Owner = Application.Current.MainWindow;
                }
            }
        }
    }
}
