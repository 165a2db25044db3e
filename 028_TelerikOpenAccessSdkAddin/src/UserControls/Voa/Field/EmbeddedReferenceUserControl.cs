namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Area of the variable page for an embedded reference, laid over the field's mapping page;
	/// the page only shows and hides it and hands it no field. While it holds no controls it stays
	/// hidden, so it neither covers nor takes the clicks of the mapping page underneath.
	/// </summary>
	internal class EmbeddedReferenceUserControl : System.Windows.Forms.UserControl
	{
		public EmbeddedReferenceUserControl()
		{
			this.Visible = false;
		}

		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value && this.Controls.Count > 0);
		}
	}
}
