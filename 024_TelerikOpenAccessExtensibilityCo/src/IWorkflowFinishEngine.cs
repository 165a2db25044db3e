namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for object that will handle finish operations for workflow.
    /// </summary>
    public interface IWorkflowFinishEngine
    {
        /// <summary>
        /// Called when the last item in the workflow is finished but before IWorkflow.Dispose is called.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        void Finish(IServiceLocator serviceLocator);
    }
}
