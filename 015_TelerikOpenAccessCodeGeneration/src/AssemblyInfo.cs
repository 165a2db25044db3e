using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>  
    /// Contains information about assemblies stored in the GAC.  
    /// Used by the IAssemblyCache interface's QueryAssemblyInfo method.  
    /// </summary>  
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    struct AssemblyInfo
    {
        /// <summary>Size structure, set this value to sizeof(ASSEMBLY_INFO).</summary>
        public uint cbAssemblyInfo;
        /// <summary>
        /// Field order and sizes must match the native ASSEMBLY_INFO layout, because the struct is
        /// passed by reference to QueryAssemblyInfo.
        /// </summary>
        public uint dwAssemblyFlags;
        public ulong uliAssemblySizeInKB;

        /// <summary>LPWSTR that points to the disk location.</summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string currentAssemblyPath;
        
        /// <summary>
        /// Size in characters of the buffer behind currentAssemblyPath.
        /// </summary>
        public uint cchBuf;
    }
}
