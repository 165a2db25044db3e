namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Used for storing various "hardcoded values" related to the logger.
    /// </summary>
    public class LoggerConstants
    {
        /// <summary>
        /// Solution property.
        /// </summary>
        public const string SolutionProperty = "Solution";

        /// <summary>
        /// Solution file property.
        /// </summary>
        public const string SolutionFileProperty = "Solution File";

        /// <summary>
        /// Project property.
        /// </summary>
        public const string ProjectProperty = "Project";

        /// <summary>
        /// Project file property.
        /// </summary>
        public const string ProjectFileProperty = "Project File";

        /// <summary>
        /// Date property.
        /// </summary>
        public const string DateProperty = "Date";

        /// <summary>
        /// Time property.
        /// </summary>
        public const string TimeProperty = "Time";

        /// <summary>
        /// User options file conversion property.
        /// </summary>
        public const string UserOptionsFileProperty = "Conversion File";

        /// <summary>
        /// Output direcory property.
        /// </summary>
        public const string OutputDirectoryProperty = "Output Directory";

        /// <summary>
        /// Backup directory property.
        /// </summary>
        public const string BackupDirectoryProperty = "Backup Directory";
    }
}
