/*
 * Adds a navigable tree of pages and validation on save to the container base. ViewModelItems
 * mirrors the registrations as ViewModelElement nodes, and SelectedItem marks the page shown.
 * Finish validates every part and, if any part is invalid, moves the selection to the first such
 * page instead of closing. InitializePages starts the selection on the first top-level page.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class DialogViewModelBase<TView>
            : ContainerViewModelBase<TView>
            where TView : IContainerView
    {
        private ViewModelElement selectedItem;        
        private ObservableCollection<ViewModelElement> viewModelItems;

        public DialogViewModelBase(TView view)
            : base(view)
        {
        }

        public ViewModelElement SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // Change notification is raised only when a different element is assigned.
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    this.OnPropertyChanged("SelectedItem");
                }
            }
        }

        public ObservableCollection<ViewModelElement> ViewModelItems
        {
            get
            {
                // Built once on first read and kept; like PartViewModels, it goes down only one
                // level of child registrations.
                if (this.viewModelItems == null)
                {
                    this.viewModelItems = new ObservableCollection<ViewModelElement>();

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

        public override string FinishButtonText
        {
            get 
            {
                return "Save";
            }
        }

        public override void Finish()
        {
            if (this.PartViewModels == null)
            {
                return;                
            }

            foreach (var partViewModel in this.PartViewModels)
            {
                // Validate runs on all parts first, so each one updates IsDataValid before the
                // check below.
                partViewModel.Validate();
            }

            // The first invalid part in PartViewModels order wins. For example, with A, A1, B
            // where A1 and B are invalid, A1 is selected.
            var invalidViewModel = this.PartViewModels.FirstOrDefault(x => !x.IsDataValid);

            if (invalidViewModel != null)
            {
                // The dialog stays open; base.Finish, which closes the view, is reached only when
                // every part is valid.
                this.SelectedItem = this.GetInnerElementForViewModel(this.ViewModelItems, invalidViewModel);               
            }
            else
            {
                base.Finish();
            }
        }

        /// <summary>
        /// Depth-first search that checks an element's sub-items before the element itself. So when
        /// a parent and its child element hold the same view model instance, the child element is
        /// returned. Returns null when no element holds the view model.
        /// </summary>
        private ViewModelElement GetInnerElementForViewModel(IList<ViewModelElement> elements, IPartViewModel viewModel)
        {
            foreach (var element in elements)
            {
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

        protected override void InitializePages()
        {
            base.InitializePages();

            // Null when there are no registrations.
            this.SelectedItem = this.ViewModelItems.FirstOrDefault();
        }
    }
}
