namespace Telerik.OpenAccess.Sdk.Addin.Wizards.EnableProject
{
	/// <summary>
	/// How the enable-project wizard or its expert form ended; RetryPressed asks to switch to the
	/// other one.
	/// </summary>
	internal enum WizardResult
	{
		FinishPressed,
		CancelPressed,
		RetryPressed
	}

	/// <summary>
	/// Runs a wizard of the wizard library and reports its end as a WizardResult: success is
	/// Finish, the expert shortcut (back out) is Retry, anything else is Cancel.
	/// </summary>
	internal static class WizardLibraryExecution
	{
		public static void Execute(this InsideVSNet.WizardLibrary.WizardLibrary wizard, object application, int hwndOwner, ref object[] contextParams, ref object[] customParams, ref WizardResult result)
		{
			InsideVSNet.WizardLibrary.WizardResult libraryResult = InsideVSNet.WizardLibrary.WizardResult.wizardResultCancel;
			wizard.Execute(application, hwndOwner, ref contextParams, ref customParams, ref libraryResult);
			if (libraryResult == InsideVSNet.WizardLibrary.WizardResult.wizardResultSuccess)
				result = WizardResult.FinishPressed;
			else if (libraryResult == InsideVSNet.WizardLibrary.WizardResult.wizardResultBackOut)
				result = WizardResult.RetryPressed;
			else
				result = WizardResult.CancelPressed;
		}
	}
}
