using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.ReverseMapping
{
	/// <summary>
	/// The control of the walk-through tool window; the host creates it by its full type name and
	/// WalkThroughMain hands it the add-in each time the window is shown.
	/// </summary>
	public class MegaWizardUserControl : UserControl
	{
		internal OpenAccessAddin80 AddinInstance { get; set; }
	}
}
