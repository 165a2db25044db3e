// Stands in for the data-access runtime's Visual Studio helper (Telerik.OpenAccess.Tools): the
// paths, names, files, build, checkout and log of a project, read through EnvDTE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;

namespace Telerik.OpenAccess.Tools
{
    public class VisualStudioHelper
    {
        private static readonly VisualStudioHelper instance = new VisualStudioHelper();

        public static VisualStudioHelper Instance
        {
            get { return instance; }
        }

        public string GetProjectName(Project project)
        {
            return project.Name;
        }

        public string GetProjectFullName(Project project)
        {
            return project.FullName;
        }

        public string GetProjectDirectory(Project project)
        {
            return Path.GetDirectoryName(project.FullName);
        }

        /// <summary>The project's web.config if it has one, else its app.config (which may not exist yet).</summary>
        public string GetProjectConfigFile(Project project)
        {
            string web = Path.Combine(this.GetProjectDirectory(project), "web.config");
            return File.Exists(web) ? web : Path.Combine(this.GetProjectDirectory(project), "app.config");
        }

        public string GetProjectDefaultNamespace(Project project)
        {
            return Convert.ToString(project.Properties.Item("DefaultNamespace").Value);
        }

        /// <summary>"VB.NET" for a Visual Basic project, else "C#".</summary>
        public string GetProjectLanguage(Project project)
        {
            bool vb = project.CodeModel != null ? project.CodeModel.Language == CodeModelLanguageConstants.vsCMLanguageVB : project.FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase);
            return vb ? "VB.NET" : "C#";
        }

        public string GetProjectItemFullPath(ProjectItem item)
        {
            return item.get_FileNames(1);
        }

        public IList<string> GetProjectFilesFullPathByExtension(Project project, string extension)
        {
            return this.GetFilesForBackup(project).Where(f => f.EndsWith(extension, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>The full path of every file item of the project, the project file first.</summary>
        public List<string> GetFilesForBackup(Project project)
        {
            List<string> files = new List<string> { project.FullName };
            AddFiles(project.ProjectItems, files);
            return files;
        }

        public List<string> GetFilesRelativePathsForBackup(Project project)
        {
            Uri directory = new Uri(this.GetProjectDirectory(project) + Path.DirectorySeparatorChar);
            return this.GetFilesForBackup(project).Select(f => Uri.UnescapeDataString(directory.MakeRelativeUri(new Uri(f)).ToString()).Replace('/', Path.DirectorySeparatorChar)).ToList();
        }

        /// <summary>The project's output assembly of its active configuration.</summary>
        public string GetProjectOutputFilePath(Project project)
        {
            string outputPath = Convert.ToString(project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value);
            string fileName = Convert.ToString(project.Properties.Item("OutputFileName").Value);
            return Path.Combine(Path.Combine(this.GetProjectDirectory(project), outputPath), fileName);
        }

        public string GetSolutionFullPath(Project project)
        {
            return project.DTE.Solution.FullName;
        }

        public string GetSolutionDirectory(Project project)
        {
            return Path.GetDirectoryName(this.GetSolutionFullPath(project));
        }

        public string GetSolutionName(Project project)
        {
            return Path.GetFileNameWithoutExtension(this.GetSolutionFullPath(project));
        }

        /// <summary>The project file's path relative to the solution's directory.</summary>
        public string GetProjectRelativePath(Project project)
        {
            string directory = this.GetSolutionDirectory(project) + Path.DirectorySeparatorChar;
            return project.FullName.StartsWith(directory, StringComparison.OrdinalIgnoreCase) ? project.FullName.Substring(directory.Length) : project.FullName;
        }

        public void SaveProject(Project project)
        {
            project.Save(project.FullName);
        }

        /// <summary>Builds the project in the active configuration; true when it built without failures.</summary>
        public bool BuildProject(Project project)
        {
            SolutionBuild build = project.DTE.Solution.SolutionBuild;
            build.BuildProject(build.ActiveConfiguration.Name, project.UniqueName, true);
            return build.LastBuildInfo == 0;
        }

        public bool CheckoutProject(Project project)
        {
            return this.CheckoutItem(project, project.FullName);
        }

        /// <summary>Checks the file out of source control when it is under it and not checked out yet.</summary>
        public bool CheckoutItem(Project project, string fileFullPath)
        {
            SourceControl sourceControl = project.DTE.SourceControl;
            if (sourceControl == null || !sourceControl.IsItemUnderSCC(fileFullPath) || sourceControl.IsItemCheckedOut(fileFullPath))
            {
                return true;
            }
            return sourceControl.CheckOutItem(fileFullPath);
        }

        /// <summary>Copies the assembly to the temp folder (replacing an older copy when asked) and gives the copy's path.</summary>
        public string CreateTempDal(string assemblyPath, bool overwrite)
        {
            string directory = Path.Combine(Path.GetTempPath(), "Converter");
            Directory.CreateDirectory(directory);
            string copy = Path.Combine(directory, Path.GetFileName(assemblyPath));
            if (overwrite || !File.Exists(copy))
            {
                File.Copy(assemblyPath, copy, true);
            }
            return copy;
        }

        public void ShowLog(Project project, string logFilePath)
        {
            project.DTE.ItemOperations.OpenFile(logFilePath, Constants.vsViewKindPrimary);
        }

        private static void AddFiles(ProjectItems items, List<string> files)
        {
            if (items == null)
            {
                return;
            }
            foreach (ProjectItem item in items)
            {
                if (item.Kind == Constants.vsProjectItemKindPhysicalFile)
                {
                    files.Add(item.get_FileNames(1));
                }
                AddFiles(item.ProjectItems, files);
            }
        }
    }
}
