using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using VSLangProj;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using Microsoft.VisualStudio.Shell.Design;
using System.Reflection;
using Telerik.OpenAccess;
using Microsoft.VisualStudio;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// Finds the context class generated for a new model by looking among the types visible to the
    /// active project.
    /// </summary>
    class ContextResolver
    {

        private string modelName;
        private Project activeProject;
        private IServiceProvider serviceProvider;

        internal ContextResolver(string modelName, Project activeProject, IServiceProvider serviceProvider)
        {
            this.modelName = modelName;
            this.activeProject = activeProject;
            this.serviceProvider = serviceProvider;
        }

        internal Type RetrieveContext()
        {
            ITypeDiscoveryService discoveryService = GetTypeDiscoveryService(this.activeProject);

            IEnumerable<Type> candidateTypes = GetCandidateTypes(discoveryService);

            //Find the types with the same name as our new model
            return candidateTypes.FirstOrDefault(c => c.Name == this.modelName);
        }

        private ITypeDiscoveryService GetTypeDiscoveryService(Project project)
        {
            DynamicTypeService dynamicTypeService = serviceProvider.GetService(typeof(DynamicTypeService)) as DynamicTypeService;
            if (dynamicTypeService == null)
            {
                // Without the dynamic type service a null discovery service is returned, which
                // GetCandidateTypes treats as no candidates.
                return null;
            }
            IVsHierarchy hierarchy = GetVsHierarchy(project);
            return dynamicTypeService.GetTypeDiscoveryService(hierarchy);
        }

        private IVsHierarchy GetVsHierarchy(Project project)
        {
            IVsSolution solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            IVsHierarchy hierarchy = null;
            if ((solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy) != VSConstants.S_OK) || hierarchy == null)
            {
                // Thrown when the project cannot be mapped to a hierarchy, since type discovery
                // needs one.
                throw new Exception();
            }
            return hierarchy;
        }

        /// <summary>
        /// Gets all the types that can potentially be the database context class connected to this model.
        /// </summary>
        private IEnumerable<Type> GetCandidateTypes(ITypeDiscoveryService typeDiscoveryService)
        {
            List<Type> candidateTypes = new List<Type>();

            //Check if this is really a OpenAccessContextBase

            VSProject vsProject = this.activeProject.Object as VSProject;
            if (vsProject != null && typeDiscoveryService != null)
            {
                //Collect the project references
                List<VSLangProj.Reference> projectReferences = new List<VSLangProj.Reference>();
                foreach (VSLangProj.Reference reference in vsProject.References)
                {//ignore COM references.
                    // Only assembly references with a name are kept; COM and other reference types
                    // cannot resolve a .NET type's assembly.
                    if (reference != null && !String.IsNullOrEmpty(reference.Name) && reference.Type == prjReferenceType.prjReferenceTypeAssembly)
                    {
                        projectReferences.Add(reference);
                    }
                }

                //Collect candidate types that want to fit the db context class
                foreach (Type type in typeDiscoveryService.GetTypes(typeof(OpenAccessContextBase), true))
                {
                    if (IsVisibleInCurrentProject(type, vsProject, projectReferences))
                    {
                        candidateTypes.Add(type);
                    }
                }
            }
            return candidateTypes;
        }

        /// <summary>
        /// Check to see if the type is part of the same project or one of its references.
        /// </summary>
        internal static Boolean IsVisibleInCurrentProject(Type t, VSProject vsProject, IEnumerable<VSLangProj.Reference> projectReferences)
        {
            if (t == null || vsProject == null || projectReferences == null)
            {
                // Any missing argument counts as visible, so the type is kept rather than filtered
                // out.
                return true;
            }

            Assembly typeAssembly = t.Assembly;
            string typeAssemblyName = typeAssembly.GetName().Name, projectAssemblyName;

            Project currentProject = vsProject.Project;

            // if t is in the same project return true
            projectAssemblyName = (string)currentProject.Properties.Item("AssemblyName").Value;
            if (typeAssemblyName.Equals(projectAssemblyName, StringComparison.Ordinal))
            {
                return true;
            }

            // if the type belongs to intermediate assembly return true
            string intermediatePath = currentProject.ConfigurationManager.ActiveConfiguration.Properties.Item("IntermediatePath").Value as string; // has the build guid
            string projectIntermediatePath = Path.Combine(Path.GetDirectoryName(currentProject.FullName), intermediatePath);
            if (typeAssembly.Location.StartsWith(projectIntermediatePath, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // if any of the references resolve to the type's assembly return true (no matter what version/public token)
            foreach (VSLangProj.Reference r in projectReferences)
            {
                string rAssemblyName = r.Identity;
                // Some reference identities carry a trailing null character, which would make the
                // name comparison fail.
                if (rAssemblyName.EndsWith(Char.ToString('\0'), StringComparison.Ordinal))
                {
                    rAssemblyName = rAssemblyName.Substring(0, rAssemblyName.Length - 1);
                }

                // Compared by simple name only and case-insensitively, so any version or public
                // key token of the assembly matches.
                if (rAssemblyName.Equals(typeAssemblyName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }


            return false;
        }
    }
}
