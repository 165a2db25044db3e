namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Name of the folder, under a language templates folder, that holds the include files.
    /// </summary>
    public static class TextTemplateIncludeRootFolders
    {
        public const string Includes = "Includes";
    }
}
