using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Database column panel of a reference field; the field pages activate it with the field and
	/// share its help page.
	/// </summary>
	internal class DBColumnUserControl : System.Windows.Forms.UserControl
	{
		private GroupBox groupBoxColumn;
		private HelpProvider helpProvider1;
		private VSMetadata metadata;
		private IMdField mdField;

		public DBColumnUserControl()
		{
			this.groupBoxColumn = new GroupBox();
			this.groupBoxColumn.Dock = DockStyle.Fill;
			this.helpProvider1 = new HelpProvider();
			this.Controls.Add(this.groupBoxColumn);
		}

		public void ActivateUserControl(VSMetadata metadata, IMdField _mdField)
		{
			this.metadata = metadata;
			this.mdField = _mdField;
			// The inverse of a one-sided reference may be missing.
			this.groupBoxColumn.Text = mdField != null ? "Column of " + mdField.getName() : "Column";
		}

		public HelpProvider GetHelpProvider()
		{
			return this.helpProvider1;
		}
	}
}
