namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Runtime.InteropServices;
  
    /// <summary>
    /// Looks up assembly paths in the global assembly cache through the IAssemblyCache COM
    /// interface from fusion.dll.
    /// </summary>
    public class GACUtils
    {
        /// <summary>
        /// Creates an IAssemblyCache object to enumerate the assembly cache. Use the returned interface pointer to call IAssemblyCache methods. 
        /// See also http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cptools/html/cpgrfglobalassemblycachegac.asp
        /// </summary>
        /// <param name="ppAsmCache">When successful, the function returns the address of the IAssemblyCache interface pointer.</param>
        /// <param name="reserved">Reserved. Must be 0.</param>
        /// <returns>
        /// This function returns S_OK when its execution is error-free. Otherwise, it returns the return codes S_FALSE or E_OUTOFMEMORY.
        /// </returns>
        [DllImport("fusion.dll")]
        private static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, int reserved);

        /// <summary>
        /// Gets the path of a specified assembly in the Gloabl Assembly Cache.
        /// </summary>
        /// <param name="name">Full name or simple name of the assembly to query.</param>
        /// <returns>Full path of the assembly in the GAC. null if the provided assembly was not found.</returns>
        public static string GetAssemblyPath(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            string simpleName = name;       

            AssemblyInfo info = new AssemblyInfo ();
            // cchBuf is the buffer capacity in characters. The path string is pre-filled with 1024
            // null characters so the native call has room to write into it.
            info.cchBuf = 1024;
            info.currentAssemblyPath = new string('\0', info.cchBuf);

            IAssemblyCache assemblyCache;
            int hr = CreateAssemblyCache (out assemblyCache, 0);

            // HRESULT test: negative values are failures, while S_OK and S_FALSE both pass.
            if (hr >= 0) 
            {
                // Flags are 0. A failing query, such as a name not found in the cache, returns
                // null.
                hr = assemblyCache.QueryAssemblyInfo(0, simpleName, ref info);
                if (hr < 0)
                {
                    return null;
                }
            }

            return info.currentAssemblyPath;
        }
        
        // Structure used by IAssemblyCache.QueryAssemblyInfo
        [StructLayout(LayoutKind.Sequential)]
        private struct AssemblyInfo
        {
            /// <summary>
            /// Sequential layout marshals fields in declaration order, so the order must match the
            /// native structure.
            /// </summary>
            public int cbAssemblyInfo;
            public int assemblyFlags;
            public long assemblySizeInKB;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string currentAssemblyPath;
            public int cchBuf;
        }
              
        // Local Declaration of IAssemblyCache interface, simplified as we use only one method of this interface
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [System.Runtime.InteropServices.Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
        private interface IAssemblyCache
        {
            /// <summary>
            /// Placeholder for the first vtable slot. COM calls dispatch by slot order, so removing
            /// it would route QueryAssemblyInfo to the wrong method.
            /// </summary>
            void Reserved0();
            
            // Gets the properties of an assembly in the cache
            [PreserveSig]
            int QueryAssemblyInfo (
                int flags,
                [MarshalAs(UnmanagedType.LPWStr), In] string assemblyName,
                ref AssemblyInfo assemblyInfo
                );
        }
    }
}
