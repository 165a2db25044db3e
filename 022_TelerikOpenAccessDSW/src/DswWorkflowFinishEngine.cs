using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Ends the wizard: writes the changed solution model to Visual Studio, then lets the engine
    /// complete the service (its NuGet packages are installed only after the user agrees), and
    /// tells the wizard's host that the wizard is done.
    /// </summary>
    public class DswWorkflowFinishEngine : IWorkflowFinishEngine
    {
        public void Finish(IServiceLocator serviceLocator)
        {
            IWorkflowStateService state = serviceLocator.GetService<IWorkflowStateService>();
            ISolution solution = state.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
            if (solution != null)
            {
                serviceLocator.GetService<ISolutionModelService>().SaveSolution(solution);
            }

            ServiceGenerationSettings settings = state.GetValue(DswWorkflowProvider.ServiceGenerationSettingsAddInKey) as ServiceGenerationSettings;
            ServiceTypeChoice serviceType = state.GetValue(DswWorkflowProvider.ServiceGenerationEngineAddInKey) as ServiceTypeChoice;
            if (settings != null && serviceType != null)
            {
                serviceType.Engine.CompleteGeneration(settings);
            }

            DswWorkflowHost host = serviceLocator as DswWorkflowHost;
            if (host != null)
            {
                host.OnFinished();
            }
        }
    }
}
