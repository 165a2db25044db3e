using System;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>Defines the add-in that will allow the user to select the Telerik domain model to work with. This add-in should be used when the add-in should operate with 2 selected output projects - one for Telerik model artifacts and one for developer artifacts.</summary>
    public class SelectDomainModelAddIn : DswAddIn<SelectDomainModelViewModel, ISelectDomainModelView>, ISelectDomainModelAddIn
    {
        /// <summary>Initializes a new instance of the <see cref="SelectDomainModelAddIn"/> class.</summary>
        public SelectDomainModelAddIn()
            : base()
        {
        }

        /// <summary>
        /// Gets the addin priority. Lower number means higher priority.
        /// </summary>
        /// <value>The priority of the addin which indicates the order in which the addins are loaded.</value>
        public override int Priority
        {
            get
            {
                // A lower value means higher priority, so this add-in loads before add-ins with
                // values above 10.
                return 10;
            }
        }

        /// <summary>
        /// Initializes the view model core.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        protected override bool InitializeViewModelCore(SelectDomainModelViewModel viewModel)
        {
            // An already initialized view returns true without reading workflow state again and
            // without calling base. This keeps the current view model values and avoids a second
            // PropertyChanged subscription.
            if (this.IsViewInitialized(viewModel))
            {
                return true;
            }

            try
            {
                // The solution must already be in workflow state. A missing value, or one that is
                // not an ISolution, ends in the throw below, which the catch reports.
                ISolution solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;

                if (solution == null)
                {
                    throw new InvalidOperationException(ExceptionMessages.SolutionMissingInState);
                }

                // These 'as string' reads give null for a missing or non-string value. None of the
                // three names is required here.
                viewModel.SourceProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SourceProjectNameKey) as string;
                viewModel.SourceContextName = this.WorkflowStateService.GetValue(DswWorkflowProvider.SourceContextName) as string;
                viewModel.HostProjectName = this.WorkflowStateService.GetValue(DswWorkflowProvider.HostProjectNameKey) as string;

                viewModel.SolutionModelService = this.SolutionModelService;
                viewModel.Solution = solution;
            }
            catch (Exception ex)
            {
                // The failure is shown and logged, and false is returned. Base is skipped, so the
                // view model is not subscribed for navigation updates.
                SelectDomainModelAddInHelper.Instance.HandleInitializeViewModelException(viewModel.View, this, ex);
                return false;
            }

            return base.InitializeViewModelCore(viewModel);
        }

        /// <summary>Checks if all required data is entered.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if all required data is entered; false otherwise</returns>
        protected override bool ValidateRequiredFields(SelectDomainModelViewModel viewModel)
        {
            Context selectedContext = viewModel.SelectedContext;
            IProject selectedWebOutputProject = viewModel.SelectedWebOutputProject;
            IProject selectedCodeBehindProject = viewModel.SelectedCodeBehindProject;
            string newCodeBehindProjectName = viewModel.NewCodeBehindProjectName;

            // Every condition must hold before moving on: a context with a non-empty
            // ProjectUniqueName, both projects selected, and the view model's own IsDataValid
            // check.
            if (selectedContext == null ||
                string.IsNullOrEmpty(selectedContext.ProjectUniqueName) ||
                selectedWebOutputProject == null ||
                selectedCodeBehindProject == null ||
                !viewModel.IsDataValid())
            {
                return false;
            }

            return base.ValidateRequiredFields(viewModel);
        }

        /// <summary>Save the data in the data exchange component.<para>This method is called when operation completes successfully and MoveNextCommand is invoked.</para>
        /// <para>This gives the add-in implementation the opportunity to save the data entered by the user in the in the add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is saved successfully and the next state can be invoked; otherwise, false.</returns>
        protected override bool SaveData(SelectDomainModelViewModel viewModel)
        {
            try
            {
                // SelectedWebOutputProject is dereferenced without a check. If it is null, the
                // exception goes to the catch below and is reported as a save failure.
                string webOutputProjectName = viewModel.SelectedWebOutputProject.UniqueName;
                string codeBehindProjectFolder = viewModel.CodeBehindProjectFolder;
                string codeBehindProjectName = null;

                // When a new service library is requested, its entered name is stored and
                // SelectedCodeBehindProject is not consulted. That name may be null or empty,
                // because it is not checked here.
                if (viewModel.CreateServiceLibrary)
                {
                    codeBehindProjectName = viewModel.NewCodeBehindProjectName;
                }
                else
                {
                    if (viewModel.SelectedCodeBehindProject == null)
                    {
                        // The exception is caught below, so the user sees it as a save error and
                        // the step does not advance.
                        throw new InvalidOperationException(ExceptionMessages.SelectDomainModelSaveSelectedCodeBehindProjectIsNull);
                    }

                    codeBehindProjectName = viewModel.SelectedCodeBehindProject.UniqueName;
                }

                // The state is written only after all names are resolved, so a failure while
                // resolving them leaves these four keys unwritten by this call.
                this.WorkflowStateService.SetValue(DswWorkflowProvider.SelectedContextAddInKey, viewModel.SelectedContext);
                this.WorkflowStateService.SetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey, webOutputProjectName);
                this.WorkflowStateService.SetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectNameAddInKey, codeBehindProjectName);
                this.WorkflowStateService.SetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectFolderAddInKey, codeBehindProjectFolder);
            }
            catch (Exception ex)
            {
                SelectDomainModelAddInHelper.Instance.HandleSaveDataException(viewModel.View, this, ex);
                return false;
            }

            return base.SaveData(viewModel);
        }

        /// <summary>Restores the information from the data exchange component.<para>This method is called when back operation is selected and backward state is entered.</para>
        /// <para>This gives the add-in implementation the opportunity to restore the data that user entered previously in the current add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is restored successfully and the backward state can be entered</returns>
        protected override bool ResetData(SelectDomainModelViewModel viewModel)
        {
            try
            {
                // Unlike initialization, a missing or non-ISolution value is not treated as an
                // error here. Solution simply becomes null.
                viewModel.Solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
            }
            catch (Exception ex)
            {
                SelectDomainModelAddInHelper.Instance.HandleResetDataException(viewModel.View, this, ex);
                return false;
            }

            return base.ResetData(viewModel);
        }
    }
}
