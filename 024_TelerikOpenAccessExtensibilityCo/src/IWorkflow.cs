using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that allows intergration with GPS
    /// </summary>
    public interface IWorkflow : IDisposable
    {
        /// <summary>
        /// Runs the next item in the workflow.
        /// </summary>
        /// <param name="workflowHost">The workflow host.</param>
        /// <param name="finishEngine">The engine that executes finish operations for workflow.</param>
        void Run(IWorkflowHost workflowHost, IWorkflowFinishEngine finishEngine);
    }
}
