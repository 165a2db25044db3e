/*
 * Backs the solution preview tree. Whenever the solution, search text or changed-only flag
 * changes, it rebuilds a filtered tree of Item nodes on a background worker and publishes it as
 * SolutionForBinding. Each rebuild detaches the previous worker's handlers and requests
 * cancellation, so only the newest run can publish. The walk checks CancellationPending between
 * steps, and projects and folders are kept only when something beneath them survives the filter.
 * Selecting any node fills SelectedItemDescription with that file's text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.OpenAccess.DSW.Utilities;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    public class SolutionViewerViewModel : DswViewModel<ISolutionViewerView>
    {
        #region Fields
        /// <summary>
        /// The current rebuild worker. It is replaced on every rebuild and disposed with the view
        /// model.
        /// </summary>
        protected IBackgroundWorkerWrapper updateItemsWorker;
        private string searchString = string.Empty;
        /// <summary>
        /// Starts true, so the first tree shows only items whose state is not None.
        /// </summary>
        private bool showOnlyChangedItems = true;
        private ISolution solution;
        private List<IItem> solutionForBinding;
        private IItem selectedItem;
        private string selectedItemDescription;
        private bool isBusy;
        #endregion

        #region Constructors
        public SolutionViewerViewModel()
            : base(new SolutionViewerView())
        {}

        public SolutionViewerViewModel(ISolutionViewerView view)
            : base(view)
        {}
        #endregion

        #region Properties
        public override string Title
        {
            get { return "Preview"; }
        }

        public virtual string SearchString
        {
            get { return searchString; }
            set
            {
                if (value != searchString)
                {
                    searchString = value;
                    OnPropertyChanged("SearchString");
                    // Every change starts a fresh background rebuild, so each typed character
                    // cancels the previous run and begins another.
                    UpdateBindingCollections();
                }
            }
        }

        public virtual bool ShowOnlyChangedItems
        {
            get { return showOnlyChangedItems; }
            set
            {
                if (value != showOnlyChangedItems)
                {
                    showOnlyChangedItems = value;
                    OnPropertyChanged("ShowOnlyChangedItems");
                    UpdateBindingCollections();
                }
            }
        }

        public virtual ISolution Solution
        {
            get { return solution; }
            set
            {
                if (value != solution)
                {
                    solution = value;
                    OnPropertyChanged("Solution");
                    UpdateBindingCollections();
                }
            }
        }

        public virtual List<IItem> SolutionForBinding
        {
            get { return solutionForBinding; }
            set
            {
                if (value != solutionForBinding)
                {
                    solutionForBinding = value;
                    OnPropertyChanged("SolutionForBinding");
                }
            }
        }

        public virtual IItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (value != selectedItem)
                {
                    selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                    // The description follows the selection immediately and is computed on the
                    // calling thread.
                    UpdateSelectedItemDescription();
                }
            }
        }

        public virtual string SelectedItemDescription
        {
			get { return selectedItemDescription; }
			set 
            {
				if(value != selectedItemDescription)
                {					
                    selectedItemDescription = value;
					OnPropertyChanged("SelectedItemDescription");                    
                }
            }
		}

        public virtual bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (value != isBusy)
                {
                    isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }
	    #endregion

        #region Methods
        /// <summary>
        /// Clears the description first, so no selection or a non-file selection (project, folder,
        /// reference) leaves it empty rather than showing the previous file's text.
        /// </summary>
        protected virtual void UpdateSelectedItemDescription()
        {
            SelectedItemDescription = string.Empty;

            if (SelectedItem == null)
                return;

            var projectFile = SelectedItem.OriginalItem as IProjectFile;
            
            if (projectFile == null)
                return;

            SelectedItemDescription = projectFile.StringContent;
        }

        /// <summary>
        /// A virtual hook for subclasses. The base only rebuilds the items.
        /// </summary>
        protected virtual void UpdateBindingCollections()
        {
            UpdateItems();
        }

        /// <summary>
        /// Virtual so another IBackgroundWorkerWrapper can be supplied in place of the default.
        /// </summary>
        protected virtual IBackgroundWorkerWrapper CreateBackgroundWorker()
        {
            return new BackgroundWorkerWrapper();
        }

        /// <summary>
        /// The old worker is not awaited. Its handlers come off before CancelAsync, so even if it
        /// finishes it cannot overwrite SolutionForBinding. Solution is passed as the worker
        /// argument, while SearchString and ShowOnlyChangedItems are read inside DoWork on the
        /// worker thread.
        /// </summary>
        protected virtual void UpdateItems()
        {
            if (updateItemsWorker == null)
            {
                updateItemsWorker = CreateBackgroundWorker();
                updateItemsWorker.WorkerSupportsCancellation = true;
            }
            else
            {
                // Detaching clears IsBusy and the following attach sets it again, so the flag
                // stays true across a restart.
                DetachUpdateItemsWorkerHandlers();
                updateItemsWorker.CancelAsync();
                updateItemsWorker = CreateBackgroundWorker();
                updateItemsWorker.WorkerSupportsCancellation = true;
            }

            AttachUpdateItemsWorkerHandlers();

            updateItemsWorker.RunWorkerAsync(Solution);
        }

        /// <summary>
        /// IsBusy is set before the null check, so the busy indicator is raised whenever handlers
        /// are attached, and DetachUpdateItemsWorkerHandlers lowers it.
        /// </summary>
        protected virtual void AttachUpdateItemsWorkerHandlers()
        {
            IsBusy = true;

            if (updateItemsWorker == null)
                return;

            updateItemsWorker.DoWork += new DoWorkEventHandler(updateItemsWorker_DoWork);
            updateItemsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(updateItemsWorker_RunWorkerCompleted);
            updateItemsWorker.Disposed += new EventHandler(updateItemsWorker_Disposed);
        }

        protected virtual void DetachUpdateItemsWorkerHandlers()
        {
            IsBusy = false;

            if (updateItemsWorker == null)
                return;

            updateItemsWorker.DoWork -= new DoWorkEventHandler(updateItemsWorker_DoWork);
            updateItemsWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(updateItemsWorker_RunWorkerCompleted);
            updateItemsWorker.Disposed -= new EventHandler(updateItemsWorker_Disposed);
        }

        /// <summary>
        /// Detaching first also ends the busy state. When DoWork returns early for a null solution
        /// it leaves Result unset, so the previously bound tree stays, while an empty list replaces
        /// the tree with nothing.
        /// </summary>
        protected virtual void updateItemsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DetachUpdateItemsWorkerHandlers();

            if (e.Result != null)
                SolutionForBinding = e.Result as List<IItem>;
        }
        protected virtual void updateItemsWorker_Disposed(object sender, EventArgs e)
        {
            DetachUpdateItemsWorkerHandlers();
        }

        protected virtual void updateItemsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Prefers the sender, so cancellation is checked on the worker actually running this
            // loop rather than a newer one already stored in the field.
            var worker = sender as IBackgroundWorkerWrapper ?? updateItemsWorker;
            var solution = e.Argument as ISolution;
            if (solution == null)
                return;

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            var solutionItems = new List<IItem>();

            // The solution node is the root. The result is a one-element list holding it only if
            // something survived the filter, otherwise the list is empty.
            var solutionItem = solution.ToItem();
            AttachEvent(solutionItem);

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            PopulateSolutionItems(e, worker, solutionItem, solution.SolutionItems, new FilterSettings { SearchString = SearchString, ShowOnlyChangedItems = ShowOnlyChangedItems });

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            if (solutionItem.Items.Count > 0)
                solutionItems.Add(solutionItem);

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            e.Result = solutionItems;
        }

        protected virtual void AttachEvent(Item item)
        {
            // The handler is attached to every node built here, so selecting a node at any depth
            // updates SelectedItem on the thread that raises PropertyChanged.
            item.PropertyChanged += delegate(object senderArgument, PropertyChangedEventArgs eArgument)
                                        {
                                            var changedItem = senderArgument as Item;
                                            if (eArgument.PropertyName == "IsSelected" && item != null && item.IsSelected)
                                                SelectedItem = changedItem;
                                        };
        }

        /// <summary>
        /// Walks solution-level entries recursively. A project gets a References node holding only
        /// matching references, then its filtered project items. A solution folder recurses into
        /// nested entries, then its own files. Entries that are neither a project nor a folder are
        /// dropped, and a project or folder is added only if it ends up with children. For example,
        /// with changed-only on and a changed reference as the only change, the project shows just
        /// References.
        /// </summary>
        protected virtual void PopulateSolutionItems(DoWorkEventArgs e, IBackgroundWorkerWrapper worker, Item parentItem, IEnumerable<ISolutionItem> solutionItems, FilterSettings settings)
        {
            if (solutionItems == null)
                return;

            if (worker.CancellationPending)
            {
                // Every early return sets e.Cancel and abandons the nodes built so far. Nothing
                // partial reaches the result, because DoWork also returns before assigning it.
                e.Cancel = true;
                return;
            }

            foreach (var solutionItem in solutionItems)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (solutionItem != null)
                {
                    var viewItem = solutionItem.ToItem();
                    AttachEvent(viewItem);

                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    var project = solutionItem as IProject;
                    if (project != null)
                    {
                        var references = new Item { Name = "References", ToolTip = "References" };
                        AttachEvent(references);

                        foreach (var projectReference in project.ProjectReferences)
                        {
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            if (projectReference != null && ProjectItemMatchFilterCriteria(projectReference.Name, projectReference.State, settings))
                            {
                                var referenceItem = projectReference.ToItem();
                                AttachEvent(referenceItem);
                                references.Items.Add(referenceItem);
                            }
                        }

                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // An empty References node is left out, so a project with no matching
                        // references shows only its items.
                        if (references.Items.Count > 0)
                            viewItem.Items.Add(references);

                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        PopulateProjectItems(e, worker, viewItem, project.ProjectItems, settings);

                        if (viewItem.Items.Count > 0)
                            parentItem.Items.Add(viewItem);
                    }
                    else
                    {
                        var itemFolder = solutionItem as ISolutionDirectory;
                        if (itemFolder != null)
                        {
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            PopulateSolutionItems(e, worker, viewItem, itemFolder.SolutionItems, settings);

                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            PopulateProjectItems(e, worker, viewItem, itemFolder.ProjectFiles, settings);

                            if (viewItem.Items.Count > 0)
                                parentItem.Items.Add(viewItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works depth-first: children are filtered before deciding on their parent, so a parent
        /// that fails the filter still appears when any descendant matches. With search "Dto", a
        /// folder named Models is kept because it holds OrderDto.cs, even though "Models" does not
        /// match.
        /// </summary>
        protected virtual void PopulateProjectItems(DoWorkEventArgs e, IBackgroundWorkerWrapper worker, Item parentItem, IEnumerable<IProjectItem> projectItems, FilterSettings settings)
        {
            if (projectItems == null)
                return;

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            foreach (var projectItem in projectItems)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (projectItem != null)
                {
                    var viewItem = projectItem.ToItem();
                    AttachEvent(viewItem);

                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    PopulateProjectItems(e, worker, viewItem, projectItem.ProjectItems, settings);

                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (viewItem.Items.Count > 0 || ProjectItemMatchFilterCriteria(projectItem.Name, projectItem.State, settings))
                        parentItem.Items.Add(viewItem);
                }
            }
        }

        /// <summary>
        /// Null settings accept everything, but otherwise an empty name is always rejected. Both
        /// conditions must hold: the name contains the search text ignoring case (any name passes
        /// an empty search), and with changed-only on the state must not be None. For example,
        /// "Customer.cs" with search "cust" and state None fails when changed-only is true and
        /// passes when it is false.
        /// </summary>
        public virtual bool ProjectItemMatchFilterCriteria(string itemName, SolutionModelState itemState, FilterSettings settings)
        {
            if (settings == null)
                return true;

            if (string.IsNullOrEmpty(itemName))
                return false;

            return (string.IsNullOrEmpty(settings.SearchString) || itemName.IndexOf(settings.SearchString, StringComparison.OrdinalIgnoreCase) >= 0) &&
                   (!settings.ShowOnlyChangedItems || itemState != SolutionModelState.None);
        }
        #endregion
        /// <summary>
        /// Only the current worker is disposed. The field is cleared, so a later UpdateItems takes
        /// the first-time path and creates a new worker.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (updateItemsWorker != null)
                {
                    updateItemsWorker.Dispose();
                    updateItemsWorker = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
