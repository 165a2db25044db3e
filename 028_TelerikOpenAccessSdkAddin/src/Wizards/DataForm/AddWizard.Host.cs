using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// How the wizard library runs this wizard: Execute(DTE) adds the pages in order, Next and
	/// Back move one page, and the result is reported as the host's wizard result.
	/// </summary>
	public abstract partial class AddWizard
	{
		/// <summary>
		/// Adds the wizard's pages.
		/// </summary>
		public abstract void Execute(EnvDTE.DTE application);

		public override void InitializeWizard(object Application, ref object[] ContextParams, ref object[] CustomParams)
		{
		}

		public override void AddPages(object applicationObject)
		{
			Execute(applicationObject as EnvDTE.DTE);
		}

		public override int GetNextPageIndex(int index)
		{
			return index + 1;
		}

		public override int GetPrevPageIndex(int index)
		{
			return index - 1;
		}

		public void Execute(object Application, int hwndOwner, ref object[] ContextParams, ref object[] CustomParams, ref EnvDTE.wizardResult retval)
		{
			WizardResult result = WizardResult.wizardResultCancel;
			Execute(Application, hwndOwner, ref ContextParams, ref CustomParams, ref result);
			switch (result)
			{
				case WizardResult.wizardResultSuccess:
					retval = EnvDTE.wizardResult.wizardResultSuccess;
					break;
				case WizardResult.wizardResultCancel:
					retval = EnvDTE.wizardResult.wizardResultCancel;
					break;
				case WizardResult.wizardResultBackOut:
					retval = EnvDTE.wizardResult.wizardResultBackOut;
					break;
				default:
					retval = EnvDTE.wizardResult.wizardResultFailure;
					break;
			}
		}
	}
}
