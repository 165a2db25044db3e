/*
 * Shows the enable wizard's closing summary: Initialize keeps the wizard, which must come before
 * any other member is used. Each time the page is entered, its header label and read-only text box
 * are refilled from the wizard's parameters.
 */
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// The last page: the summary of the steps the wizard will take with the chosen settings.
	/// </summary>
	internal class Page4 : UserControl, IWizardPage
	{
		private EnableWizardLibrary theWizard;
		private readonly Label labelHeader = new Label();
		private readonly RichTextBox textSummary = new RichTextBox();

		public Page4()
		{
			this.labelHeader.Dock = DockStyle.Top;
			this.textSummary.Dock = DockStyle.Fill;
			this.textSummary.ReadOnly = true;
			// The fill box is added before the top-docked label because WinForms docks the
			// last-added control first, so the label keeps its strip above the summary.
			this.Controls.Add(this.textSummary);
			this.Controls.Add(this.labelHeader);
		}

		public void Initialize(WizardLibrary wizardLibrary)
		{
			theWizard = (EnableWizardLibrary)wizardLibrary;
		}

		public void PageEntered()
		{
			// The summary is rebuilt on every entry, so settings changed on earlier pages show up
			// here.
			EnableWizardLibraryBase.GetSummary(theWizard.parameters, this.labelHeader, this.textSummary);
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
			// This cast needs the wizard's page at index 0 to be a Page1.
			get { return ((Page1)theWizard.getPage(null, 0)).Icon; }
		}
	}
}
