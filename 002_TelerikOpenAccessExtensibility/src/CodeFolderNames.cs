/*
 * Static read-only string fields give fixed folder names such as "App_Code" and "Bin"; the class
 * holds no state or logic beyond these values.
 */
namespace Telerik.OpenAccess.Extensibility
{
	public static class CodeFolderNames
	{
		public static readonly string AppBrowsers = "App_Browsers";
		public static readonly string AppCode = "App_Code";
		public static readonly string AppData = "App_Data";
		public static readonly string AppGlobalResources = "App_GlobalResources";
		public static readonly string AppLocalResources = "App_LocalResources";
		public static readonly string AppThemes = "App_Themes";
		public static readonly string AppWebReferences = "App_WebReferences";
		public static readonly string Bin = "Bin";
	}
}
