using System.Windows.Forms;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// The first page: names the project the wizard enables and where it lives. Its icon, the
	/// wizard's own, is the one the later pages borrow.
	/// </summary>
	internal class Page1 : UserControl, IWizardPage
	{
		private EnableWizardLibrary theWizard;
		private readonly Label labelProject = new Label();

		public Page1()
		{
			this.labelProject.Dock = DockStyle.Fill;
			this.Controls.Add(this.labelProject);
		}

		public void Initialize(WizardLibrary wizardLibrary)
		{
			theWizard = (EnableWizardLibrary)wizardLibrary;
		}

		public void PageEntered()
		{
			Parameters theParameters = theWizard.parameters;
			this.labelProject.Text = theParameters.Name + System.Environment.NewLine + theParameters.ProjectDir;
		}

		public void PageLeaved()
		{
		}

		public bool VerifyNext()
		{
			return true;
		}

		public void PerformWork1(WizardLibrary wizardLibrary)
		{
		}

		public void PerformWork2(WizardLibrary wizardLibrary)
		{
		}

		public void ShowHelp()
		{
		}

		public string HeadingLabel
		{
			get { return theWizard.parameters.Name; }
		}

		public string DescriptionLabel
		{
			get { return theWizard.parameters.ProjectDir; }
		}

		public System.Drawing.Image Icon
		{
			get { return theWizard == null || theWizard.Icon == null ? null : theWizard.Icon.ToBitmap(); }
		}
	}
}
