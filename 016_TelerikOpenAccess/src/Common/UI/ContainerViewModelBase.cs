/*
 * Hosts a dialog made of several part view models, each coming from a registration that may carry
 * child registrations. The constructor calls the abstract RegisterViews and stores its list as
 * RegisteredViewModels. PartViewModels flattens that list on first read into one list, each
 * top-level instance followed by its children. All parts share one IStoreDataContainer Session,
 * which is created on first read and handed to every part by InitializePages. Finish and Cancel
 * pass the call to every part, set DialogResult and hide the view. The button commands are created
 * once and call those methods.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class ContainerViewModelBase<TView> : ViewModelBase<TView> where TView : IContainerView
    {
        private ICommand finishCommand;
        private ICommand cancelCommand;
        private ICommand testCommand;
        private IStoreDataContainer session;

        public ContainerViewModelBase(TView view)
            : base(view)
        {
            // RegisterViews is a virtual call made from the base constructor, so an override runs
            // before the derived class's own constructor body and cannot rely on fields that body
            // assigns.
            RegisteredViewModels = RegisterViews();
        }

        public virtual string FinishButtonText
        {
            get { return "Finish"; }
        }

        public virtual string CancelButtonText
        {
            get { return "Cancel"; }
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

        public abstract string Title { get; }

        public bool DialogResult { get; set; }

        private IList<IViewModelRegistration> registeredViewModels;
        public IList<IViewModelRegistration> RegisteredViewModels
        {
            get
            {
                return registeredViewModels;
            }
            set
            {
                registeredViewModels = value;
                // Dropping the cached list makes the next read of PartViewModels rebuild it from
                // the new registrations.
                partViewModels = null;
            }
        }

        private IList<IPartViewModel> partViewModels;
        public IList<IPartViewModel> PartViewModels
        {
            get
            {
                // Built once and kept: registrations A (children A1, A2) and B give the order A,
                // A1, A2, B. Only one level of children is flattened, so grandchildren are not
                // included.
                if (partViewModels == null)
                {
                    partViewModels = new List<IPartViewModel>();
                    foreach (var pageRegistration in this.RegisteredViewModels)
                    {
                        partViewModels.Add(pageRegistration.ViewModelInstance);

                        foreach (var childRegistration in pageRegistration.ChildRegistrations)
                        {
                            partViewModels.Add(childRegistration.ViewModelInstance);
                        }
                    }
                }

                return partViewModels;
            }
        }


        public ICommand FinishCommand
        {
            get
            {
                // The ?? assignment creates the command on the first read only, so every binding
                // gets the same instance.
                return finishCommand ??
                    (finishCommand = new RelayCommand(o => this.Finish(), p => this.CanExecuteFinishAction));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??
                    (cancelCommand = new RelayCommand(o => this.Cancel(), p => this.CanExecuteCancelAction));
            }
        }

        public ICommand TestCommand
        {
            get
            {
                return testCommand ??
                    (testCommand = new RelayCommand(this.TestCommandHandler, this.CanExecuteTestCommand));
            }
        }

        public virtual bool CanExecuteFinishAction
        {
            get { return true; }
        }

        public virtual bool CanExecuteCancelAction
        {
            get { return true; }
        }

        protected IStoreDataContainer Session
        {
            get
            {
                // A subclass may assign Session before the parts are initialized; otherwise an
                // empty StoreDataContainer is created here on first use.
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
            // Reset so that a dialog initialized again starts as not confirmed.
            this.DialogResult = false;

            if (this.PartViewModels == null)
            {
                return;
            }

            foreach (IPartViewModel partViewModel in this.PartViewModels)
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

            // Every part's Finish runs before DialogResult becomes true and the view is hidden.
            foreach (IPartViewModel partViewModel in this.PartViewModels)
            {
                partViewModel.Finish();
            }

            this.DialogResult = true;

            this.View.Hide();
        }

        public virtual void Cancel()
        {
            this.DialogResult = false;

            foreach (IPartViewModel item in this.PartViewModels)
            {
                item.Cancel();
            }

            // Hide is called only when the view is a WPF Window that is currently visible; any
            // other view is left as it is.
            Window window = this.View as Window;
            if (window != null && window.Visibility == Visibility.Visible)
            {
                this.View.Hide();
            }
        }

        internal virtual void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public virtual void TestCommandHandler(object p)
        {
        }

        public virtual bool CanExecuteTestCommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Called once, from the constructor; the returned list defines the pages and their order.
        /// </summary>
        public abstract IList<IViewModelRegistration> RegisterViews();
    }
}
