/*
 * Caches assemblies keyed by simple name alone, so names that differ only in version, culture or
 * key token share one entry.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess.Extensibility
{
    internal class AssemblyCache
    {
        private Dictionary<string, Assembly> assemblies;

        public Assembly this[AssemblyName assemblyName]
        {
            get
            {
                // Throws KeyNotFoundException for a name not yet stored, so check Contains first.
                return assemblies[assemblyName.Name];
            }
            set
            {
                // Replaces any entry already stored under the same simple name.
                assemblies[assemblyName.Name] = value;
            }
        }

        public AssemblyCache()
        {
            assemblies = new Dictionary<string, Assembly>();
        }

        public bool Contains(AssemblyName assemblyName)
        {
            return assemblies.ContainsKey(assemblyName.Name);
        }
    }
}
