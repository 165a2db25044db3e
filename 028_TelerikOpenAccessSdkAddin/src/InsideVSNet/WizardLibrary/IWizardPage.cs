/*
 * A wizard page contract: enter and leave callbacks, a check before moving on, two work phases
 * given the wizard, and display text, icon and help.
 */
using System.Drawing;

namespace InsideVSNet.WizardLibrary
{
	public interface IWizardPage
	{
		void PageEntered();
		void PageLeaved();
		bool VerifyNext();
		void PerformWork1(WizardLibrary wizardLibrary);
		void PerformWork2(WizardLibrary wizardLibrary);
		string HeadingLabel { get; }
		string DescriptionLabel { get; }
		Image Icon { get; }
		void ShowHelp();
		void Initialize(WizardLibrary wizardLibrary);
	}
}
