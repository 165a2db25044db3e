using System.ComponentModel;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// A <see cref="BackgroundWorker"/> behind the <see cref="IBackgroundWorkerWrapper"/> contract.
    /// </summary>
    public class BackgroundWorkerWrapper : BackgroundWorker, IBackgroundWorkerWrapper
    {
    }
}
