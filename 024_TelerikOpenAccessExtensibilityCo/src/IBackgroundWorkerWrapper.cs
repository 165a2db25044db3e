using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Abstraction over BackgroundWorker, so that code can run or be tested without the concrete
    /// component.
    /// </summary>
    public interface IBackgroundWorkerWrapper
    {
        /// <summary>
        /// Gets a value indicating whether the application has requested cancellation of a background operation.
        /// </summary>
        bool CancellationPending
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the System.ComponentModel.BackgroundWorker is 
        /// running an asynchronous operation.
        /// </summary>
        bool IsBusy
        {
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the System.ComponentModel.BackgroundWorker can report progress updates.
        /// </summary>
        bool WorkerReportsProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the System.ComponentModel.BackgroundWorker supports asynchronous cancellation.
        /// </summary>
        bool WorkerSupportsCancellation
        {
            get;
            set;
        }

        /// <summary>
        /// Occurs when System.ComponentModel.BackgroundWorker.RunWorkerAsync() is called.
        /// </summary>
        event DoWorkEventHandler DoWork;

        /// <summary>
        /// Occurs when the System.ComponentModel.BackgroundWorker.ReportProgress(System.Int32) method is called.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Occurs when the background operation has completed, has been canceled, or has raised an exception.
        /// </summary>
        event RunWorkerCompletedEventHandler RunWorkerCompleted;

        /// <summary>
        /// Occurs when object is disposed by a call to Dispose() method.
        /// </summary>
        event EventHandler Disposed;

        /// <summary>
        /// Requests cancellation of a pending background operation.
        /// </summary>
        void CancelAsync();

        /// <summary>
        /// Raises the System.ComponentModel.BackgroundWorker.ProgressChanged event.
        /// </summary>
        /// <param name="percentProgress">percentage of completed progress</param>
        void ReportProgress(int percentProgress);

        /// <summary>
        /// Raises the System.ComponentModel.BackgroundWorker.ProgressChanged event.
        /// </summary>
        /// <param name="percentProgress">percentage of completed progress</param>
        /// <param name="userState">third parameter of ProgressChanged event</param>
        void ReportProgress(int percentProgress, object userState);

        /// <summary>
        /// Starts execution of a background operation.
        /// </summary>
        void RunWorkerAsync();

        /// <summary>
        /// Starts execution of a background operation.
        /// </summary>
        /// <param name="argument">parameter that will be passed to DoWork event</param>
        void RunWorkerAsync(object argument);

        /// <summary>
        /// Performs application-defined Dispose tasks.
        /// </summary>
        void Dispose();
    }
}
