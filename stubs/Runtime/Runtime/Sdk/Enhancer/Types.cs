// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Sdk.Enhancer (types the design-time code uses).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.Sdk.Enhancer
{
    /// <summary>Finds the runtime's assemblies, which lie beside the one that asks, for the loader.</summary>
    public class ResolveHelper
    {
        public static string GetLibPath(Type type)
        {
            return Path.GetDirectoryName(type.Assembly.Location);
        }

        public Assembly GetAssembly(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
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
    /// The enhancer as the add-in runs it in a separate application domain after a build. Here no
    /// enhancer rewrites the assembly: the run leaves it as the compiler wrote it.
    /// </summary>
    [Serializable]
    public class VisualStudioIntegrationHelper
    {
        public VisualStudioIntegrationHelper(string assemblyFileName, int verboseMode, string configFile, List<string> references, AppDomain parent, string keyFile, string keyContainer, string licenseKey, string licenseString)
        {
        }

        public CrossAppDomainDelegate GetCrossAppDomainDelegate()
        {
            return this.Enhance;
        }

        private void Enhance()
        {
        }

        public static bool RemoveTempFiles()
        {
            return true;
        }
    }
}
