using System.Linq;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Used for storing various "hardcoded values" related to the tooltips used in SettingsPage and AdvancedOptionsDialog.
    /// </summary>
    public class TooltipResources
    {
        /// <summary>
        /// Tooltip Title of the SelectDataModel dropdown.
        /// </summary>
        public const string SelectDataModelTooltipTitle = "Select Data Model";


        /// <summary>
        /// Tooltip Description of the SelectDataModel dropdown.
        /// </summary>
        public const string SelectDataModelTooltipDescription = "Select the data model you want to convert.";

        /// <summary>
        /// Tooltip Title of the ExcludeOriginalDataModel checkbox.
        /// </summary>
        public const string ExcludeOriginalFileTooltipTitle = "Exclude Original Data Model";


        /// <summary>
        /// Tooltip Description of the ExcludeOriginalDataModel checkbox.
        /// </summary>
        public const string ExcludeOriginalFileTooltipDescription = "When checked, the wizard will exclude the original data model file from the project and will delete the corresponding connection string from the configuration file.";

        /// <summary>
        /// Tooltip Title of the Namespace textbox.
        /// </summary>
        public const string DefineNamespaceTooltipTitle = "Define Namespace";


        /// <summary>
        /// Tooltip Description of the Namespace textbox.
        /// </summary>
        public const string DefineNamespaceTooltipDescription = "The namespace for the newly generated entities. The default value of this setting is the default namespace for the project.";

        /// <summary>
        /// Tooltip Title of the FileName textbox.
        /// </summary>
        public const string RlinqFileNameTooltipTitle = "Specify Rlinq File Name";


        /// <summary>
        /// Tooltip Description of the FileName textbox.
        /// </summary>
        public const string RlinqFileNameTooltipDescription = "The name for the generated RLINQ file.";

        /// <summary>
        /// Tooltip Title of the Location textbox.
        /// </summary>
        public const string LocationTooltipTitle = "Location for the Rlinq File";


        /// <summary>
        /// Tooltip Description of the Location textbox.
        /// </summary>
        public const string LocationTooltipDescription = "A directory path where the RLINQ file will be saved. The default value for that setting is the directory where the target dbml file is located.";

        /// <summary>
        /// Tooltip Title of the BackupLocation text box.
        /// </summary>
        public const string BackupLocationTooltipTitle = "Location for Backup";


        /// <summary>
        /// Tooltip Description of the BackupLocation text box.
        /// </summary>
        public const string BackupLocationTooltipDescription = "Location for the backup of your project. The backup will be created in a folder named 'ProjectName_Backup', located in the directory where your project file resides.";

        /// <summary>
        /// Tooltip Title of the SelectViews listbox.
        /// </summary>
        public const string SelectViewsTooltipTitle = "Select Views";


        /// <summary>
        /// Tooltip Description of the SelectViews listbox.
        /// </summary>
        public const string SelectViewsTooltipDescription = "By default in LINQ to SQL there is no difference between tables and views (tables and views are treated in the same way). That means it is not possible for the conversion wizard to recognize which entity is a view and which entity is a table. That’s why you need to select explicitly which entities in your model are views. By default all entities without a specified primary key are treated as views.";
    }
}
