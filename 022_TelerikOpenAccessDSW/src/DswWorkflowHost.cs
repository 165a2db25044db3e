using System;
using System.ComponentModel;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Hosts the wizard's steps: gives them the services of the wizard's service container, keeps
    /// the step shown and its navigation state, and passes the user's Next, Back, Finish and
    /// Cancel on to the workflow. The wizard's window shows the step and the buttons from its
    /// properties.
    /// </summary>
    public class DswWorkflowHost : IWorkflowHost, INotifyPropertyChanged
    {
        private readonly IServiceProvider services;
        private bool canNavigateForward;
        private bool canNavigateBack;
        private bool canFinish;
        private object currentView;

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
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the finish engine has completed the wizard's work.
        /// </summary>
        public event EventHandler Finished;

        public bool CanNavigateForward
        {
            get { return this.canNavigateForward; }
            set { this.canNavigateForward = value; this.OnPropertyChanged("CanNavigateForward"); }
        }

        public bool CanNavigateBack
        {
            get { return this.canNavigateBack; }
            set { this.canNavigateBack = value; this.OnPropertyChanged("CanNavigateBack"); }
        }

        public bool CanFinish
        {
            get { return this.canFinish; }
            set { this.canFinish = value; this.OnPropertyChanged("CanFinish"); }
        }

        /// <summary>
        /// The view of the step shown now.
        /// </summary>
        public object CurrentView
        {
            get { return this.currentView; }
            private set { this.currentView = value; this.OnPropertyChanged("CurrentView"); }
        }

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

        internal void OnFinished()
        {
            Raise(this.Finished);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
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
