using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;

namespace Telerik.OpenAccess.Extensibility
{
    using System;
    using Microsoft.VisualStudio.Shell.Interop;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Contains helper methods that operate with objects directly from Dte object model or indirectly from Dte object model
    /// (i.e. utility methods that interoperate with Visual Studio be means of EnvDTE assembly).
    /// </summary>
    /// 
    public static class DteSolutionUtility
    {
        /// <summary>
        /// Finds the project with a given unique name in the context of the currently 
        /// active DTE instance running in the current process.
        /// </summary>
        /// <param name="uniqueName">The project unique name (combination of project name and path from solution to project).</param>
        /// <returns>If the project with the given unique name is found in the solution the corresponding project instance
        /// is returned, otherwise the return value is null.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the DTE service is not available.</exception>
        /// 
        public static Project FindProject(string uniqueName)
        {
            // Package.GetGlobalService returns null outside a running Visual Studio shell, and the
            // "as" cast also yields null if the service is not a DTE, so both cases end in the
            // exception below.
            var dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte == null)
            {
                throw new InvalidOperationException("DTE service not available.");
            }

            // Delegates to the solution overload, so the search rules are the same whether the
            // caller has a DTE or only a solution.
            return FindProject(dte.Solution, uniqueName);
        }

        /// <summary>
        /// Finds the project with a given unique name in the context of the specified solution.
        /// </summary>
        /// <param name="solution">The solution in the context of which to find a project with the given unique name.</param>
        /// <param name="uniqueName">The project unique name (combination of project name and path from solution to project).</param>
        /// <returns>If the project with the given unique name is found in the solution the corresponding project instance
        /// is returned, otherwise the return value is null.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="solution"/> parameter is null.</exception>
        public static Project FindProject(Solution solution, string uniqueName)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            // A null Projects collection is treated as "not found" rather than an error, matching
            // the documented null return.
            if (solution.Projects == null)
            {
                return null;
            }

            foreach (Project p in solution.Projects)
            {
                // Top-level entries are compared first, so a solution folder whose unique name
                // matches is returned before anything nested inside it is searched.
                if (p.UniqueName == uniqueName) // matches solution folder or project at 0-level deep in the solution
                {
                    return p;
                }

                // check all projects nested in the solution folders
                Project foundProject = DteSolutionUtility.FindProject(p.ProjectItems, uniqueName);
                if (foundProject != null)
                {
                    return foundProject;
                }
            }

            return null;
        }

        /// <summary>
        /// Recursively tries to find a project between the sub projects of the given project items.
        /// </summary>
        /// <param name="projectItems">The project item to search between.</param>
        /// <param name="uniqueName">The unique name of the project to find.</param>
        /// <returns>The found project in case a project with the given unique name could be found,
        /// otherwise the returned object will be null.</returns>
        internal static Project FindProject(ProjectItems projectItems, string uniqueName)
        {
            if (projectItems == null)
            {
                return null;
            }

            foreach (ProjectItem projectItem in projectItems)
            {
                // Only items that wrap a nested project are searched further; plain files and
                // folders inside a project never hold sub projects for this search.
                if (projectItem.SubProject == null)
                {
                    continue;
                }

                // check if the current sub project is the one we search for
                if (projectItem.SubProject.UniqueName == uniqueName)
                {
                    return projectItem.SubProject;
                }

                // else try to recursively find the project in the sub projects 
                // of the current sub project
                var result = DteSolutionUtility.FindProject(projectItem.SubProject.ProjectItems, uniqueName);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a dictionary filled with all projects (including projects in solution folders) in the solution. The key in the dictionary
        /// is the project unique name and the value is the project itself.
        /// </summary>
        /// <param name="solution">The solution whose projects are collected.</param>
        /// <returns>A dictionary with all projects in the solution, or null if the solution
        /// has no projects collection.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="solution"/> parameter is null.</exception>
        public static Dictionary<string, Project> GetAllProjects(Solution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            // Returns null rather than an empty dictionary here, so callers must check for null
            // before enumerating.
            if (solution.Projects == null)
            {
                return null;
            }

            Dictionary<string, Project> allProjects = new Dictionary<string, Project>();
            foreach (Project p in solution.Projects)
            {
                if (p != null)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so two projects
                    // with the same unique name make the whole call fail.
                    allProjects.Add(p.UniqueName, p);
                    DteSolutionUtility.PopulateSubProjects(allProjects, p.ProjectItems);
                }
            }

            return allProjects;
        }

        /// <summary>
        /// Recursively populates a dictionary filled with all the child projects in the hierarchy 
        /// of the given project items.
        /// </summary>
        /// <param name="allProjects">The dictionary that will be filled with child projects.</param>
        /// <param name="projectItems">The project item to search for child projects in its tree.</param>
        internal static void PopulateSubProjects(Dictionary<string, Project> allProjects, ProjectItems projectItems)
        {
            if (projectItems == null)
            {
                return;
            }

            foreach (ProjectItem projectItem in projectItems)
            {
                if (projectItem.SubProject == null)
                {
                    continue;
                }

                Project subProject = projectItem.SubProject;
                // Same duplicate-key rule as the top level: a repeated unique name anywhere in the
                // tree throws instead of overwriting.
                allProjects.Add(subProject.UniqueName, subProject);
                DteSolutionUtility.PopulateSubProjects(allProjects, subProject.ProjectItems);
            }
        }

        /// <summary>
        /// Ensures that the solution is saved to its file location by invoking Solution.SaveAs if the IsSaved
        /// property of the solution return false.
        /// </summary>
        /// <param name="solution">The solution instance to save.</param>
        public static void SafeSave(Solution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            // Saves only when there are unsaved changes, so repeated calls on an unchanged
            // solution do no file work.
            if (!solution.Saved)
            {
                // Saving to the solution's own FullName keeps the current file location instead of
                // prompting for a new one.
                solution.SaveAs(solution.FullName);
            }
        }

        /// <summary>
        /// Adds a new project to a given solution based on a given project template with name,
        /// project root path and project language.
        /// </summary>
        /// <param name="solution">The solution to add to.</param>
        /// <param name="templateName">The project template full path or just the script name.</param>
        /// <param name="projectName">The added project name.</param>
        /// <param name="projectRootPath">The added project root path.</param>
        /// <param name="projectLanguage">The added project language (used to resolve the template folder name).</param>
        /// <param name="frameworkVersion">The target framework version of the added project.</param>
        /// <returns>An instance of a project that is created from the specified project template and
        /// is a part of a given solution.</returns>
        public static Project AddProject(
            Solution solution,
            string templateName,
            string projectName,
            string projectRootPath,
            Language projectLanguage,
            FrameworkVersion frameworkVersion)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            if (string.IsNullOrEmpty(templateName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "templateName");
            }

            if (string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "projectName");
            }

            if (string.IsNullOrEmpty(projectRootPath))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "projectRootPath");
            }

            string localTemplateName = null;

            // A rooted path is passed to AddFromTemplate as given, skipping the folder-name lookup
            // below.
            if (PathUtility.Instance.IsPathRooted(templateName))
            {
                localTemplateName = templateName;
            }
            else
            {
                /* 
                 * The template name is either a category folder name and a script file name separated 
                 * by the directory separator, e.g. CSharp\ScriptName.vstemplate, or a simple script file 
                 * name, in which case the template folder name is resolved from the given project language.
                 */

                // resolve template and template folder name
                string localProjectTemplateName = null;
                string localProjectTemplateFolderName = null;

                // Only the first separator is used, so any later separators stay in the template
                // name part.
                int separatorPos = templateName.IndexOf(PathUtility.Instance.DirectorySeparatorChar);

                // we have something like CSharp\some thing, so split it into its two parts
                if (separatorPos > 0 && separatorPos < templateName.Length - 2)
                {
                    localProjectTemplateName = templateName.Substring(separatorPos + 1);
                    localProjectTemplateFolderName = templateName.Substring(0, separatorPos);
                }
                else /* we have something that doesn't contain file separator, meaning that is a simple file name */
                {
                    // set the sucesively determined template name 
                    localProjectTemplateName = templateName;

                    // resolve the template folder name from the specified language
                    if (RegisterContainer.ProjectLanguageToTemplateFolderName != null)
                    {
                        try
                        {
                            // GetItem failing for an unregistered language is turned into an
                            // InvalidOperationException that names the language.
                            localProjectTemplateFolderName = RegisterContainer.ProjectLanguageToTemplateFolderName.GetItem(projectLanguage);
                        }
                        catch /* fallback if the given key doesn't exist */
                        {
                            throw new InvalidOperationException(string.Format(
                                "There is no template folder name registered for project with language '{0}'. The project cannot be added to the solution.",
                                projectLanguage.ToString()));
                        }
                    }
                }

                // 'normalize' by trying to convert to an absolute file path
                localTemplateName = ((Solution2)solution).GetProjectTemplate(localProjectTemplateName, localProjectTemplateFolderName);
            }

            // the parameter is of the form: 'filepath|$targetframeworkversion$=version'
            solution.AddFromTemplate(localTemplateName + "|$targetframeworkversion$=" + frameworkVersion, projectRootPath, projectName, false);

            // find the project via its name; project name should be unique in the solution
            Project addedProject = null;
            // AddFromTemplate's return value is not used; the project is found again by name. Only
            // top-level projects are searched, so the new project is expected at the solution
            // root.
            foreach (Project p in solution.Projects)
            {
                // Name is matched either exactly or without its extension, so a Name that carries
                // a file extension still matches projectName.
                if ((p.Name == projectName)
                    || (PathUtility.Instance.GetFileNameWithoutExtension(p.Name) == projectName))
                {
                    addedProject = p;
                    break;
                }
            }

            if (addedProject == null)
            {
                // Thrown when no top-level project name matches after the add, since the template
                // call returned no project.
                throw new InvalidOperationException("Cannot find the already added project in the solution project's collection.");
            }

            return addedProject;
        }
    }
}
