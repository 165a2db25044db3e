using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Hosts the wizard's steps: gives them the services of the wizard's service container, keeps
    /// the step shown and its navigation state, and passes the user's Next, Back, Finish and
    /// Cancel on to the workflow.
    /// </summary>
    public class DswWorkflowHost : IWorkflowHost
    {
        private readonly IServiceProvider services;

        public DswWorkflowHost(IServiceProvider services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            this.services = services;
        }

        public event EventHandler NavigateBack;
        public event EventHandler NavigateForward;
        public event EventHandler RequestFinish;
        public event EventHandler RequestCancel;

        public bool CanNavigateForward { get; set; }
        public bool CanNavigateBack { get; set; }
        public bool CanFinish { get; set; }

        /// <summary>
        /// The view of the step shown now.
        /// </summary>
        public object CurrentView { get; private set; }

        public TService GetService<TService>()
        {
            return (TService)this.services.GetService(typeof(TService));
        }

        public void ShowAddInView(object addInView)
        {
            this.CurrentView = addInView;
        }

        public void Next()
        {
            Raise(this.CanNavigateForward ? this.NavigateForward : null);
        }

        public void Back()
        {
            Raise(this.CanNavigateBack ? this.NavigateBack : null);
        }

        public void Finish()
        {
            Raise(this.CanFinish ? this.RequestFinish : null);
        }

        public void Cancel()
        {
            Raise(this.RequestCancel);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
