using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;

namespace Telerik.VS.Data.Design.Wizard.MultipleNextStepActions
{
	/// <summary>
	/// Next action dialog form for multiple next actions, usually after model-first.
	/// </summary>
	public partial class NextActionsDialog2 : Form
	{
		/// <summary>
		/// Ctor.
		/// </summary>
		public NextActionsDialog2()
		{
			InitializeComponent();
		}


		#region Public methods

		/// <summary>
		/// Sets the dialog instance with the list of next actions to be executed, after the model-first wizard completes.
		/// </summary>
		/// <param name="nextActionsWrapper">List of next actions.</param>
		public void SetNextActionsList(List<UserNextAction> nextActionsWrapper)
		{
			// Sorts the caller's list in place, lowest Priority first. List.Sort is not stable, so
			// actions with equal priority may swap places.
			nextActionsWrapper.Sort((n1, n2) => n1.Priority.CompareTo(n2.Priority));
			nextActionGridViewControl.AddNewActionSet(nextActionsWrapper);
			nextActionGridViewControl.BindControl();
			nextActionGridViewControl.ConfigureControl();
			this.Icon = Telerik.VS.Data.Design.Properties.Resources.OpenAccess;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// OK button click event handler.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// If running the actions throws, Close is never reached and the dialog stays open.
			nextActionGridViewControl.ExecuteSelectedActions();
			this.Close();
		}


		/// <summary>
		/// Cancel button click event handler.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion
	}
}
