namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Names of the per-language folders under a templates root folder.
    /// </summary>
    public static class LanguageTextTemplatesRootFolders
    {
        public const string CSharp = "CSharp";
        public const string VisualBasic = "VisualBasic";
    }
}
