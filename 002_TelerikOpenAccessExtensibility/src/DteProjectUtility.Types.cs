/*
 * Finds types in a DTE project's build output and, optionally, in its referenced assemblies.
 * GetTypes loads the built assembly from a path made of the project folder, output folder,
 * assembly name and extension, then adds each referenced assembly whose file exists, and keeps the
 * types assignable to T that pass the exclusion flags. GetOpenAccessContextTypes runs that search
 * for OpenAccessContextBase. GetAggregateProjectKindGuids reads the project file itself as XML
 * instead of going through DTE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using EnvDTE;
using VSLangProj;

namespace Telerik.OpenAccess.Extensibility
{
    public static partial class DteProjectUtility
    {
        /// <summary>
        /// The project type GUIDs that the project file lists (a flavoured project names its flavour
        /// before its base kind); empty when the file lists none.
        /// </summary>
        private static string GetAggregateProjectKindGuids(Project project)
        {
            // An unsaved project with an empty FullName, or a missing file, yields empty instead
            // of an exception from XDocument.Load.
            if (string.IsNullOrEmpty(project.FullName) || !File.Exists(project.FullName))
            {
                return string.Empty;
            }

            // Matching on the local name finds the element in any XML namespace; only the first
            // such element is used.
            return XDocument.Load(project.FullName).Descendants().Where(e => e.Name.LocalName == "ProjectTypeGuids").Select(e => e.Value).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The types of the project's built assembly (and, unless excluded, of its referenced
        /// assemblies, the global assembly cache ones only when those are not excluded) that can be
        /// assigned to T and pass the given filters.
        /// </summary>
        public static IList<Type> GetTypes<T>(Project project, bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes,
            bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            List<Assembly> assemblies = new List<Assembly>();
            string output = Path.Combine(Path.GetDirectoryName(project.FullName), GetOutputFolder(project), GetOutputAssemblyName(project) + GetOutputFileExtension(project));
            // An unbuilt project has no output file, so only its references are searched.
            if (File.Exists(output))
            {
                assemblies.Add(Assembly.LoadFrom(output));
            }

            VSProject vsProject = project.Object as VSProject;
            if (!excludeReferencesTypes && vsProject != null)
            {
                foreach (Reference reference in vsProject.References)
                {
                    // References with no path or a missing file are skipped; loading happens
                    // before the cache check, so cache assemblies are still loaded when they are
                    // then excluded.
                    Assembly assembly = !string.IsNullOrEmpty(reference.Path) && File.Exists(reference.Path) ? Assembly.LoadFrom(reference.Path) : null;
                    if (assembly != null && !(excludeGacTypes && assembly.GlobalAssemblyCache))
                    {
                        assemblies.Add(assembly);
                    }
                }
            }

            List<Type> types = new List<Type>();
            // Assembly.GetTypes throws if any type in an assembly cannot be loaded, and that
            // exception reaches the caller.
            foreach (Type type in assemblies.SelectMany(a => a.GetTypes()))
            {
                // IsPublic is false for nested types, so excludePrivateTypes drops every nested
                // type; interfaces count as abstract in reflection, so the abstract filter leaves
                // them to the interface flag.
                if (typeof(T).IsAssignableFrom(type) &&
                    !(excludePrivateTypes && !type.IsPublic) &&
                    !(excludeAbstractTypes && type.IsAbstract && !type.IsInterface) &&
                    !(excludeInterfaceTypes && type.IsInterface) &&
                    !(excludeGenericTypes && type.IsGenericTypeDefinition))
                {
                    types.Add(type);
                }
            }

            return types;
        }

        public static IList<Type> GetOpenAccessContextTypes(Project project, bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes,
            bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes)
        {
            return GetTypes<Telerik.OpenAccess.OpenAccessContextBase>(project, excludeGacTypes, excludeReferencesTypes, excludePrivateTypes,
                excludeAbstractTypes, excludeInterfaceTypes, excludeGenericTypes);
        }
    }
}
