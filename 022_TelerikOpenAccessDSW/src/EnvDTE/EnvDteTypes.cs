/*
 * Declares minimal COM interface shapes for two automation objects, matched to the real types by
 * GUID through type equivalence, so only the listed members are callable.
 */
namespace EnvDTE
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [Guid("866311E6-C887-4143-9833-645F5B93F6F1")]
    [ComImport]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface Project
    {
        string Name { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    [TypeIdentifier, DefaultMember("Name"), Guid("0B48100A-473E-433C-AB8F-66B9739AB620"), ComImport]
    public interface ProjectItem
    {
        /// <summary>
        /// DispId 0x79 is the dispatch identifier for this getter; the result is marshaled as a COM
        /// interface.
        /// </summary>
        Project ContainingProject { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x79)] get; }
    }
}
