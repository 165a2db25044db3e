/*
 * Runs the last model-first wizard step: DoUpdate casts the task spawner to ModelFirst_Wizard,
 * reads both creation parameter sets from its pages, saves the settings, enables reverse mapping,
 * and queues and sends one NextAction_NewModelClass. Progress is reported at 0 and then 100, and
 * any exception goes to ReportException instead of escaping the handler.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.Design.Utilities;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.VS.Data.Design.NextStepAction;
using Telerik.VS.Data.Design.Wizards;
using UI = Telerik.OpenAccess.Design;
using Telerik.OpenAccess.Common.Utilities.Extensions;
using Telerik.VS.Data.Design.Wizards.ModelBuilder.ModelFirst.Utils;

namespace Telerik.VS.Data.Design.Wizard.Pages
{
	public class Preview_Page2 : Telerik.OpenAccess.Design.Wizard.Pages.Preview_Page
	{
		#region .ctor

		public Preview_Page2()
			: base()
		{
		}

		#endregion .ctor

		#region Event handlers

		public override void DoUpdate(object sender, EventArgs e)
		{
			try
			{
				// If the spawner is not a ModelFirst_Wizard, this cast throws and the catch below
				// reports it.
				ModelFirst_Wizard modelFirstWizard = (ModelFirst_Wizard)m_taskSpawner;
				var domainClassCreationParams = modelFirstWizard.GetPropertiesFromPages<IDomainClassCreationParams>();
				var modelFirstCreationParams = modelFirstWizard.GetPropertiesFromPages<IModelFirstCreationParams>();

				// Both sets are required; throwing here sends the missing-data case down the same
				// reporting path.
				if (domainClassCreationParams == null || modelFirstCreationParams == null)
				{
					throw new Exception("No model-first details found.");
				}

				modelFirstWizard.ReportProgress("Retrieving model first details.", 0);

				// Persist the user inputs listed in the Settings page of the ModelFirstWizard.
				Utils.SaveModelFirstData(domainClassCreationParams);

				// Generate next actions.
				modelFirstWizard.IDECallBack.SetReverseMappingEnabled(true);
				// The action's description later reads the template file name from
				// modelFirstCreationParams, which is why the null check above must stay.
				modelFirstWizard.NextStepActionHandler.AddNextStepAction(
					new NextAction_NewModelClass(
						domainClassCreationParams.ModelNamespace,
						domainClassCreationParams.DesignerSurfaceName,
						modelFirstCreationParams));
				modelFirstWizard.SendNextActions();

				modelFirstWizard.ReportProgress("Next actions sent.", 100);
			}
			catch (Exception ex)
			{
				ReportException(ex);
			}
		}

		#endregion Event handlers
	}
}
