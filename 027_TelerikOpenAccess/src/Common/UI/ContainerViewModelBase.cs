/*
 * Base view model for a dialog that hosts a set of part view models registered by the derived
 * class. The constructor calls RegisterViews, and PartViewModels flattens those registrations into
 * a cached list: each top-level registration plus one level of children. InitializePages, Finish
 * and the commands all work over that list. InitializePages hands one shared Session container to
 * every part. Finish calls each part's Finish, then closes the view with DialogResult true; Cancel
 * closes it with DialogResult false. The Finish, Cancel and Test commands are created on first
 * read and reused after that.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class ContainerViewModelBase<TView> : ViewModelBase<TView>
            where TView : IContainerView
    {
        private ICommand finishCommand;
        private ICommand cancelCommand;
        private ICommand testCommand;
        private IStoreDataContainer session = null;
        private IList<IPartViewModel> partViewModels;
        private IList<IViewModelRegistration> registeredViewModels;

        public abstract string Title { get; }

        public abstract IList<IViewModelRegistration> RegisterViews();

        public ContainerViewModelBase(TView view) : base(view)
        {
            // RegisterViews is called from this constructor, before any derived constructor body
            // runs, so an override must not depend on fields the derived constructor sets.
            this.RegisteredViewModels = this.RegisterViews();
        }

        public virtual string FinishButtonText
        {
            get { return "Finish"; }
        }

        public virtual string TestButtonText
        {
            get { return "Test"; }
        }

        public virtual bool IsTestButtonVisible
        {
            get { return false; }
        }

        public virtual bool IsCancelButtonVisible
        {
            get { return true; }
        }

        public bool DialogResult { get; set; }

        public IList<IViewModelRegistration> RegisteredViewModels
        {
            get
            {
                return this.registeredViewModels;
            }
            set
            {
                this.registeredViewModels = value;
                // Clearing the cache makes the next read of PartViewModels rebuild the flat list
                // from the new registrations.
                this.partViewModels = null;
            }
        }

        public ICommand FinishCommand
        {
            get
            {
                return this.finishCommand ?? (this.finishCommand = new RelayCommand(o => this.Finish()));
            }
        }

        public IList<IPartViewModel> PartViewModels
        {
            get
            {
                if (this.partViewModels == null)
                {
                    this.partViewModels = new List<IPartViewModel>();

                    // Only two levels are walked: each registration's instance, then its direct
                    // children's instances, so a grandchild registration's view model is not in
                    // the list. Example: registrations A (children A1, A2) and B give the list A,
                    // A1, A2, B.
                    foreach (var registration in this.RegisteredViewModels)
                    {
                        this.partViewModels.Add(registration.ViewModelInstance);

                        foreach (var childRegistration in registration.ChildRegistrations)
                        {
                            this.partViewModels.Add(childRegistration.ViewModelInstance);
                        }
                    }
                }

                return this.partViewModels;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(o => this.Cancel()));
            }
        }

        public ICommand TestCommand
        {
            get
            {
                if (this.testCommand == null)
                {
                    // Unlike Finish and Cancel, the test command's handler and enable check are
                    // virtual methods, so derived classes override them instead of replacing the
                    // command.
                    this.testCommand = new RelayCommand(this.TestCommandHandler, this.CanExecuteTestCommand);
                }

                return this.testCommand;
            }
        }

        protected IStoreDataContainer Session
        {
            get
            {
                // A container is created on first read when none was assigned. The same container
                // is passed to every part in InitializePages, so parts share their data through
                // it.
                if (this.session == null)
                {
                    this.session = new StoreDataContainer();
                }

                return this.session;
            }
            set
            {
                this.session = value;
            }
        }

        protected virtual void InitializePages()
        {
            // Reset so a dialog that is initialized again after an earlier Finish starts as not
            // accepted.
            this.DialogResult = false;

            if (this.PartViewModels == null)
            {
                return;                
            }

            foreach (var partViewModel in this.PartViewModels)
            {
                partViewModel.Initialize(this.Session);
            }
        }

        public virtual void Finish()
        {
            if (this.PartViewModels == null)
            {
                this.DialogResult = false;
                return;
            }

            // Every part's Finish runs, in list order, before the result is set and the view is
            // closed.
            foreach (var partViewModel in this.PartViewModels)
            {
                partViewModel.Finish();                
            }

            // DialogResult is set before Close, so code reacting to the close already sees the
            // accepted result.
            this.DialogResult = true;
            this.View.Close();
        }

        public virtual void Cancel()
        {
            this.DialogResult = false;
            this.View.Close();
        }

        public virtual void TestCommandHandler(object p)
        {
        }

        public virtual bool CanExecuteTestCommand(object p)
        {
            // Returning true keeps the Test command enabled unless a derived class overrides this.
            return true;
        }
    }
}
