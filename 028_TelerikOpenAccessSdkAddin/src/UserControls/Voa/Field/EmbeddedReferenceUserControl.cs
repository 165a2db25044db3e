namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Area of the variable page for an embedded reference; the page only shows and hides it.
	/// </summary>
	internal class EmbeddedReferenceUserControl : System.Windows.Forms.UserControl
	{
	}
}
