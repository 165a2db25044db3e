/*
 * A wizard page that shows three options as check boxes and keeps them in the wizard's shared
 * Parameters object. Initialize must run first, since every other member reads the wizard it
 * stores. Entering the page loads the boxes from the parameters and leaving it writes them back,
 * so changes survive moving between pages.
 */
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// The options of the enabling: enhancer, config file and database update, kept in the
	/// wizard's parameters. Entering the wizard with this page creates its connection manager.
	/// </summary>
	internal class Page2 : UserControl, IWizardPage
	{
		private EnableWizardLibrary theWizard;
		private readonly CheckBox checkBoxEnhancer = new CheckBox();
		private readonly CheckBox checkBoxConfig = new CheckBox();
		private readonly CheckBox checkBoxUpdateDB = new CheckBox();

		public Page2()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;
			this.checkBoxEnhancer.Text = "Enhancer";
			this.checkBoxConfig.Text = "Config";
			this.checkBoxUpdateDB.Text = "UpdateDatabase";
			panel.Controls.AddRange(new Control[] { this.checkBoxEnhancer, this.checkBoxConfig, this.checkBoxUpdateDB });
			this.Controls.Add(panel);
		}

		public void Initialize(WizardLibrary wizardLibrary)
		{
			theWizard = (EnableWizardLibrary)wizardLibrary;
		}

		public void PageEntered()
		{
			Parameters theParameters = theWizard.parameters;
			this.checkBoxEnhancer.Checked = theParameters.UseEnhancer;
			this.checkBoxConfig.Checked = theParameters.AddConfigFile;
			this.checkBoxUpdateDB.Checked = theParameters.UpdateDB;
		}

		public void PageLeaved()
		{
			Parameters theParameters = theWizard.parameters;
			theParameters.UseEnhancer = this.checkBoxEnhancer.Checked;
			theParameters.AddConfigFile = this.checkBoxConfig.Checked;
			theParameters.UpdateDB = this.checkBoxUpdateDB.Checked;
		}

		public bool VerifyNext()
		{
			// Any combination of options is accepted, so this page never blocks Next.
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
			// The heading and description show the Name and ProjectDir parameters.
			get { return theWizard.parameters.Name; }
		}

		public string DescriptionLabel
		{
			get { return theWizard.parameters.ProjectDir; }
		}

		public System.Drawing.Image Icon
		{
			// Reuses the icon of the wizard's first page, which must be a Page1 or the cast
			// throws.
			get { return ((Page1)theWizard.getPage(null, 0)).Icon; }
		}
	}
}
