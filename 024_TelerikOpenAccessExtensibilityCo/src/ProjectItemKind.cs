namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Enumeration representing a kind of entity that a project item can represent.
    /// </summary>
    public enum ProjectItemKind
    {
        /// <summary>
        /// Unknown project item.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Simple folder in the project.
        /// </summary>
        Directory = 1,

        /// <summary>
        /// Special folders
        /// </summary>
        AppBrowsersDirectory = 2,
        /// <summary>
        /// These members carry no summary of their own; the Special folders summary above covers 2
        /// through 9.
        /// </summary>
        AppCodeDirectory = 3,
        AppDataDirectory = 4,
        AppGlobalResourcesDirectory = 5,
        AppLocalResourcesDirectory = 6,
        AppThemesDirectory = 7,
        AppWebReferencesDirectory = 8,
        /// <summary>
        /// Values 1 to 9 are all directory kinds and values from 10 up are all file kinds. Every
        /// value is set explicitly, so a new member needs its own number chosen with that split in
        /// mind.
        /// </summary>
        BinDirectory = 9,

        /// <summary>
        /// Unknown file in the project.
        /// </summary>
        UnknownFile = 10,

        /// <summary>
        /// Domain model file in the project.
        /// </summary>
        DomainModelFile = 11,

        /// <summary>
        /// Source code file in the project.
        /// </summary>
        CodeFile = 12,

        /// <summary>
        /// Config file in the project.
        /// </summary>
        ConfigFile = 13,

        /// <summary>
        /// Resource file in the project.
        /// </summary>
        ResourcesFile = 14,

        /// <summary>
        /// Web Page file in the project.
        /// </summary>
        WebPageFile = 15,

        // Names the solution model code of part 002 uses for the same values.
        PhysicalDirectory = Directory, PhysicalFolder = Directory, ResourceFile = ResourcesFile,
        AppBrowsersProjectDirectory = AppBrowsersDirectory, AppCodeProjectDirectory = AppCodeDirectory, AppDataProjectDirectory = AppDataDirectory,
        AppGlobalResourcesProjectDirectory = AppGlobalResourcesDirectory, AppLocalResourcesProjectDirectory = AppLocalResourcesDirectory,
        AppThemesProjectDirectory = AppThemesDirectory, AppWebReferencesProjectDirectory = AppWebReferencesDirectory, BinProjectDirectory = BinDirectory,

        // The name part 022 uses for the code-behind file under another file.
        PhysicalFile = CodeFile
    }
}
