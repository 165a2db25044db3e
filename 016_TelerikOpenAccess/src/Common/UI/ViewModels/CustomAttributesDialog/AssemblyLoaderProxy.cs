/*
 * Runs inside a child AppDomain, called from the parent through a remoting proxy because it
 * derives from MarshalByRefObject, and loads assemblies for reflection only. Its
 * ReflectionOnlyAssemblyResolve handler finds a dependency in a fixed order. It first looks for an
 * assembly already loaded reflection-only whose full name matches, ignoring case. It then tries a
 * .dll and then a .exe of the same name beside the requesting assembly, and finally loads by
 * display name. LoadAssemblyByPath also records the paths flagged as internally visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    internal class AssemblyLoaderProxy : MarshalByRefObject
    {
        /// <summary>
        /// Filled by LoadAssemblyByPath; it is protected so derived proxies can read it.
        /// </summary>
        protected List<string> InternalyVisibleAssembliesPaths;

        public AssemblyLoaderProxy()
        {
            // Reflection-only loads do not resolve dependencies by themselves; without this
            // handler, inspecting types that reference other assemblies fails.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += this.CurrentDomain_ReflectionOnlyAssemblyResolve;
            AppDomain.CurrentDomain.AssemblyLoad += this.CurrentDomain_AssemblyLoad;

            InternalyVisibleAssembliesPaths = new List<string>();
        }

        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
        }

        private Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            //Check if the assembly is already loaded (this is the case for System.dll for example
            Assembly foundAssembly = AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies()
                .FirstOrDefault(asm => String.Equals(asm.FullName, args.Name, StringComparison.OrdinalIgnoreCase));

            if (foundAssembly != null)
                return foundAssembly;

            //Check folder of the Assembly.ReflectionOnlyLoadFrom and for dlls of the same name
            var referencingAssemblyDirectPath = Path.GetDirectoryName(args.RequestingAssembly.Location);
            var referencedAssemblyName = new AssemblyName(args.Name);

            var referencedAssemblyDllDirectPath = Path.Combine(referencingAssemblyDirectPath, referencedAssemblyName.Name + ".dll");
            var referencedAssemblyExeDirectPath = Path.Combine(referencingAssemblyDirectPath, referencedAssemblyName.Name + ".exe");

            if (File.Exists(referencedAssemblyDllDirectPath))
                return Assembly.ReflectionOnlyLoadFrom(referencedAssemblyDllDirectPath);


            if (File.Exists(referencedAssemblyExeDirectPath))
                return Assembly.ReflectionOnlyLoadFrom(referencedAssemblyExeDirectPath);

            // Last fallback, which throws if the runtime cannot locate the name.
            return Assembly.ReflectionOnlyLoad(args.Name);
        }

        internal void LoadAssemblyByName(string fullName)
        {
            Assembly.ReflectionOnlyLoad(fullName);
        }

        internal void LoadAssemblyByPath(string fullPath, bool isInternalyVisibleAssembly = false)
        {
            if (isInternalyVisibleAssembly)
            {
                // The path is recorded before loading, so it stays in the list even if the load
                // throws.
                this.InternalyVisibleAssembliesPaths.Add(fullPath);
            }
            Assembly.ReflectionOnlyLoadFrom(fullPath);
        }
    }
}
