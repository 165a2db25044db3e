/*
 * Drives a step-by-step wizard on top of a container view model, with a WizardPageSequence
 * deciding which registered page is current and the Previous and Next commands moving through it.
 * Each move deactivates the outgoing page's view model against the shared Session, then activates
 * the incoming one and publishes it as CurrentPageViewModel. Until InitializeViewModelSequence has
 * built a sequence, the navigation gates report false and the Previous and Next actions do
 * nothing. Going forward requires the current page to report valid data and to agree to navigate
 * forward.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.SPI;
using System.Windows.Input;
using System.Collections;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class WizardViewModelBase<TView> : ContainerViewModelBase<TView>
        where TView : IContainerView
    {
        #region Fields
        private ICommand previousCommand;
        private ICommand nextCommand;
        private WizardPageSequence viewModelSequence;
        /// <summary>
        /// Holds the most recently activated page view model, and deactivating a page does not
        /// clear it.
        /// </summary>
        private IPartViewModel currentPageViewModel;
        #endregion

        #region Constructors
        public WizardViewModelBase(TView view) : base(view) { }
        #endregion

        #region Properties
        public IPartViewModel CurrentPageViewModel
        {
            get { return currentPageViewModel; }
            set
            {
                if(currentPageViewModel != value)
                {
                    currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }

        /// <summary>
        /// Finish is allowed only when a sequence exists, a current page exists with valid data,
        /// and the sequence says the wizard can finish.
        /// </summary>
        public override bool CanExecuteFinishAction
        {
            get { return this.ViewModelSequence != null && this.CurrentPageViewModel != null && this.CurrentPageViewModel.IsDataValid && this.viewModelSequence.CanFinishWizard; }
        }

        /// <summary>
        /// Going back does not check the current page's data, so the user can leave an invalid page
        /// backwards.
        /// </summary>
        public virtual bool CanExecutePreviousAction
        {
            get { return this.ViewModelSequence != null && this.ViewModelSequence.CanMoveToPreviousPage; }
        }

        public virtual bool CanExecuteNextAction
        {
            get { return this.ViewModelSequence != null && this.CurrentPageViewModel != null && (this.viewModelSequence.CanMoveToNextPage && this.CurrentPageViewModel.IsDataValid); }
        }

        public ICommand PreviousCommand
        {
            get
            {
                if(previousCommand == null)
                {
                    // The commands are created once, but their can-execute delegates read the
                    // properties at each query, so the enabled state follows the current page.
                    previousCommand = new RelayCommand((o) => { PreviousAction(); }, (p) => CanExecutePreviousAction);
                }
                return previousCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if(nextCommand == null)
                {
                    nextCommand = new RelayCommand(o => { NextAction(); }, p => CanExecuteNextAction);
                }
                return nextCommand;
            }
        }

        internal WizardPageSequence ViewModelSequence
        {
            get { return viewModelSequence; }
            set { viewModelSequence = value; }
        }
        #endregion

        #region Methods
        public virtual void PreviousAction()
        {
            if (!CanExecutePreviousAction)
                return;
            // The old page is deactivated before the sequence moves, so it releases its Session
            // work before the new page activates. Going back runs no transition action.
            IViewModelRegistration oldRegistration = this.ViewModelSequence.CurrentPage;
            this.DeactivatePage(oldRegistration);
            IViewModelRegistration newRegistration = this.ViewModelSequence.PreviousPage();
            this.ChangeCurrentPage(newRegistration);
        }

        protected override void InitializePages()
        {
            this.InitializeViewModelSequence(this.RegisteredViewModels);
        }

        /// <summary>
        /// Calls base.InitializePages directly, which does not re-enter this class's override. The
        /// same registrations then build the sequence, and the reset activates its first page.
        /// </summary>
        protected internal void InitializeViewModelSequence(IEnumerable<IViewModelRegistration> viewModelSequence)
        {
            this.RegisteredViewModels = new List<IViewModelRegistration>(viewModelSequence);
            base.InitializePages();
            this.ViewModelSequence = new WizardPageSequence(viewModelSequence);
            this.ResetViewModelSequence();
        }

        /// <summary>
        /// Only activates the new page: the page that was current before the reset gets no
        /// Deactivate call from this method.
        /// </summary>
        public virtual void ResetViewModelSequence()
        {
            if (this.ViewModelSequence == null)
                return;

            this.ViewModelSequence.ResetSequence();
            IViewModelRegistration newRegistration = this.ViewModelSequence.CurrentPage;
            if (newRegistration != null)
                this.ChangeCurrentPage(newRegistration);

        }

        /// <summary>
        /// Forwards to the sequence, and does nothing before a sequence has been initialized.
        /// </summary>
        public void ChangeNextViewModelSequence(IEnumerable<IViewModelRegistration> nextViewModelSequence)
        {
            if (this.ViewModelSequence != null)
            {
                this.ViewModelSequence.ChangeNextViewModelSequence(nextViewModelSequence);
            }
        }

        /// <summary>
        /// Besides the gate, the page itself may refuse through CanNavigateForward. The old page is
        /// deactivated, and then its transition action runs before NextPage is computed, so any
        /// change the action makes to the sequence decides which page comes next.
        /// </summary>
        public virtual void NextAction()
        {
            if (!CanExecuteNextAction || !CanNavigateForward())
                return;

            IViewModelRegistration oldRegistration = this.ViewModelSequence.CurrentPage;
            DeactivatePage(oldRegistration);

            //execute transition action if it exists
            if (oldRegistration != null && oldRegistration.SequenceTransitionAction != null)
                oldRegistration.SequenceTransitionAction();

            IViewModelRegistration newRegistration = this.ViewModelSequence.NextPage();
            this.ChangeCurrentPage(newRegistration);
        }

        /// <summary>
        /// Skips everything if the current page refuses to go forward. Otherwise the current page
        /// is deactivated so it finishes its Session work before base.Finish runs.
        /// </summary>
        public override void Finish()
        {
            if (!CanNavigateForward())
                return;
            var currentRegistration = this.viewModelSequence.CurrentPage;
            this.DeactivatePage(currentRegistration);
            base.Finish();
        }

        public override void Cancel()
        {
            // Deactivates CurrentPageViewModel directly rather than through a registration, so
            // cancelling still works when no sequence exists.
            IPartViewModel partViewModel = this.CurrentPageViewModel;
            if (partViewModel != null)
                partViewModel.Deactivate(this.Session);
            base.Cancel();
        }

        /// <summary>
        /// With no current page, forward navigation is allowed; subclasses may add further
        /// conditions.
        /// </summary>
        protected virtual bool CanNavigateForward()
        {
            return this.CurrentPageViewModel == null || this.CurrentPageViewModel.CanNavigateForward();
        }

        /// <summary>
        /// A null registration or a null view model is ignored. On a ViewModelRegistration, reading
        /// ViewModelInstance creates the view model if it does not yet exist.
        /// </summary>
        internal void DeactivatePage(IViewModelRegistration pageRegistration)
        {
            if (pageRegistration != null)
            {
                IPartViewModel viewModel = pageRegistration.ViewModelInstance;
                if (viewModel != null)
                    viewModel.Deactivate(this.Session);
            }
        }

        /// <summary>
        /// The page is activated before it is published as CurrentPageViewModel, so listeners to
        /// that change see an active page. If the instance is null, the current page stays as it
        /// was.
        /// </summary>
        internal void ChangeCurrentPage(IViewModelRegistration pageRegistration)
        {
            if (pageRegistration != null)
            {
                IPartViewModel viewModel = pageRegistration.ViewModelInstance;
                if (viewModel != null)
                {
                    viewModel.Activate(this.Session);
                    this.CurrentPageViewModel = viewModel;
                }
            }
        }
        #endregion
    }
}
