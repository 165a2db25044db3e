/*
 * Collects product-wide names for the designer: company and product display strings, tool window
 * titles, the GUID strings that identify tool windows and backend properties, an extensions
 * assembly name and two directory suffixes. All members are constants, so their values are fixed
 * into each assembly that reads them.
 */
namespace Telerik.OpenAccess.Sdk.Design.Defs
{
	public class ProductDefs
	{
		public const string CompanyName = "Telerik AD";
		public const string ProductName = "Telerik.OpenAccess";
		public const string ProductShortName = "Telerik.OpenAccess";
		public const string ProductNamespace = "Telerik.OpenAccess";
		public const string ToolWindowTitle = "Telerik Data Access Mapping";

		public const string ToolWindowGuid = "9516231A-7B33-46c6-A50B-D8AF1BA3300A";
		public const string MegaWizardWindowTitle = "Telerik Data Access";
		public const string MegaWizardWindowGuid = "3E82130B-CE5D-4e61-A858-E6963A07FE07";
		public const string QueryAssemblyName = "Telerik.OpenAccess.35.Extensions";
		public const string RelationalTreeWindowTitle = "Telerik Data Access Tables";
		public const string RelationalTreeWindowGuid = "F9D7233C-13EA-4b06-A2D0-8493864696B1";
		public const string BackendProperties_Guid = "D5FE4B03-8884-4670-99C7-20CCEAE0EE01";

		public const string RuntimeBinDir = "\\bin";
		public const string SdkBinDir = "\\sdk";
	}
}
