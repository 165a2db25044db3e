using System;
using System.IO;
using EnvDTE;

namespace Telerik.VS.Data.Design.CommonHelpers
{
    /// <summary>
    /// Lookups in Visual Studio's solution model: projects, items and their languages.
    /// </summary>
    public static class DteHelper2
    {
        private const string WebSiteProjectKind = "{E24C65DC-7377-472b-9ABA-BC803B73C61A}";
        private const string VBProjectKind = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";

        /// <summary>
        /// The project of the document being edited, or null.
        /// </summary>
        public static Project GetActiveDocumentProject(DTE dte)
        {
            Document document = dte == null ? null : dte.ActiveDocument;
            return document == null || document.ProjectItem == null ? null : document.ProjectItem.ContainingProject;
        }

        public static string GetProjectRootNamespace(Project project)
        {
            return project.Properties.Item("RootNamespace").Value.ToString();
        }

        public static string GetProjectNamespace(Project project)
        {
            return Telerik.OpenAccess.Common.UI.Utils.GetProjectNamespace(project);
        }

        /// <summary>
        /// The language GUID of the project's code model.
        /// </summary>
        public static string GetProjectLanguage(Project project)
        {
            return project.CodeModel.Language;
        }

        /// <summary>
        /// The language name under which project templates are filed.
        /// </summary>
        public static string GetFriendlyProjectLanguage(Project project)
        {
            return string.Equals(project.Kind, VBProjectKind, StringComparison.OrdinalIgnoreCase) ? "VisualBasic" : "CSharp";
        }

        public static string GetDefaultExtension(Project project)
        {
            return string.Equals(project.Kind, VBProjectKind, StringComparison.OrdinalIgnoreCase) ? ".vb" : ".cs";
        }

        public static bool IsWebProject(Project project)
        {
            return string.Equals(project.Kind, WebSiteProjectKind, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The project of the solution with the given name or unique name, also inside solution folders.
        /// </summary>
        public static Project FindProjectByName(DTE dte, string name)
        {
            foreach (Project project in dte.Solution.Projects)
            {
                Project found = FindProjectByName(project, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static Project FindProjectByName(Project project, string name)
        {
            if (project.Name == name || project.UniqueName == name)
            {
                return project;
            }
            if (project.ProjectItems != null && project.Kind == Constants.vsProjectKindSolutionItems)
            {
                foreach (ProjectItem item in project.ProjectItems)
                {
                    Project found = item.SubProject == null ? null : FindProjectByName(item.SubProject, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The item of the given name, looked for in the sub-items too when recursive.
        /// </summary>
        public static ProjectItem FindItemByName(ProjectItems items, string name, bool recursive)
        {
            foreach (ProjectItem item in items)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
                if (recursive && item.ProjectItems != null)
                {
                    ProjectItem found = FindItemByName(item.ProjectItems, name, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The item at a relative path such as "Folder\Sub", one name a level.
        /// </summary>
        public static ProjectItem FindInCollection(ProjectItems items, string relativePath)
        {
            ProjectItem item = null;
            foreach (string name in relativePath.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item = items == null ? null : FindItemByName(items, name, false);
                if (item == null)
                {
                    return null;
                }
                items = item.ProjectItems;
            }
            return item;
        }
    }
}
