using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using UI = Telerik.OpenAccess.Design;
using Telerik.VS.Data.Design.NextStepAction;

namespace Telerik.VS.Data.Design.Wizard.Pages
{
	/// <summary>
	/// Preview page for db-first.
	/// </summary>
	public class Preview_Page : Telerik.OpenAccess.Design.Wizard.Pages.Preview_Page
	{
		#region .ctor

		public Preview_Page()
			: base()
		{
		}

		#endregion .ctor

		#region Protected methods

		/// <summary>
		/// Create next action for the update-from-database wizard.
		/// </summary>
		/// <param name="classAbstractNextStepAction">Contains the type of UI to open for the next action.</param>
		/// <param name="path">Path of the model.</param>
		protected override NextStepAction_Base CreateNextStepAction(string classAbstractNextStepAction, string path)
		{
			// Both arguments are ignored; this always creates an update-from-database action.
			NextStepAction_Base nextStepAction = new NextAction_UpdateFromDatabase();
			// The value stored under this key must be a ReadOnlyCollection of string pairs, or the
			// cast throws.
			nextStepAction.ParametersList = (ReadOnlyCollection<KeyValuePair<string, string>>)m_taskSpawner.Parameters[Core.NextStepAction.UpdateNextStepAction.NextStepActionParametersKey];

			return nextStepAction;
		}

		#endregion
	}
}
