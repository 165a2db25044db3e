/*
 * Holds code-model language identifiers as GUID strings in braces, kept in static readonly fields
 * so callers can compare them with language strings read at run time.
 */
namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// See: http://msdn.microsoft.com/en-us/library/envdte80.dteproject.codemodellanguage.aspx for more information
    /// </summary>
    public static class DteLanguageGuid
    {
        /// <summary>
        /// The C#, IDL, managed C++, Visual Basic and Visual C++ values differ only in the first
        /// group, so a match must compare the whole string.
        /// </summary>
        public static readonly string CSharp = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        public static readonly string IDL = "{B5E9BD35-6D3E-4B5D-925E-8A43B79820B4}";
        public static readonly string ManagedCPP = "{B5E9BD36-6D3E-4B5D-925E-8A43B79820B4}";
        public static readonly string VisualBasic = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
        public static readonly string VisualCPP = "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}";
        public static readonly string JSharp = "{E6FDF8BF-F3D1-11D4-8576-0002A516ECE8}";
    }
}
