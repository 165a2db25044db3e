/*
 * Drives the batch-operations dialog. A search part chooses a display mode (entities or members)
 * and its options. A background worker runs the matching search engine's filtering, and the
 * finished list is passed to the metadata view on the thread that called Initialize. Initialize
 * must run first: it creates the worker, captures the dispatcher, reads the validation callbacks
 * and the container from the session, and builds the search engines. Finish first runs the
 * selected operations on a cloned container and validates the clone. If new validation problems
 * appear and the user does not confirm, the real container is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    public class BatchOperationMainViewModel : PartViewModel<IBatchOperationMainView>
    {
        private const string EntityViewTitle = "Execute operations on entities";
        private const string MemberViewTitle = "Execute operations on members";
        /// <summary>
        /// Largest number of word positions at which two validation messages may differ and still
        /// count as the same message in CompareMessagesAreEqual.
        /// </summary>
        internal static readonly int POSSIBLE_DIFFERENCES = 1;
        private MetadataContainer container;
        /// <summary>
        /// Baseline validation result, set in InitializeContainerAndSearchEngines and replaced
        /// after each executed Finish; new results are compared against it.
        /// </summary>
        private IValidationResult actualValidationResult;
        private Func<IEnumerable<IValidationDetail>, bool?> showValidationResultAction;

        private BatchOperationSearchViewModel searchViewModel;

        private BatchOperationMetadataViewModel metadataViewModel;

        private BatchOperationRefactoringViewModel refactoringViewModel;

        private bool hasChanges;

        private PropertySearch propertySearch;

        private ClassSearch classSearch;

        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Set when a search is requested while the worker is busy; the completion handler clears
        /// it and starts exactly one more run.
        /// </summary>
        public bool RunWorkerAgain { get; set; }

        /// <summary>
        /// Written by the DoWork handler on the worker thread and read by the completion handler.
        /// </summary>
        private IList<MetaItem> result;

        /// <summary>
        /// Types taken from the session's "SelectedPersistentTypes"; ExecuteSearchForOptions fills
        /// the view from them when SearchDisabled is false.
        /// </summary>
        private IList<MetaItem> persistentTypes;

        private Dispatcher dispatcher;

        private Func<MetadataContainer, bool, IValidationResult> runValidationAction;


        public BatchOperationMainViewModel()
            : base(new BatchOperationMainView())
        {
            this.searchViewModel = new BatchOperationSearchViewModel();
            this.searchViewModel.PropertyChanged += new PropertyChangedEventHandler(this.SearchViewModel_PropertyChanged);
            this.metadataViewModel = new BatchOperationMetadataViewModel();
            this.refactoringViewModel = new BatchOperationRefactoringViewModel();
        }

        internal IList<MetaItem> Result
        {
            get { return this.result; }
        }

        public bool HasChanges
        {
            // True if any binding item has pending edits, or if a Finish has executed operations
            // since Initialize.
            get { return (this.MetadataViewModel != null && this.MetadataViewModel.HasChanges) || this.hasChanges; }
        }

        internal BackgroundWorker BackgroundWorker
        {
            get { return this.backgroundWorker; }
        }

        /// <summary>
        /// Runs after each background search; a cancelled run returns early without touching the
        /// view or the rerun flag.
        /// </summary>
        internal virtual void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }

            switch (this.SearchViewModel.SearchDisplayMode)
            {
                case DisplayModes.EntitiesViewMode:
                    // Invoke runs the view update on the dispatcher captured in Initialize, so the
                    // bound collection is rebuilt on that thread and not on the worker's.
                    this.dispatcher.Invoke(new Action<IList<MetaItem>>(this.MetadataViewModel.InitializeClassView), this.result);
                    break;
                case DisplayModes.MembersViewMode:
                    this.dispatcher.Invoke(new Action<IList<MetaItem>>(this.MetadataViewModel.InitializeMemberView), this.result);
                    break;
                default:
                    break;
            }

            // Any number of requests made during one run collapse into this single rerun, which
            // uses the mode current at completion.
            if (this.RunWorkerAgain)
            {
                this.RunWorkerAgain = false;
                this.RunWorker(this.SearchViewModel.SearchDisplayMode);
            }
        }

        /// <summary>
        /// DoWork handler: the argument is the engine chosen by RunWorker, and it is null for an
        /// unknown mode, in which case result keeps its previous value. Cancel is reset because
        /// RunWorker may have set it to stop an earlier run.
        /// </summary>
        private void ApplyFilteringAndInitializeView(object sender, DoWorkEventArgs e)
        {
            var searchEngineBase = e.Argument as SearchEngineBase;
            if (searchEngineBase == null)
            {
                return;
            }

            searchEngineBase.Cancel = false;
            var items = searchEngineBase.ApplyFiltering();
            this.result = items.ToList();
        }

        /// <summary>
        /// A mode change updates the title, the metadata mode, the search and the refactoring
        /// actions. Any other property name goes to ExecuteSearchForOptions, which reacts only to
        /// "PropertyOptions" and "ClassOptions".
        /// </summary>
        private void SearchViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("SearchDisplayMode".Equals(e.PropertyName))
            {
                this.OnPropertyChanged("Title");
                this.MetadataViewModel.CurrentDisplayMode = this.SearchViewModel.SearchDisplayMode;
                // While a search is running a rerun is queued, so the completion handler refreshes
                // the view for the new mode.
                if (!this.backgroundWorker.IsBusy)
                {
                    // Passing "PropertyOptions" makes a mode switch go through the same path as an
                    // options change.
                    this.ExecuteSearchForOptions("PropertyOptions");
                }
                else
                {
                    this.RunWorkerAgain = true;
                }

                this.PopulateRefactoringActions();
            }
            else
            {
                this.ExecuteSearchForOptions(e.PropertyName);
            }
        }

        private void PopulateRefactoringActions()
        {
            switch (this.SearchViewModel.SearchDisplayMode)
            {
                case DisplayModes.EntitiesViewMode:
                    this.RefactoringViewModel.InitializeWithClassOperations();
                    break;
                case DisplayModes.MembersViewMode:
                    this.RefactoringViewModel.InitializeWithPropertyOperations();
                    break;
            }
        }

        /// <summary>
        /// When SearchDisabled is true, the filtered search runs in the background. Otherwise the
        /// view is filled directly from persistentTypes, and member mode joins the Members of every
        /// type into one list.
        /// </summary>
        private void ExecuteSearchForOptions(string options)
        {
            // if view mode changes or property options change
            if ("PropertyOptions".Equals(options) || "ClassOptions".Equals(options))
            {
                if (this.SearchViewModel.SearchDisabled)
                {
                    this.RunWorker(this.SearchViewModel.SearchDisplayMode);
                    return;
                }

                switch (this.SearchViewModel.SearchDisplayMode)
                {
                    case DisplayModes.EntitiesViewMode:
                        this.MetadataViewModel.InitializeClassView(this.persistentTypes);
                        break;
                    case DisplayModes.MembersViewMode:
                        var members = new List<MetaItem>();
                        foreach (var type in this.persistentTypes.OfType<MetaPersistentType>())
                        {
                            if (type != null)
                            {
                                members.AddRange(type.Members.OfType<MetaItem>());
                            }
                        }

                        this.MetadataViewModel.InitializeMemberView(members);
                        break;
                }
            }
        }

        /// <summary>
        /// A BackgroundWorker cannot start while busy, so a busy worker gets a stop request on the
        /// chosen engine and a queued rerun instead. Modes other than the two listed pass a null
        /// engine.
        /// </summary>
        internal void RunWorker(DisplayModes mode)
        {
            SearchEngineBase engine = null;
            switch (mode)
            {
                case DisplayModes.EntitiesViewMode:
                    engine = this.classSearch;
                    break;
                case DisplayModes.MembersViewMode:
                    engine = this.propertySearch;
                    break;
            }

            if (this.backgroundWorker.IsBusy)
            {
                if (engine != null)
                {
                    engine.Cancel = true;
                }

                this.RunWorkerAgain = true;
            }
            else
            {
                this.backgroundWorker.RunWorkerAsync(engine);
            }
        }

        public override void Finish()
        {
            var selectedItems = this.MetadataViewModel.GetSelectedItems();
            // The operations run on a clone first, so validation can judge their effect without
            // changing the real container.
            var clonedContainer = MetadataWorker.CloneMetadataContainer(this.container);
            // The selected items belong to the real container and are mapped by key to their
            // counterparts in the clone.
            var clonedActualItems = this.GetClonedMetaItems(selectedItems, clonedContainer);

            this.RefactoringViewModel.ExecuteBatchOperation(clonedActualItems, clonedContainer, true);

            var canExecuteOperation = true;
            var newResult = this.RunValidation(clonedContainer, true);

            // The prompt appears only when both results exist and the comparison finds a detail
            // not explained by the baseline. Without a validation callback, RunValidation returns
            // null and execution proceeds.
            var resultAreAdded = newResult != null && this.actualValidationResult != null && this.CompareValidationResults(newResult, this.actualValidationResult);
            if (resultAreAdded)
            {
                if (this.showValidationResultAction != null)
                {
                    var dialogResult = this.showValidationResultAction(newResult.Details);
                    // With a dialog result of true, !true is false and execution goes on. With
                    // false, the expression is true and the operation is cancelled. With null,
                    // null ?? true is true, so it is cancelled as well.
                    if (!dialogResult ?? true)
                    {
                        canExecuteOperation = false;
                        this.RefactoringViewModel.Result = @"Execution cancelled.";
                        this.refactoringViewModel.Success = false;
                    }
                }
            }

            if (canExecuteOperation)
            {
                // The real run uses the original items and container with false as the last
                // argument; the clone is discarded.
                this.RefactoringViewModel.ExecuteBatchOperation(selectedItems, this.Container, false);
                this.SearchViewModel.RefreshAutoCompleteTextBoxes();
                this.MetadataViewModel.Finish();
                // The clone's result becomes the new baseline, so a later Finish prompts only for
                // problems beyond those already accepted.
                this.actualValidationResult = newResult;
                this.hasChanges = true;
            }
        }

        /// <summary>
        /// Returns true when newResult has details not explained by the baseline. Exact matches
        /// (Contains/Equals) are removed one for one from a copy of the baseline. Example: baseline
        /// {A,B} and new {A,C} leave candidate C and remaining baseline {B}, and C is then checked
        /// against B by message.
        /// </summary>
        private bool CompareValidationResults(IValidationResult newResult, IValidationResult initialResult)
        {
            IList<IValidationDetail> possibleMatches = new List<IValidationDetail>();
            // Copied so that the removals below leave initialResult.Details untouched.
            IList<IValidationDetail> originalDetails = new List<IValidationDetail>(initialResult.Details);

            foreach (var newItem in newResult.Details)
            {
                if (originalDetails.Contains(newItem))
                {
                    originalDetails.Remove(newItem);
                }
                else
                {
                    possibleMatches.Add(newItem);
                }
            }

            if (possibleMatches.Count == 0)
            {
                return false;
            }

            return this.CheckValidaitonDetail(originalDetails, possibleMatches);
        }

        /// <summary>
        /// For each candidate, finds a remaining baseline detail whose message is near-equal and
        /// removes it so it cannot pair twice. Returns true at the first candidate without a
        /// partner.
        /// </summary>
        private bool CheckValidaitonDetail(IList<IValidationDetail> originalDetails, IList<IValidationDetail> possibleMatches)
        {
            foreach (var possibleMatch in possibleMatches)
            {
                var matchesAreRemoved = true;
                for (int i = 0; i < originalDetails.Count; i++)
                {
                    var originalDetail = originalDetails[i];
                    var possibleMatchMessage = possibleMatch.Message;
                    var originalMessage = originalDetail.Message;

                    if (this.CompareMessagesAreEqual(possibleMatchMessage, originalMessage))
                    {
                        // Removing inside the loop is safe only because the break follows
                        // immediately.
                        originalDetails.Remove(originalDetail);
                        matchesAreRemoved = false;
                        break;
                    }
                }

                if (matchesAreRemoved)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits both messages on spaces, ignoring repeated spaces. Different word counts never
        /// match; otherwise the messages count as equal up to POSSIBLE_DIFFERENCES differing
        /// positions, compared ordinally. Example: "Field a is invalid" and "Field b is invalid"
        /// differ in one position and match, while two differing words do not.
        /// </summary>
        private bool CompareMessagesAreEqual(string firstMessage, string secondMessage)
        {
            var arrayFirst = firstMessage.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var arraySecond = secondMessage.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            if (arrayFirst.Count() != arraySecond.Count())
            {
                return false;
            }

            var arraySize = arrayFirst.Count();
            var differecesCount = 0;
            for (int i = 0; i < arraySize; i++)
            {
                if (!string.Equals(arrayFirst[i], arraySecond[i]))
                { differecesCount++;
                   
                    if (differecesCount > POSSIBLE_DIFFERENCES)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks the clone once with DeflateMetaItemVisitor to fill its Results by key, then builds
        /// each original item's key with the same MonikerFactory. Items without a match are
        /// dropped, so the returned list can be shorter than actualItems.
        /// </summary>
        private IList<MetaItem> GetClonedMetaItems(IEnumerable<MetaItem> actualItems, MetadataContainer clonedContainer)
        {
            var actualMonikerFactory = new MonikerFactory();
            var metaItemVisitor = new DeflateMetaItemVisitor(actualMonikerFactory);

            var walker = new DepthFirstMetadataWalker();
            walker.Traverse(clonedContainer, metaItemVisitor);


            var clonedItems = new List<MetaItem>();

            foreach (var item in actualItems)
            {
                var key = ApplyChangeSetEntryVisitor.GetMetaItemKey(item, actualMonikerFactory);
                MetaItem result = null;
                if (metaItemVisitor.Results.TryGetValue(key, out result))
                {
                    clonedItems.Add(result);
                }
            }

            return clonedItems;
        }

        /// <summary>
        /// Returns null when no validation callback was supplied. Finish passes true and the
        /// initial baseline passes false.
        /// </summary>
        private IValidationResult RunValidation(MetadataContainer container, bool recalculateDefaultMapping)
        {
            if (this.runValidationAction == null)
            {
                return null;
            }
            else
            {
                return this.runValidationAction(container, recalculateDefaultMapping);
            }
        }

        #region properties

        /// <summary>
        /// Valid only when both child models exist and both report valid; the metadata part is
        /// valid when at least one item is selected.
        /// </summary>
        public override bool IsDataValid
        {
            get
            {                
                if (this.MetadataViewModel == null || this.RefactoringViewModel == null)
                {
                    return false;
                }

                return this.MetadataViewModel.IsDataValid && this.RefactoringViewModel.IsDataValid;
            }

            set
            {
                base.IsDataValid = value;
            }
        }

        public BatchOperationSearchViewModel SearchViewModel
        {
            get { return this.searchViewModel; }

            set { this.searchViewModel = value; }
        }

        public BatchOperationMetadataViewModel MetadataViewModel
        {
            get { return this.metadataViewModel; }

            set { this.metadataViewModel = value; }
        }

        public BatchOperationRefactoringViewModel RefactoringViewModel
        {
            get { return this.refactoringViewModel; }

            set { this.refactoringViewModel = value; }
        }

        public MetadataContainer Container
        {
            get { return this.container; }

            set { this.container = value; }
        }

        /// <summary>
        /// Any mode other than members gives the entity title; SearchViewModel_PropertyChanged
        /// raises the change for it.
        /// </summary>
        public override string Title
        {
            get
            {
                switch (this.SearchViewModel.SearchDisplayMode)
                {
                    case DisplayModes.MembersViewMode:
                        return MemberViewTitle;

                    case DisplayModes.EntitiesViewMode:
                    default:
                        return EntityViewTitle;
                }
            }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        #endregion

        public override void Initialize(IStoreDataContainer session)
        {
            // The worker and dispatcher must exist before RunWorker is called below. The
            // dispatcher captured here is the one completed results are sent to.
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.ApplyFilteringAndInitializeView);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.dispatcher = Dispatcher.CurrentDispatcher;

            this.SearchViewModel.Initialize(session);
            this.MetadataViewModel.Initialize(session);
            this.RefactoringViewModel.Initialize(session);
            this.MetadataViewModel.CurrentDisplayMode = this.SearchViewModel.SearchDisplayMode;

            // Both callbacks are optional; without them, Finish neither validates nor prompts.
            this.showValidationResultAction = session.GetData<Func<IEnumerable<IValidationDetail>, bool?>>("ShowValidationResultAction");
            this.runValidationAction = session.GetData<Func<MetadataContainer, bool, IValidationResult>>("RunValidationAction");

            var container = session.GetData<MetadataContainer>("MetadataContainer");
            if (container == null)
            {
                throw new ArgumentNullException("sessionContainer");
            }


            // This must come after the callbacks are read, because it computes the baseline
            // validation through runValidationAction.
            this.InitializeContainerAndSearchEngines(container, this.SearchViewModel.PropertyOptions, this.SearchViewModel.ClassOptions);

            var items = session.GetData<IList<MetaItem>>("SelectedPersistentTypes");
            // With preselected types, MetadataViewModel.Initialize has already filled the class
            // view from the same key and no search starts; otherwise a background search runs.
            if (items != null)
            {
                this.persistentTypes = items;
            }
            else
            {

                this.RunWorker(this.SearchViewModel.SearchDisplayMode);
            }

            this.PopulateRefactoringActions();

            this.SearchViewModel.RefreshAutoCompleteTextBoxes();
            // Cleared so that setup work does not count as a change.
            this.hasChanges = false;
        }

        /// <summary>
        /// Replaces the container and baseline and builds both engines; the property search
        /// receives both option sets.
        /// </summary>
        internal void InitializeContainerAndSearchEngines(MetadataContainer sessionContainer, PropertySearchOptions propertySearchOptions, ClassSearchOptions classSearchOptions)
        {
            this.container = sessionContainer;
            this.actualValidationResult = this.RunValidation(this.container, false);
            this.propertySearch = new PropertySearch(sessionContainer, propertySearchOptions, classSearchOptions);
            this.classSearch = new ClassSearch(sessionContainer, classSearchOptions);
        }

        public override void Cancel()
        {
            // Handlers are removed before disposal so that a run still in progress no longer
            // reaches the completion handler, which relies on the dispatcher cleared below.
            this.backgroundWorker.DoWork -= new DoWorkEventHandler(this.ApplyFilteringAndInitializeView);
            this.backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.Dispose();
            this.backgroundWorker = null;
            this.dispatcher = null;

            this.refactoringViewModel.NotifyClosing();

            base.Cancel();
        }
    }
}
