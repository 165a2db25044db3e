using Telerik.WizardFramework.Pages;

namespace Telerik.VS.Data.Design.Wizard.Pages
{
	/// <summary>
	/// Base class for all wizard progress pages.
	/// </summary>
	public class ProgressPage : ProgressPage_ProgressBar
	{
	}
}
