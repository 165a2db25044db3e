using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// Builds the namespace that a new model is generated into.
    /// </summary>
    public static class ModelNamespaceUtils
    {
        /// <summary>
        /// The project's default namespace; empty without a project.
        /// </summary>
        public static string GetDefaultNamespace(Project project)
        {
            return project == null ? string.Empty : Telerik.OpenAccess.Common.UI.Utils.GetProjectNamespace(project);
        }

        /// <summary>
        /// The input with the characters that no identifier may hold taken out, or the fallback
        /// when that still is no valid namespace for the project's language.
        /// </summary>
        public static string ConstructValidModelNamespace(string input, string fallback, Project project, VisualStudioProjectSystem projectType)
        {
            string candidate = new string(input.Where(c => char.IsLetterOrDigit(c) || c == '_' || c == '.').ToArray());
            if (candidate.Length > 0 && char.IsDigit(candidate[0]))
            {
                candidate = "_" + candidate;
            }
            return candidate.Length > 0 && Telerik.OpenAccess.Common.UI.Utils.IsValidNamespace(candidate, project, projectType) ? candidate : fallback;
        }

        /// <summary>
        /// The namespace, with a number appended when it is among the unavailable ones.
        /// </summary>
        public static string ConstructUniqueNamespace(string modelNamespace, Dictionary<string, int> unavailableNamespaces, Project project, VisualStudioProjectSystem projectType)
        {
            if (unavailableNamespaces == null || !unavailableNamespaces.ContainsKey(modelNamespace))
            {
                return modelNamespace;
            }
            int counter = 1;
            while (unavailableNamespaces.ContainsKey(modelNamespace + counter))
            {
                counter++;
            }
            return modelNamespace + counter;
        }
    }
}
