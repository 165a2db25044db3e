namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Names of the include files the service text templates use.
    /// </summary>
    public static class TextTemplateIncludeFileNames
    {
        public const string General = "General.ttinclude";
        public const string Specific = "Specific.ttinclude";
        public const string GeneralDsw = "GeneralDsw.ttinclude";
        public const string GeneralRest = "GeneralRest.ttinclude";
        public const string GeneralServiceStack = "GeneralServiceStack.ttinclude";
    }
}
