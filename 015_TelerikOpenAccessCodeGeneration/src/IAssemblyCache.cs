using System;
using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>  
    /// COM Import for the IAssemblyCache interface; allows Install, Uninstall,  
    /// and query operations on the assembly cache.  
    /// </summary>  
    [ComImport]
    [Guid("E707DCDE-D1CD-11D2-BAB9-00C04F8ECEAE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IAssemblyCache
    {
        /// <summary>
        /// Methods must stay in this order, because COM calls go through vtable slot positions, not
        /// names.
        /// </summary>
        int UninstallAssembly();

        /// <summary>
        /// With PreserveSig, the HRESULT comes back as an int instead of being thrown, so callers
        /// must check it.
        /// </summary>
        [PreserveSig]
        int QueryAssemblyInfo(uint dwFlags,
                [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName,
                ref AssemblyInfo pAsmInfo);

        int CreateAssemblyCacheItem();

        int CreateAssemblyScavenger();

        int InstallAssembly();
    }
}
