using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Builds the Data Services Wizard: choose the domain model and the output projects, choose the
    /// entities and generate the service, then preview the changed solution. The keys name the
    /// values the steps share through the workflow state.
    /// </summary>
    public class DswWorkflowProvider : IWorkflowProvider
    {
        public const string SolutionAddInKey = "DSW.Solution";
        public const string CodeGenerationHelper = "DSW.CodeGenerationHelper";
        public const string ServiceGenerationEngineAddInKey = "DSW.ServiceGenerationEngine";
        public const string ServiceGenerationSettingsAddInKey = "DSW.ServiceGenerationSettings";
        public const string SelectedContextAddInKey = "DSW.SelectedContext";
        public const string SelectedOutputWebProjectNameAddInKey = "DSW.SelectedOutputWebProjectName";
        public const string SelectedOutputCodeBehindProjectNameAddInKey = "DSW.SelectedOutputCodeBehindProjectName";
        public const string SelectedOutputCodeBehindProjectFolderAddInKey = "DSW.SelectedOutputCodeBehindProjectFolder";
        public const string SourceProjectNameKey = "DSW.SourceProjectName";
        public const string SourceContextName = "DSW.SourceContextName";
        public const string HostProjectNameKey = "DSW.HostProjectName";

        private readonly ServiceTypeChoice serviceType;

        public DswWorkflowProvider(ServiceTypeChoice serviceType)
        {
            this.serviceType = serviceType;
        }

        public IWorkflow GetWorkflow()
        {
            InteractiveWorkflow workflow = new InteractiveWorkflow();
            IAddInWorkflowSlot first = CreateSlot(new SelectDomainModelAddIn());
            first.InitializeMethod = this.InitializeState;
            workflow.AddSlot(first);
            workflow.AddSlot(CreateSlot(new ServiceGenerationAddIn()));
            workflow.AddSlot(CreateSlot(new SolutionViewerAddIn()));
            return workflow;
        }

        /// <summary>
        /// Puts the solution, the code generation helper and the chosen service type into the
        /// workflow state before the first step runs.
        /// </summary>
        private void InitializeState(IAddInWorkflowSlot slot, IServiceLocator serviceLocator)
        {
            IWorkflowStateService state = serviceLocator.GetService<IWorkflowStateService>();
            state.SetValue(SolutionAddInKey, serviceLocator.GetService<ISolutionModelService>().GetSolution());
            state.SetValue(CodeGenerationHelper, serviceLocator.GetService<ICodeGenerationHelper>());
            state.SetValue(ServiceGenerationEngineAddInKey, this.serviceType);
        }

        private static IAddInWorkflowSlot CreateSlot(IAddIn addIn)
        {
            AddInWorkflowSlot slot = new AddInWorkflowSlot(AddInMultiplicity.Single);
            slot.AvailableAddIns.Add(addIn);
            return slot;
        }
    }
}
