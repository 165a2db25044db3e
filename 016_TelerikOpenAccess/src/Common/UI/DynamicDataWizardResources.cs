namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>   
    /// DynamicDataWizard messages wrapper.
    /// </summary>
    public class DynamicDataWizardResources
    {
        /// <summary>
        /// Default title for Define Structure Page.
        /// </summary>
        public const string DefineStructureTitle = "Define Site Structure";

        /// <summary>
        /// DynamicDataWizard title.
        /// </summary>
        public const string DynamicDataWizardTitle = "Dynamic Data Wizard";
    }
}
