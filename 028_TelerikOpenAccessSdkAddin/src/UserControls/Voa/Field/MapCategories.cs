using TeldaTor.metadata;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// The field categories (IMdField.getCategory) that choose a field's mapping panel.
	/// </summary>
	internal enum MapCategories
	{
		ValueType = MdStatics.CATEGORY_BASIC,
		BasicTypeArray = MdStatics.CATEGORY_ARRAY,
		RefType = MdStatics.CATEGORY_REFERENCE,
		InterfaceType = MdStatics.CATEGORY_POLY_REFERENCE,
	}
}
