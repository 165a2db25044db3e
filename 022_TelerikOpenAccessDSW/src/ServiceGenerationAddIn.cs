/*
 * Runs the wizard step that generates the service. It loads its inputs from the shared workflow
 * state: the solution, the selected context, the web output project name, the code-behind project
 * name and folder, the chosen engine and the code generation helper. Missing inputs are turned
 * into a handled error during initialization. Validation and saving read the same state keys again
 * and pass them to the view model, which does the actual generation. After a failed generation, or
 * on reset of a finished step, the workflow state gets a fresh solution and loses its saved
 * generation settings.
 */
using System;
using System.ComponentModel.Composition;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
	/// <summary>
	/// An <see cref="ServiceGenerationAddIn"/> service generation functionality.
	/// </summary>
	public class ServiceGenerationAddIn : DswAddIn<ServiceGenerationViewModel, IServiceGenerationView>, IServiceGenerationAddIn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceGenerationAddIn"/> class.
		/// </summary>
		public ServiceGenerationAddIn()
			: base()
		{
		}

		#region Properties

		/// <summary>
		/// This step reports a fixed priority of 0.
		/// </summary>
		public override int Priority
		{
			get
			{
				return 0;
			}
		}

		#endregion

		#region Methods

		protected override bool InitializeViewModelCore(ServiceGenerationViewModel viewModel)
		{
			try
			{
				// Each required value is checked in turn and the first missing one throws, so only
				// one error is reported even when several are absent.
				ISolution solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
				if (solution == null)
				{
					throw new InvalidOperationException(ExceptionMessages.SolutionMissingInState);
				}

				Context context = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedContextAddInKey) as Context;
				if (context == null || context.MetadataContainer == null)
				{
					throw new InvalidOperationException(ExceptionMessages.ContextMissingInState);
				}

				string webOutputProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
				if (string.IsNullOrEmpty(webOutputProjectName))
				{
					throw new InvalidOperationException(ExceptionMessages.WebOutputProjectMissingInState);
				}

				string codeBehindProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectNameAddInKey) as string;
				if (string.IsNullOrEmpty(codeBehindProjectName))
				{
					throw new InvalidOperationException(ExceptionMessages.CodeBehindProjectMissingInState);
				}

				string outputCodeBehindProjectFolder = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectFolderAddInKey) as string;
				if (string.IsNullOrEmpty(outputCodeBehindProjectFolder))
				{
					throw new InvalidOperationException(ExceptionMessages.CodeBehindProjectFolderMissingInState);
				}

				viewModel.ServiceLocator = base.ServiceLocator;
				// Engine is read with an "as" cast and no check, so a missing or differently typed
				// entry leaves it null.
				viewModel.Engine = this.WorkflowStateService.GetValue(DswWorkflowProvider.ServiceGenerationEngineAddInKey) as ServiceTypeChoice;
				viewModel.Context = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedContextAddInKey) as Context;
				viewModel.Solution = solution;
				viewModel.CodeBehindProjectName = codeBehindProjectName;
				viewModel.SetCodeGenerationHelper(this.WorkflowStateService.GetValue(DswWorkflowProvider.CodeGenerationHelper) as ICodeGenerationHelper);
			}
			catch (Exception exception)
			{
				// Any exception from the block, including the checks above, goes to the helper
				// with the view, and the step reports that initialization failed instead of
				// passing the exception on.
				ServiceGenerationAddInHelper.Instance.HandleInitializeViewModelException(viewModel.View, this, exception);
				return false;
			}

			return base.InitializeViewModelCore(viewModel);
		}

		protected override bool ValidateRequiredFields(ServiceGenerationViewModel viewModel)
		{
			ISolution solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
			string webOutputProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
			string codeBehindProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectNameAddInKey) as string;
			string outputCodeBehindProjectFolder = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectFolderAddInKey) as string;

			// The view model's own check runs first, and the base validation runs only when it
			// passes.
			return viewModel.IsDataValid(solution, webOutputProjectName, codeBehindProjectName, outputCodeBehindProjectFolder) &&
							base.ValidateRequiredFields(viewModel);
		}

		protected override bool SaveData(ServiceGenerationViewModel viewModel)
		{
			ISolution solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
			string webOutputProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
			string codeBehindProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectNameAddInKey) as string;
			string outputCodeBehindProjectFolder = this.WorkflowStateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectFolderAddInKey) as string;

			// The same four state values that were validated are handed to the view model, which
			// generates the service into the solution.
			bool result = viewModel.GenerateService(solution, webOutputProjectName, codeBehindProjectName, outputCodeBehindProjectFolder);

			if (!result)
			{
				// A failed generation may have left partial changes, so the solution in the
				// workflow state is replaced before false is returned; the base SaveData is then
				// skipped by the &&.
				this.ResetSolutionChanges();
			}

			return result && base.SaveData(viewModel);
		}

		protected override bool ResetData(ServiceGenerationViewModel viewModel)
		{
			// Changes are rolled back only when the step had finished, that is after a generation
			// ran.
			if (this.IsFinished)
			{
				this.ResetSolutionChanges();
			}

			return base.ResetData(viewModel);
		}

		protected virtual void ResetSolutionChanges()
		{
			// The solution is reloaded from the solution model service and put back into the
			// workflow state, and the saved generation settings are set to null.
			ISolution solution = this.SolutionModelService.GetSolution();
			this.WorkflowStateService.SetValue(DswWorkflowProvider.SolutionAddInKey, solution);
			this.WorkflowStateService.SetValue(DswWorkflowProvider.ServiceGenerationSettingsAddInKey, null);
		}

		#endregion
	}
}
