/*
 * Adds page navigation, an optional header part, validation and page activation to the container
 * dialog. The constructor takes the header from RegisterHeaderView and, for a DialogView, sends
 * its cancel event through CancelCommand. ViewModelItems mirrors the registrations as a tree for
 * the view. SelectedViewModel deactivates the old page and activates the new one against the
 * session. Finish validates the header and all parts, and on failure selects the first invalid
 * page instead of closing. When validation passes, it finishes the header before the base Finish.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class DialogViewModelBase<TView> : ContainerViewModelBase<TView>
        where TView : IContainerView
    {
        public DialogViewModelBase(TView view)
            : base(view)
        {
            // Runs after the base constructor, so RegisteredViewModels is already filled when the
            // header is registered.
            IViewModelRegistration headerViewRegistration = this.RegisterHeaderView();
            if (headerViewRegistration != null)
            {
                this.HeaderViewModel = headerViewRegistration.ViewModelInstance;
            }

            DialogView controlsDialog = view as DialogView;
            if (controlsDialog != null)
            {
                // Sending the view's cancel event through the command means CanExecuteCancelAction
                // can stop it.
                controlsDialog.DialogCanceled += DialogViewModelBase_DialogCanceled;
            }
        }

        private void DialogViewModelBase_DialogCanceled(object sender, System.EventArgs e)
        {
            // When CanExecute returns false the cancel event is ignored and the parts are not
            // cancelled.
            if (this.CancelCommand.CanExecute(null))
            {
                this.CancelCommand.Execute(null);
            }
        }

        public IPartViewModel HeaderViewModel { get; set; }

        private ViewModelElement selectedItem;
        /// <summary>
        /// The selected node of the pages tree of the dialog view.
        /// </summary>
        public ViewModelElement SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    this.OnPropertyChanged("SelectedItem");
                }
            }
        }

        private ObservableCollection<ViewModelElement> viewModelItems;
        /// <summary>
        /// The pages as a tree, built once on the first read.
        /// </summary>
        public ObservableCollection<ViewModelElement> ViewModelItems
        {
            get
            {
                if (this.viewModelItems == null)
                {
                    this.viewModelItems = new ObservableCollection<ViewModelElement>();

                    // The tree has the same one-level shape as PartViewModels. It is built once,
                    // so assigning RegisteredViewModels later does not rebuild it.
                    foreach (var registration in this.RegisteredViewModels)
                    {
                        var element = new ViewModelElement(registration);

                        foreach (var childRegistration in registration.ChildRegistrations)
                        {
                            element.SubItems.Add(new ViewModelElement(childRegistration));
                        }

                        this.viewModelItems.Add(element);
                    }
                }

                return this.viewModelItems;
            }
        }

        public bool SingleView
        {
            // Counts only top-level registrations, so one page with child pages still counts as a
            // single view.
            get { return this.RegisteredViewModels.Count == 1; }
        }

        public virtual int DialogWidth
        {
            get { return 700; }
        }

        public virtual int DialogHeight
        {
            get { return 660; }
        }

        private IPartViewModel selectedViewModel;
        public IPartViewModel SelectedViewModel
        {
            get
            {
                return this.selectedViewModel;
            }
            set
            {
                if (this.selectedViewModel != value)
                {
                    // Order matters: the old page is deactivated while the field still holds it,
                    // then the new page is activated, and only then are listeners notified.
                    OnSelectedViewModelChanging();

                    this.selectedViewModel = value;

                    OnSelectedViewModelChanged();

                    this.OnPropertyChanged("SelectedViewModel");
                }
            }
        }

        public override string FinishButtonText
        {
            get { return "OK"; }
        }

        public virtual bool IsFinishButtonDefault
        {
            get { return false; }
        }

        public override void Finish()
        {
            if (this.PartViewModels == null)
            {
                // No part runs Finish and DialogResult is left unchanged.
                return;
            }

            if (!this.ValidateDialog())
            {
                // The dialog stays open; ValidateDialog has already selected the failing page.
                return;
            }

            if (this.HeaderViewModel != null)
            {
                this.HeaderViewModel.Finish();
            }

            base.Finish();
        }

        protected bool ValidateDialog()
        {
            ////First validate the header
            if (this.HeaderViewModel != null)
            {
                // When the header is invalid the method returns before any page is validated.
                this.HeaderViewModel.Validate();
                if (!this.HeaderViewModel.IsDataValid)
                {
                    return false;
                }
            }

            // Every page is validated before the search, so each one refreshes its own error state
            // and not just the first.
            foreach (IPartViewModel pageViewModel in this.PartViewModels)
            {
                pageViewModel.Validate();
            }

            // Takes the first invalid part in flattened order: with A, A1, A2, B where A1 and B
            // are invalid, A1 is chosen.
            IPartViewModel invalidPart = this.PartViewModels.FirstOrDefault(x => !x.IsDataValid);
            if (invalidPart != null)
            {
                this.SelectedViewModel = invalidPart;
                // Finds the tree node for that part so the tree selection matches the displayed
                // page.
                this.SelectedItem = this.GetInnerElementForViewModel(this.ViewModelItems, invalidPart);
                SelectedViewModel.FocusInvalidChildView();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Depth-first search that checks children before their parent.
        /// </summary>
        private ViewModelElement GetInnerElementForViewModel(IList<ViewModelElement> elements, IPartViewModel viewModel)
        {
            foreach (var element in elements)
            {
                // Subitems are searched before the element itself, so when a view model sits at
                // both levels the deeper node is returned.
                var innerPage = this.GetInnerElementForViewModel(element.SubItems, viewModel);

                if (innerPage != null)
                {
                    return innerPage;
                }

                if (element.ViewModel == viewModel)
                {
                    return element;
                }
            }

            return null;
        }

        public virtual IViewModelRegistration RegisterHeaderView()
        {
            return null;
        }

        protected virtual void OnSelectedViewModelChanging()
        {
            if (this.SelectedViewModel != null)
            {
                SelectedViewModel.Deactivate(this.Session);
            }
        }

        protected virtual void OnSelectedViewModelChanged()
        {
            if (this.SelectedViewModel != null)
            {
                SelectedViewModel.Activate(this.Session);
            }
        }

        public override bool CanExecuteFinishAction
        {
            get
            {
                // Uses each part's current IsDataValid without calling Validate, so the button
                // reflects the last validation that ran.
                bool result = true;
                if (this.HeaderViewModel != null)
                {
                    result = this.HeaderViewModel.IsDataValid;
                }

                if (result && this.PartViewModels != null)
                {
                    result = PartViewModels.All(x => x.IsDataValid);
                }

                return result;
            }
        }

        protected override void InitializePages()
        {
            // The base method resets DialogResult and initializes the parts first, so the header
            // is initialized after them.
            base.InitializePages();

            if (this.HeaderViewModel != null)
            {
                this.HeaderViewModel.Initialize(this.Session);
            }

            // With no registrations SelectedItem becomes null and no page is activated.
            this.SelectedItem = this.ViewModelItems.FirstOrDefault();

            IViewModelRegistration registration = this.RegisteredViewModels.FirstOrDefault();
            if (registration == null)
            {
                return;
            }

            // Setting this runs OnSelectedViewModelChanging and OnSelectedViewModelChanged, which
            // activate the first page with the session.
            this.SelectedViewModel = registration.ViewModelInstance;
        }
    }
}
