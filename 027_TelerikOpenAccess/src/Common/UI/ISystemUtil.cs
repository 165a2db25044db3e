using System.Diagnostics;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This interface allows the UI to run commands such as launching a new process or following a URL
    /// </summary>
    public interface ISystemUtil
    {
        /// <summary>
        /// The overloads take a URI or path, a prepared Process, or start info for a process.
        /// </summary>
        void StartProcess(string uri);
        void StartProcess(Process proccess);
        void StartProcess(ProcessStartInfo processInfo);

    }
}
