/*
 * Runs the wizard page that compares the current model with a freshly read database model and
 * shows the differences as a tree of changes the user can check, expand and search. Activate reads
 * both models from the shared session and starts a BackgroundWorker, but only when the session's
 * selection timestamp is newer than the last one handled. The worker builds and prunes a raw
 * change set, and the completed handler turns it into the bound tree while keeping the user's
 * earlier choices. Deactivate writes the tree root back to the session and then waits briefly for
 * a diff that is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using static Telerik.OpenAccess.Common.UI.Utils;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.Data.Dsl.DslPackage
{
    public class SelectChangesViewModel : PartViewModel<ISelectChangesView>
    {
        /// <summary>
        /// The current model; it is read from the session key "ActualModel" and passed to the diff
        /// as its first input.
        /// </summary>
        private MetadataContainer actualModel;
        /// <summary>
        /// The database model to compare against, read from the session key "MetadataContainer".
        /// </summary>
        private MetadataContainer freshDatabaseModel;
        /// <summary>
        /// The raw diff result, written by the worker thread and read on completion to build the
        /// tree.
        /// </summary>
        private ChangeSetEntry changeSet;
        /// <summary>
        /// The timestamp of the session selection already diffed. MinValue means nothing has been
        /// handled yet, so any later stamp starts a diff.
        /// </summary>
        private DateTime selectedModelTimestamp = DateTime.MinValue;

        private ICommand selectAllCommand;
        private ICommand deselectAllCommand;
        private ICommand expandAllCommand;
        private ICommand collapseAllCommand;
        private ICommand operationChangedCommand;

        private string modelName;
        private string searchText;
        /// <summary>
        /// The root of the displayed tree, which is kept as the source of user state for the next
        /// rebuild. ChangeSetModel exposes only its top-level children.
        /// </summary>
        private ChangeSetEntryItem changeSetModel;
        private IList<ChangeSetEntryItem> changeEntryItems;

        private IList<ChangeType> operationSource;
        private BackgroundWorker diffBgWorker;
        /// <summary>
        /// Set when Activate arrives while a diff is running. The completed handler then throws
        /// away that result and starts again with the newer models.
        /// </summary>
        private bool rerunDiff;

        public SelectChangesViewModel()
            : base(new SelectChangesView())
        {
            // These are the values offered in the per-item operation drop-down, in this order.
            this.operationSource = new List<ChangeType>()
            {
                ChangeType.modified, 
                ChangeType.deleted, 
                ChangeType.added
            };
            this.diffBgWorker = new BackgroundWorker();
            // Cancellation is enabled so that Deactivate can call CancelAsync.
            this.diffBgWorker.WorkerSupportsCancellation = true;            
            this.diffBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.diffBgWorker_RunWorkerCompleted);
            this.diffBgWorker.DoWork += new DoWorkEventHandler(this.diffBgWorker_DoWork);
            
        }
        

        public override string SubTitle
        {
            get { return "Select which changes to apply to your model."; }
        }

        public override string Title
        {
            get { return "Select changes"; }
        }
     
        public override string ShortName
        {
            get
            {
                return this.Title;
            }
        }

        public override bool IsPageSkippable
        {
            get
            {
                return false;
            }
        }

        #region View Initialization

        /// <summary>
        /// Clearing the root and the timestamp makes the next Activate run a fresh diff whenever
        /// the session has a timestamp. It also means no earlier user choices are carried into that
        /// diff.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            base.Initialize(session);

            this.changeSetModel = null;
            this.selectedModelTimestamp = DateTime.MinValue;
            this.SearchText = string.Empty;
        }

        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                this.ShowError("The dialog session is not initialized.");
                return;
            }

            // If the session has no timestamp, this stays MinValue. The check below then returns
            // without a diff, because MinValue is never greater than the stored stamp.
            DateTime sessionTimestamp = DateTime.MinValue;
            if (session.ContainsKey("SelectedModelTimestamp"))
            {
                sessionTimestamp = session.GetData<DateTime>("SelectedModelTimestamp");
            }

            // For example, suppose the first activation sees stamp T while the stored stamp is
            // MinValue, so a diff runs and T is stored. Going back to this page with the same T
            // gives T <= T, so the existing tree is kept.
            if (sessionTimestamp <= this.selectedModelTimestamp)
            {
                // no need to do anything, the datacontext is the same
                return;
            }

            this.selectedModelTimestamp = sessionTimestamp;
            this.actualModel = session.GetData<MetadataContainer>("ActualModel");
            this.freshDatabaseModel = session.GetData<MetadataContainer>("MetadataContainer");
            if (this.actualModel == null)
            {
                this.ShowError("Could not find the actual model.");
            }

            if (this.freshDatabaseModel == null)
            {
                this.ShowError("Could not find the selected database model.");
            }
            // The worker is started even when a model is missing, after the error is shown; a
            // failure then arrives through the completed handler as an error. A diff still running
            // from an earlier selection is rerun from the completed handler instead.
            if (this.diffBgWorker.IsBusy)
            {
                this.rerunDiff = true;
                return;
            }
            this.diffBgWorker.RunWorkerAsync();   
        }

        #endregion

        #region BackgroundWorker
       
        /// <summary>
        /// This runs on a worker thread. An exception thrown here is captured by the
        /// BackgroundWorker and reported as args.Error in the completed handler. The three Remove
        /// calls prune the new change set in place before it is used.
        /// </summary>
        private void diffBgWorker_DoWork(object sender, DoWorkEventArgs args)
        {
            using (WaitingHelper waitinghelper = new WaitingHelper())
            {
                ChangeSetWorker worker = new ChangeSetWorker();
                this.changeSet = worker.Create(this.actualModel, this.freshDatabaseModel);
                ChangeSetWorker.RemoveSettingChanges(this.changeSet);
                ChangeSetWorker.RemoveConceptualItemChanges(this.changeSet);
                ChangeSetWorker.RemoveNotSelectedRelationalItemChanges(this.changeSet, this.freshDatabaseModel);
            }
        }

        /// <summary>
        /// Builds one message from the exception and every inner exception in its chain, shows it
        /// in an error dialog and returns it; a null exception gives null. For example, an
        /// exception with one inner InvalidOperationException "x" yields the outer message plus a
        /// new line reading "InnerExceptionSystem.InvalidOperationException, Message:x".
        /// </summary>
        internal static string ShowDatabaseConnectionErrorDialog(Exception e)
        {
            if (e == null)
            {
                return null;
            }

            var innerInformation = new System.Text.StringBuilder();
            innerInformation.Append(e.Message);
            Exception ie = e.InnerException;
            while (ie != null)
            {
                innerInformation.Append(Environment.NewLine);
                innerInformation.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                      "InnerException{0}, Message:{1}", ie.GetType().FullName,
                                                      ie.Message));
                ie = ie.InnerException;
            }
            var message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                        "Connection error, Exception{0}, Details:{1}", e.GetType().FullName,
                                        innerInformation.ToString());

            Telerik.VS.Data.Design.Utils.ShowErrorDialog(message);
            return message;
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that was current when
        /// RunWorkerAsync was called. The rerun check comes first so that a stale result is never
        /// shown.
        /// </summary>
        internal void diffBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                if (this.rerunDiff)
                {
                    this.rerunDiff = false;
                    this.diffBgWorker.RunWorkerAsync();
                    return;
                }

                if (!args.Cancelled)
                {
                    if (args.Error != null)
                    {
                        // On failure, both the remembered root and the bound list are cleared and
                        // the page is marked invalid. The next diff therefore restores no user
                        // state.
                        this.changeSetModel = null;
                        this.ChangeSetModel = new List<ChangeSetEntryItem>();
                        this.IsDataValid = false;
                        ShowDatabaseConnectionErrorDialog(args.Error);
                    }
                    else if (!args.Cancelled)
                    {
                        this.EndBackgroundDiff(args);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is shown to the user and then passed on to the caller.
                System.Windows.MessageBox.Show(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Turns the raw change set into the display tree, carries over the user's choices from the
        /// previous root, and publishes the top-level entries.
        /// </summary>
        private void EndBackgroundDiff(RunWorkerCompletedEventArgs e)
        {
            CreateChangeSetModelVisitor visitor = new CreateChangeSetModelVisitor(true);
            ChangeSetWorker.TraverseChangeSetEntry(this.changeSet, visitor);
            List<ChangeSetEntryItem> initialItems = new List<ChangeSetEntryItem>();
            ChangeSetEntryItem newChangeSetModel = visitor.ChangeSetModel;

            // Restore user state from the original change set model
            ChangeSetEntryItemWorker.RestoreUserState(this.changeSetModel, newChangeSetModel);
            this.changeSetModel = newChangeSetModel;

            if (this.changeSetModel != null)
            {
                this.changeSetModel.SortChildren();

                // Remove the metadata container hidden children 
                var childCollection = this.changeSetModel.Children;
                int count = childCollection.Count;
                // The loop walks backwards so that RemoveAt does not shift the items still to be
                // visited. It keeps only children that are ChangeSetEntryItem.
                for(int index = count - 1; index > -1; index--)
                {
                    var currentItem = childCollection[index] as ChangeSetEntryItem;
                    if (currentItem == null)
                    {
                        childCollection.RemoveAt(index);
                    }
                }

                foreach (var item in this.changeSetModel.Children)
                {
                    var detailItem = item as ChangeSetEntryItem;
                    if (detailItem != null)
                    {
                        detailItem.IsExpanded = true;
                        initialItems.Add(detailItem);
                    }
                }
            }

            this.ChangeSetModel = initialItems;
            // The page can only move on when at least one top-level entry exists; an empty diff
            // leaves it invalid.
            this.IsDataValid = initialItems.Count > 0;
        }

        #endregion

        #region View deactivation

        /// <summary>
        /// The root is saved first, so the session gets the current tree even if a diff is still
        /// running.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            // Save changes to the session
            session.SetData("ChangeSetModel", this.changeSetModel);

            if (this.diffBgWorker == null)
            {
                return;
            }

            if (this.diffBgWorker.IsBusy && !this.diffBgWorker.CancellationPending)
            {
                this.diffBgWorker.CancelAsync();
                int counter;
                // CancelAsync only requests cancellation, so the loop pumps the dispatcher while
                // the worker finishes. With counter checked after each pump, it gives up after 17
                // passes and leaves the worker running.
                using(WaitingHelper helper = new WaitingHelper())
                {
                    counter = 0;
                    while(this.diffBgWorker.IsBusy)
                    {
                        // Time Sensitive cancellation pending.
                        DoEvents();
                        if(counter++ >= 16)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke blocks until the dispatcher has processed its queue down to Background priority,
        /// which lets pending UI work, such as the completed handler, run first. Without a WPF
        /// Application it does nothing.
        /// </summary>
        private static void DoEvents()
        {
            var application = System.Windows.Application.Current;
            var dispatcher = application != null ? application.Dispatcher : null;
            if (dispatcher != null)
            {
                dispatcher.Invoke(DispatcherPriority.Background, 
                    new System.Action(delegate { return; }));
            }
        }

        #endregion

        #region ICommands

        public ICommand OperationChangedCommand
        {
            get
            {
                if (this.operationChangedCommand == null)
                {
                    this.operationChangedCommand = new RelayCommand(this.OperationChangedAction);
                }

                return this.operationChangedCommand;
            }
        }

        // Provides access to the operation changed command as a public method in order 
        // to be invoked from the WPF layer via ElementCommandBinding
        public void OperationChangedAction(object item)
        {
            // Check the argument - make sure it is a valid changeset entry item
            var changeSetEntryItem = item as ChangeSetDetailItem;
            if (changeSetEntryItem == null)
            {
                return;
            }

            // Check the changeset item
            var changeSetItem = changeSetEntryItem.ChangeSetItem;
            if (changeSetItem == null)
            {
                return;
            }

            ChangeType newChangeType = changeSetEntryItem.Operation;
            ChangeType oldChangeType = changeSetItem.ChangeType;
            if (oldChangeType == newChangeType)
            {
                // Nothing has changed
                return;
            }

            // ChangeModeled -> ChangeDeleted and ChangeDeleted -> ChangeModeled
            if ((oldChangeType == ChangeType.modified && newChangeType == ChangeType.deleted)           
                || (oldChangeType == ChangeType.deleted && newChangeType == ChangeType.modified))
            {
                // revert to the original operation
                changeSetEntryItem.Operation = changeSetItem.ChangeType;
            }  
            else
            {
                // Item rename

                var changeSetEntry = changeSetItem as ChangeSetEntry;
                MetaItem toRename = null;
                if (newChangeType == ChangeType.added)
                {
                    var viewModel = this.CreateChangeOperationViewModel();
                    // show the dialog
                    if(this.InitializeChangeOperationViewModel(changeSetEntry))
                    {
                        var dialogResult = viewModel.View.ShowDialog();
                    }
                }
                
                // commit the change - null is for addition changes
                if (changeSetEntry != null)
                {
                    changeSetEntry.ChangeOperation(newChangeType, toRename);                    
                }

                
                // update the gui
                CreateChangeSetModelVisitor visitor = new CreateChangeSetModelVisitor(true);
                ChangeSetWorker.TraverseChangeSetEntry(this.changeSet, visitor);
                var changeSetModel = visitor.ChangeSetModel;
            }
        }

        /// <summary>
        /// This factory is virtual so that a subclass can supply its own dialog view model.
        /// </summary>
        protected virtual ChangeOperationViewModel CreateChangeOperationViewModel()
        {
            return new ChangeOperationViewModel();
        }

        private bool InitializeChangeOperationViewModel(ChangeSetEntry changeSetEntry)
        {
            bool result = false;
            return result;
        }

        #endregion

        #region ViewModel properties

        public string ModelName
        {
            get { return this.modelName; }
            set
            {
                if (this.modelName != value)
                {
                    this.modelName = value;
                    this.OnPropertyChanged("ModelName");
                }
            }
        }

        /// <summary>
        /// Each new value runs a depth-first search over the bound top-level items. Setting the
        /// same text again does not search.
        /// </summary>
        public string SearchText
        {
            get
            {
                return this.searchText;
            }

            set
            {
                if (this.searchText != value)
                {
                    this.searchText = value;
                    this.OnPropertyChanged("SearchText");
                    ChangeSetEntryItemWorker.DepthFirstSearch(this.ChangeSetModel, this.SearchText);
                }
            }
        }

        public IList<ChangeSetEntryItem> ChangeSetModel
        {
            get
            {
                return this.changeEntryItems;
            }
            set
            {
                // The comparison is by reference, so assigning a new list always notifies, even
                // when it has the same contents. Changing the existing list in place does not
                // notify.
                if(!ReferenceEquals(this.changeEntryItems, value))
                {
                    this.changeEntryItems = value;
                    this.OnPropertyChanged("ChangeSetModel");
                }
            }
        }

        public IList<ChangeType> DropDownSource
        {
            get
            {
                return this.operationSource;
            }
        }

        /// <summary>
        /// Each command is created on first access and then cached. The same applies to the three
        /// commands below.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                if (this.selectAllCommand == null)
                {
                    this.selectAllCommand = new RelayCommand(this.SelectAllAction);
                }

                return this.selectAllCommand;
            }
        }

        public ICommand DeselectAllCommand
        {
            get
            {
                if (this.deselectAllCommand == null)
                {
                    this.deselectAllCommand = new RelayCommand(this.DeselectAllAction);
                }

                return this.deselectAllCommand;
            }
        }

        public ICommand ExpandAllCommand
        {
            get
            {
                if (this.expandAllCommand == null)
                {
                    this.expandAllCommand = new RelayCommand(this.ExpandAllAction);
                }

                return this.expandAllCommand;
            }
        }

        public ICommand CollapseAllCommand
        {
            get
            {
                if (this.collapseAllCommand == null)
                {
                    this.collapseAllCommand = new RelayCommand(this.CollapseAllAction);
                }

                return this.collapseAllCommand;
            }
        }

        #endregion

        #region Commands impl actions

        /// <summary>
        /// These four actions work breadth-first from the remembered root rather than from the
        /// bound list. Before the first diff completes, the root is null.
        /// </summary>
        internal void SelectAllAction(object argument)
        {
            ChangeSetEntryItemWorker.BreadthFirstSetChecked(this.changeSetModel, true);
        }

        internal void DeselectAllAction(object argument)
        {
            ChangeSetEntryItemWorker.BreadthFirstSetChecked(this.changeSetModel, false);
        }

        internal void ExpandAllAction(object argument)
        {
            ChangeSetEntryItemWorker.BreadthFirstExpand(this.changeSetModel, true);
        }

        internal void CollapseAllAction(object argument)
        {
            ChangeSetEntryItemWorker.BreadthFirstExpand(this.changeSetModel, false);
        }

        #endregion
    }
}
