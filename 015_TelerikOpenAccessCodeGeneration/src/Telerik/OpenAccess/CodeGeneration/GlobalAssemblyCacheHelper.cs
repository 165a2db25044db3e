using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Finds the file of an assembly in the global assembly cache through the fusion
    /// IAssemblyCache interface. Gives an empty string when the cache does not hold the assembly;
    /// where there is no fusion library (outside the .NET Framework on Windows), the runtime's loader
    /// is asked instead.
    /// </summary>
    internal static class GlobalAssemblyCacheHelper
    {
        private const uint QUERYASMINFO_FLAG_GETSIZE = 2;

        [DllImport("fusion.dll")]
        private static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, int reserved);

        public static string GetLocation(string assemblyName)
        {
            try
            {
                IAssemblyCache cache;
                if (CreateAssemblyCache(out cache, 0) != 0)
                {
                    return string.Empty;
                }

                var info = new AssemblyInfo();
                info.cbAssemblyInfo = (uint)Marshal.SizeOf(typeof(AssemblyInfo));
                info.cchBuf = 1024;
                info.currentAssemblyPath = new string('\0', (int)info.cchBuf);
                if (cache.QueryAssemblyInfo(QUERYASMINFO_FLAG_GETSIZE, assemblyName, ref info) != 0)
                {
                    return string.Empty;
                }

                return info.currentAssemblyPath.TrimEnd('\0');
            }
            catch (DllNotFoundException)
            {
                // Without fusion the runtime's own loader (its cache and the assemblies it holds)
                // answers for the cache.
                try
                {
                    return Assembly.Load(assemblyName).Location;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
