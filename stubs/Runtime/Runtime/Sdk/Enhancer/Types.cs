// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Sdk.Enhancer (types the design-time code uses):
// the resolver of the runtime's assemblies and the enhancer as the add-in runs it after a build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;

namespace Telerik.OpenAccess.Sdk.Enhancer
{
    /// <summary>
    /// Finds the runtime's assemblies, which lie beside the one that asks, for the loader; the
    /// runtime's SDK is the assembly that holds these types.
    /// </summary>
    public class ResolveHelper
    {
        private const string SdkName = "Telerik.OpenAccess.SDK";

        public static string GetLibPath(Type type)
        {
            return Path.GetDirectoryName(type.Assembly.Location);
        }

        public Assembly GetAssembly(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            if (name == SdkName)
            {
                return typeof(ResolveHelper).Assembly;
            }
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            if (loaded != null)
            {
                return loaded;
            }
            string file = Path.Combine(GetLibPath(typeof(ResolveHelper)), name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }
    }

    /// <summary>
    /// The enhancer as the add-in runs it in a separate application domain after a build. The
    /// assembly's persistent classes are left as the compiler wrote them (no byte code is woven
    /// in); the assembly gets the runtime's enhancement mark (EnhancedExAttribute), written into
    /// the file in place, once.
    /// </summary>
    [Serializable]
    public class VisualStudioIntegrationHelper
    {
        private readonly string assemblyFileName;
        private readonly List<string> references;

        public VisualStudioIntegrationHelper(string assemblyFileName, int verboseMode, string configFile, List<string> references, AppDomain parent, string keyFile, string keyContainer, string licenseKey, string licenseString)
        {
            this.assemblyFileName = assemblyFileName;
            this.references = references;
        }

        public CrossAppDomainDelegate GetCrossAppDomainDelegate()
        {
            return this.Enhance;
        }

        private void Enhance()
        {
            DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(Path.GetDirectoryName(this.assemblyFileName));
            foreach (string directory in (this.references ?? new List<string>()).Select(Path.GetDirectoryName).Distinct())
            {
                resolver.AddSearchDirectory(directory);
            }
            bool symbols = File.Exists(Path.ChangeExtension(this.assemblyFileName, ".pdb"));
            using (AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(this.assemblyFileName, new ReaderParameters { ReadWrite = true, ReadSymbols = symbols, AssemblyResolver = resolver }))
            {
                string mark = typeof(Telerik.OpenAccess.RT.EnhancedExAttribute).FullName;
                if (assembly.CustomAttributes.Any(a => a.AttributeType.FullName == mark))
                {
                    return;
                }
                MethodReference constructor = assembly.MainModule.ImportReference(typeof(Telerik.OpenAccess.RT.EnhancedExAttribute).GetConstructor(Type.EmptyTypes));
                assembly.CustomAttributes.Add(new CustomAttribute(constructor));
                assembly.Write(new WriterParameters { WriteSymbols = symbols });
            }
        }

        public static bool RemoveTempFiles()
        {
            return true;
        }
    }
}
