namespace Telerik.OpenAccess.DSW
{
    using System;

    using Telerik.OpenAccess.Extensibility.Contracts;
    using Telerik.OpenAccess.Common.UI.ExceptionHandling;

    /// <summary>
    /// Represents the solution viewer add-in of the Data Service Generation wizard.
    /// </summary>
    public class SolutionViewerAddIn : DswAddIn<SolutionViewerViewModel, ISolutionViewerView>, ISolutionViewerAddIn
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private SolutionViewerViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolutionViewerAddIn" /> class.
        /// </summary>
        public SolutionViewerAddIn()
        {
        }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        public override int Priority
        {
            get
            {
                // A fixed priority of 10 sets where this add-in is ordered among the wizard's
                // add-ins.
                return 10;
            }
        }

        /// <summary>
        /// Initializes the view-model. Used internally by the DSW.
        /// </summary>
        /// <param name="viewModel">
        /// The view-model.
        /// </param>
        /// <returns>
        /// True if the initialization was successful.
        /// </returns>
        protected override bool InitializeViewModelCore(SolutionViewerViewModel viewModel)
        {
            try
            {
                // The solution has to be in the workflow state before this add-in starts. When it
                // is missing, an exception is thrown and handled below.
                var solution = this.WorkflowStateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
                if (solution == null)
                {
                    throw new InvalidOperationException(ExceptionMessages.SolutionMissingInState);
                }

                viewModel.Solution = solution;
            }
            catch (Exception e)
            {
                // Any failure, including a missing solution, is passed to the helper and ends
                // initialization with false. The base initialization then never runs.
                SolutionViewerAddInHelper.Instance.HandleInitializeViewModelException(viewModel.View, this, e);
                return false;
            }

            // The view model is stored only after a successful set-up, so the field stays null
            // when initialization fails.
            this.viewModel = viewModel;
            return base.InitializeViewModelCore(viewModel);
        }
    }
}
