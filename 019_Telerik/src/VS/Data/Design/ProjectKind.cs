namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The kind of a Visual Studio project, as told by its project type GUID (see
    /// Utils.GetProjectKind) or by the template it was made from.
    /// </summary>
    public enum ProjectKind
    {
        Unknown,
        VCSharpProject,
        VisualBasicProject,
        VCPlusPlusProject,
        WebProject,
        VJSProject,
        CSharp,
        VisualBasic,
        Web,
        OA_RAD_NET4WinForms,
        OA_RAD_NET4WPF
    }
}
