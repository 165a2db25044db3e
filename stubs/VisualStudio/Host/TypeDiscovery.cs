// Stand-in for Visual Studio's dynamic type service (Microsoft.VisualStudio.Shell.Design's
// DynamicTypeService) and the type discovery service (ITypeDiscoveryService) it gives for a
// project's hierarchy: the types of the project's build output and of the assemblies it
// references, loaded from disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioStandIn
{
    public class DynamicTypeServiceStandIn : DynamicTypeService
    {
        public override event AssemblyObsoleteEventHandler AssemblyObsolete { add { } remove { } }
        public override event TypeObsoleteEventHandler TypeObsolete { add { } remove { } }
        public override event AssemblyRefreshedEventHandler AssemblyRefreshed { add { } remove { } }
        public override event AssemblyDeletedEventHandler AssemblyDeleted { add { } remove { } }

        /// <summary>The types of the project whose hierarchy is given (its root's automation object).</summary>
        public override ITypeDiscoveryService GetTypeDiscoveryService(IVsHierarchy hierarchy, uint itemid)
        {
            object project;
            hierarchy.GetProperty(0xFFFFFFFE, (int)__VSHPROPID.VSHPROPID_ExtObject, out project);
            return new TypeDiscoveryStandIn((ProjectStandIn)StandIn.Target(project));
        }

        public override Assembly CreateDynamicAssembly(string name) { throw NotOffered(); }
        public override ITypeResolutionService GetTypeResolutionService(IVsHierarchy hierarchy, uint itemid) { throw NotOffered(); }
        public override bool IsDynamicAssembly(AssemblyName assemblyName) { throw NotOffered(); }
        public override void OnAssemblyObsolete(AssemblyObsoleteEventArgs e) { throw NotOffered(); }
        public override void OnAssemblyRefreshed(AssemblyRefreshedEventArgs e) { throw NotOffered(); }
        public override void OnAssemblyDeleted(AssemblyDeletedEventArgs e) { throw NotOffered(); }
        public override void OnTypeObsolete(TypeObsoleteEventArgs e) { throw NotOffered(); }

        private static Exception NotOffered()
        {
            return new NotImplementedException("DynamicTypeService: only the type discovery service is offered by the Visual Studio stand-in");
        }
    }

    public class TypeDiscoveryStandIn : ITypeDiscoveryService
    {
        private readonly ProjectStandIn project;

        public TypeDiscoveryStandIn(ProjectStandIn project) { this.project = project; }

        /// <summary>
        /// The types that derive from the base type (all, for null) in the project's build output
        /// of its active configuration and the assemblies it references; global types (those of
        /// the global assembly cache and the framework) left out where asked.
        /// </summary>
        public ICollection GetTypes(Type baseType, bool excludeGlobalTypes)
        {
            List<Assembly> assemblies = new List<Assembly>();
            string output = OutputOf(this.project.Proxy);
            if (File.Exists(output))
            {
                Assembly built = Assembly.LoadFrom(output);
                assemblies.Add(built);
                assemblies.AddRange(built.GetReferencedAssemblies().Select(Load).Where(a => a != null));
            }
            assemblies.AddRange(this.project.ReferenceList.Where(r => r.Path != null && File.Exists(r.Path)).Select(r => Assembly.LoadFrom(r.Path)));
            string framework = Path.GetFullPath(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory());
            return assemblies.Distinct()
                .Where(a => !excludeGlobalTypes || !(a.GlobalAssemblyCache || Path.GetFullPath(a.Location).StartsWith(framework, StringComparison.OrdinalIgnoreCase)))
                .SelectMany(ShellStandIn.TypesOf)
                .Where(t => baseType == null || baseType.IsAssignableFrom(t))
                .ToList();
        }

        /// <summary>The project's build output of its active configuration.</summary>
        public static string OutputOf(EnvDTE.Project project)
        {
            string outputPath = (string)project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
            return Path.Combine(Path.GetDirectoryName(project.FullName), outputPath.Replace('\\', Path.DirectorySeparatorChar), (string)project.Properties.Item("OutputFileName").Value);
        }

        /// <summary>The solution open in the stand-in (the one opened last), whose projects' outputs the designers' types come from.</summary>
        private static SolutionStandIn opened;

        /// <summary>
        /// As the dynamic type service for Visual Studio's designers (e.g. a form's check of a helper type): an
        /// assembly named by a type name is the build output of a project of the open solution. Visual
        /// Studio tells it of each solution it opens; the resolver is added to the AppDomain once.
        /// </summary>
        public static void Opened(SolutionStandIn solution)
        {
            if (opened == null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => opened.ProjectList.Select(OutputOf)
                    .Where(f => File.Exists(f) && Path.GetFileNameWithoutExtension(f) == new AssemblyName(e.Name).Name)
                    .Select(Assembly.LoadFrom).FirstOrDefault();
            }
            opened = solution;
        }

        private static Assembly Load(AssemblyName name)
        {
            try
            {
                return Assembly.Load(name);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
