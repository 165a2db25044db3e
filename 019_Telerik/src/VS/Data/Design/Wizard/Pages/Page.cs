using System;
using System.Drawing;
using Telerik.OpenAccess.Design.Wizard;
using Telerik.WizardFramework.Pages;

namespace Telerik.VS.Data.Design.Wizard.Pages
{
	/// <summary>
	/// Base class for all wizard pages.
	/// </summary>
	public abstract class Page : Telerik.OpenAccess.Design.Wizard.Pages.ProgressPageBase_ProgressBar
	{
		#region .ctor

		public Page()
			: base()
		{
		}

		#endregion .ctor

		#region Event handlers

		public override void DoProgress(object sender, EventArgs e)
		{
			// Only the success colour is reset. The Khaki set after an error is kept.
			if (MessageControl.BackColor == Color.LightGreen)
			{
				MessageControl.BackColor = Color.White;
			}

			// Does not report progress on a per-task side in the wizard.
		}

		protected override void TaskComplete(WizardTaskStatus status, Exception[] exceptions)
		{
			// Any status other than these three leaves the messages and PageSkipForward unchanged.
			switch (status)
			{
				// Completed Successfully
				case WizardTaskStatus.WTS_Completed:
					EndingMessage = OnSuccess();
					PageSkipForward = false;

					break;

				// Cancelled by user
				case WizardTaskStatus.WTS_CancelledByUser:
					// Only a user cancel marks the page as navigating back. An error cancel does
					// not.
					m_navigatingBackFromNextPage = true;
					EndingFailureMessage = OnFailure();
					PageSkipForward = true;

					break;

				// Cancelled by error
				case WizardTaskStatus.WTS_CancelledByError:
					EndingFailureMessage = OnFailure();
					PageSkipForward = true;
					MessageControl.BackColor = Color.Khaki;

					break;
			}
		}

		#endregion Event handlers
	}
}
