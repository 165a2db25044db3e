namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that allows an add-in provider into GPS.
    /// </summary>
    public interface IWorkflowProvider
    {
        /// <summary>
        /// Gets the workflow.
        /// </summary>
        /// <returns>The workflow.</returns>
        IWorkflow GetWorkflow();
    }
}
