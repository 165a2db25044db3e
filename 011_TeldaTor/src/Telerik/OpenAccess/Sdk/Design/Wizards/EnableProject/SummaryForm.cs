using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// Shows the summary of the wizard's settings in one read-only text control.
	/// </summary>
	public class SummaryForm : Form
	{
		private readonly RichTextBox textCtrl = new RichTextBox();

		public SummaryForm()
		{
			this.textCtrl.Dock = DockStyle.Fill;
			this.textCtrl.ReadOnly = true;
			this.Controls.Add(this.textCtrl);
		}

		public Control TextCtrl
		{
			get { return this.textCtrl; }
		}
	}
}
