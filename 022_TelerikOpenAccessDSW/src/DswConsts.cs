using Telerik.OpenAccess.Extensibility;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Folder names of the Data Services Wizard and the settings of its log.
    /// </summary>
    public static class DswConsts
    {
        public const string DswRootFolder = "DSW";
        public const string TemplatesFolder = "Templates";
        public const string DtoTemplatesFolder = "DtoTemplates";
        public const string CustomTemplatesFolder = "DswTemplates";
        public const string CustomTemplatesFolderOld = "Templates";

        /// <summary>
        /// The wizard logs to its own file in the logger's default folder.
        /// </summary>
        public static readonly LoggerSettings LoggerSettings = new LoggerSettings { LogFileName = "DSW.log" };
    }
}
