/*
 * Drives a wizard-style run through add-ins grouped into ordered slots, showing each add-in's
 * states through a host and moving forward, back or to finish as the host raises events. Run
 * subscribes to the host, calls each slot's initializer and starts the first step. DoPerformNext
 * walks the slots and their add-ins in Priority order and shows the next state. When an add-in has
 * no state left, its Finish runs on a background task, and the result comes back to the UI thread
 * through the dispatcher captured at construction. A stack of shown add-ins supports stepping
 * back, and UpdateUIState recomputes the host's Forward, Back and Finish flags after each move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Represents an interactive workflow that can run and interact with a <see cref="IWorkflowHost"/>.
    /// </summary>
    public class InteractiveWorkflow : IWorkflow, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Set by Run and cleared by Dispose; the navigation methods and UpdateUIState read it
        /// without a null check.
        /// </summary>
        private IWorkflowHost workflowHost;
        private readonly List<IAddInWorkflowSlot> slots;
        /// <summary>
        /// Receives the host once the last step of the workflow has finished.
        /// </summary>
        private IWorkflowFinishEngine finishEngine;
        /// <summary>
        /// Current position, null before the first step; it changes only through
        /// SetCurrentSlotAndAddIn, so the add-in event subscriptions follow it.
        /// </summary>
        private IAddInWorkflowSlot currentSlot;
        private IAddIn currentAddIn;
        /// <summary>
        /// Add-ins whose views were shown, most recent on top, each pushed at most once; stepping
        /// back pops the ones that have no previous state left.
        /// </summary>
        private readonly Stack<IAddIn> stepBackList;
        /// <summary>
        /// Dispatcher of the constructing thread, used to bring background Finish results back to
        /// that thread.
        /// </summary>
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// False while an add-in's Finish runs in the background, which makes CanMoveNext and
        /// CanFinishWorkflow report false so the host's buttons stay off.
        /// </summary>
        private bool addinFinishIsComplete = true;
        /// <summary>
        /// Set after a successful background Finish in a Multiple slot, telling DoPerformNext to
        /// resume after that add-in instead of trying it again.
        /// </summary>
        private bool currentAddInIsFinished;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractiveWorkflow"/> class
        /// </summary>
        public InteractiveWorkflow()
        {
            // The workflow must be constructed on the UI thread, because the continuation of every
            // background Finish is posted to this dispatcher.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.slots = new List<IAddInWorkflowSlot>();
            this.stepBackList = new Stack<IAddIn>();
            this.currentAddIn = null;
            this.currentSlot = null;
        }
        #endregion

        #region Implementation of IWorkflow

        /// <summary>
        /// Adds a slot to the workflow definition.
        /// </summary>
        /// <param name="slot"></param>
        /// <exception cref="T:System.ArgumentNullException">the given parameter cannot be null</exception>
        public void AddSlot(IAddInWorkflowSlot slot)
        {
            if (slot == null)
            {
                throw new ArgumentNullException("slot", "The given parameter cannot be null.");
            }

            // A slot that is already present is ignored, so IndexOf always finds a single position
            // for it.
            if (!this.slots.Contains(slot))
            {
                this.slots.Add(slot);
            }
        }

        public IEnumerable<IAddInWorkflowSlot> Slots
        {
            get { return this.slots; }
        }

        /// <summary>
        /// Runs this workflow based on the definition provided through method <see cref="AddSlot"/>.
        /// </summary>
        /// <param name="workflowHost">The workflow host.</param>
        /// <param name="finishEngine">The engine that the workflow will call when the workflow is finished.</param>
        public void Run(IWorkflowHost workflowHost, IWorkflowFinishEngine finishEngine)
        {
            if (workflowHost == null)
            {
                throw new ArgumentNullException("workflowHost", "the given parameter cannot be null.");
            }

            if (finishEngine == null)
            {
                throw new ArgumentNullException("finishEngine", "the given parameter cannot be null.");
            }

            // An empty slot list is rejected before any host state or subscription changes.
            if (!this.slots.Any())
            {
                throw new InvalidOperationException("You cannot run a workflow that has no slots.");
            }

            this.workflowHost = workflowHost;
            this.finishEngine = finishEngine;

            // All buttons start off; the first step's UpdateUIState turns on the ones that apply.
            this.workflowHost.CanFinish = false;
            this.workflowHost.CanNavigateBack = false;
            this.workflowHost.CanNavigateForward = false;
            
            // These subscriptions are removed again in Dispose.
            workflowHost.NavigateBack += this.workflowHost_NavigateBack;
            workflowHost.NavigateForward += this.workflowHost_NavigateForward;
            workflowHost.RequestFinish += this.workflowHost_RequestFinish;
            workflowHost.RequestCancel += this.workflowHost_RequestCancel;

            // Every slot's initializer runs here before any add-in is asked for state;
            // DoPerformFinish runs the initializers of later slots again.
            foreach (var slot in slots)
            {
                var initMethod = slot.InitializeMethod;

                if (initMethod != null)
                {
                    initMethod(slot, workflowHost);
                }
            }

            // With no current slot or add-in yet, the first step searches from slot 0.
            this.DoPerformNext();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resource used by this <see cref="InteractiveWorkflow"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resource used by this <see cref="InteractiveWorkflow"/>.
        /// </summary>
        /// <param name="disposing">true if called from the Dispose method, false if called from the finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Every available add-in is unsubscribed, not only the current one, so no add-in
                // keeps a reference to this workflow through its events.
                foreach (var slot in this.slots)
                {
                    foreach (var addin in slot.AvailableAddIns)
                    {
                        addin.CanNavigateBackChanged -= this.currentAddIn_CanNavigateBackChanged;
                        addin.CanNavigateForwardChanged -= this.currentAddIn_CanNavigateForwardChanged;
                    }
                }
                if (workflowHost != null)
                {
                    workflowHost.NavigateBack -= this.workflowHost_NavigateBack;
                    workflowHost.NavigateForward -= this.workflowHost_NavigateForward;
                    workflowHost.RequestFinish -= this.workflowHost_RequestFinish;
                    workflowHost.RequestCancel -= this.workflowHost_RequestCancel;
                }

                workflowHost = null;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Each host event maps to one of the DoPerform methods.
        /// </summary>
        private void workflowHost_NavigateForward(object sender, EventArgs e)
        {
            this.DoPerformNext();
        }

        private void workflowHost_NavigateBack(object sender, EventArgs e)
        {
            this.DoPerformPrevious();
        }

        private void workflowHost_RequestFinish(object sender, EventArgs e)
        {
            this.DoPerformFinish();
        }

        private void workflowHost_RequestCancel(object sender, EventArgs e)
        {
            this.DoPerformCancel();
        }

        /// <summary>
        /// Moves to the next step: from the current slot onward, add-ins are tried in Priority
        /// order, and the first one that initializes and has a next state has its view shown. An
        /// add-in with no next state is finished in the background, and AdvanceToTheNext resumes
        /// the search afterwards.
        /// </summary>
        private void DoPerformNext()
        {
            // The current add-in can refuse to move forward, in which case nothing changes.
            if (this.currentAddIn != null && !this.currentAddIn.CanNavigateForward())
            {
                return;
            }

            // Before the first step currentSlot is null, so IndexOf returns -1 and the search
            // starts at slot 0.
            var slotIndex = this.slots.IndexOf(this.currentSlot);
            if (slotIndex < 0 || slotIndex >= this.slots.Count)
            {
                slotIndex = 0;
            }

            for (var slotCounter = slotIndex; slotCounter < slots.Count; slotCounter++)
            {
                var slot = this.slots[slotCounter];

                if (slot.AvailableAddIns.Any())
                {
                    // Sorting by Priority sets the order in which a slot's add-ins are tried;
                    // OrderBy is stable, so equal priorities keep their listed order.
                    var addinCollection = slot.AvailableAddIns.OrderBy(t => t.Priority).ToList();
                    // Starting at the current add-in lets it show its further states; in a slot
                    // that does not hold it, the search starts at the slot's first add-in.
                    var addinIndex = addinCollection.IndexOf(this.currentAddIn);
                    if (addinIndex < 0 || addinIndex >= addinCollection.Count)
                    {
                        addinIndex = 0;
                    }
                    else if (this.currentAddInIsFinished)
                    {
                        // The current add-in has already finished, so the search resumes after it.
                        addinIndex++;
                    }

                    for (var counter = addinIndex; counter < addinCollection.Count; counter++)
                    {
                        var newAddin = addinCollection[counter];
                        // The current add-in is already initialized; any other one is initialized
                        // first, and a false result stops the move and leaves the position
                        // unchanged.
                        if (!ReferenceEquals(newAddin, this.currentAddIn))
                        {
                            if (!newAddin.Initialize(this.workflowHost))
                            {
                                return;
                            }
                        }

                        // An add-in with no next state has nothing to show: it becomes current,
                        // the buttons are disabled through addinFinishIsComplete, and its Finish
                        // runs on a worker thread.
                        if (!newAddin.HasNextState)
                        {
                            this.SetCurrentSlotAndAddIn(slot, newAddin);
                            this.addinFinishIsComplete = false;
                            this.UpdateUIState();
                            // The continuation runs off the UI thread and only posts
                            // AdvanceToTheNext, with the completed task, to the captured
                            // dispatcher.
                            new TaskFactory<bool>().StartNew(() => newAddin.Finish()).ContinueWith(t => this.dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<Task<bool>>(AdvanceToTheNext), t));
                            return;
                        }

                        // A null state ends the move without changing the current slot or add-in.
                        var data = newAddin.GetNextState();

                        if (data == null)
                        {
                            return;
                        }

                        this.SetCurrentSlotAndAddIn(slot, newAddin);

                        this.workflowHost.ShowAddInView(data);
                        // An add-in that shows several states is pushed once, so Back keeps
                        // returning to it while it still has previous states.
                        if (!this.stepBackList.Contains(this.currentAddIn))
                        {
                            this.stepBackList.Push(this.currentAddIn);
                        }

                        this.UpdateUIState();

                        return;
                    }
                }
            }

            // Reached only when the remaining slots offer no add-in to try, for example when the
            // finished add-in was the last of the last slot that has add-ins.
            this.DoPerformFinish();
        }

        /// <summary>
        /// Continuation of the background Finish, sent to the UI thread through the dispatcher, so
        /// calls that touch the host run on the UI thread.
        /// </summary>
        private void AdvanceToTheNext(Task<bool> task)
        {
            // A failed Finish re-enables the buttons before its exception is rethrown below.
            if (task.IsFaulted)
            {
                this.addinFinishIsComplete = true;
                this.UpdateUIState();
            }

            // A false result keeps the current slot and add-in and only turns the buttons back on.
            if (!task.Result)
            {
                var ex = task.Exception;
                this.addinFinishIsComplete = true;
                this.UpdateUIState();
                return;
            }

            // A current slot that is not in the list is treated as slot 0.
            var currentSlotIndex = this.slots.IndexOf(this.currentSlot);
            if (currentSlotIndex < 0)
            {
                currentSlotIndex = 0;
            }

            // In a Multiple slot the search goes on after the finished add-in while later add-ins
            // remain. Otherwise the next slot follows, or the workflow finishes after the last slot.
            var addinCollection = this.currentSlot.AvailableAddIns.OrderBy(t => t.Priority).ToList();
            // Example: a Multiple slot holds add-ins of Priority 1, 2 and 3; finishing Priority 2
            // (index 1, less than 2) sets currentAddInIsFinished so DoPerformNext goes on to
            // Priority 3, while finishing Priority 3 moves to the next slot.
            if (this.currentSlot.AddInMultiplicity == AddInMultiplicity.Multiple &&
                addinCollection.IndexOf(this.currentAddIn) < addinCollection.Count - 1)
            {
                this.currentAddInIsFinished = true;
            }
            else if (currentSlotIndex < this.slots.Count - 1)
            {
                var nextSlot = this.slots[currentSlotIndex + 1];
                // A null current add-in makes DoPerformNext skip its CanNavigateForward check and
                // start at the new slot's first add-in.
                this.SetCurrentSlotAndAddIn(nextSlot, null);
            }
            else
            {
                this.addinFinishIsComplete = true;
                // After the last slot the finish engine is called directly, without the checks and
                // Finish calls of DoPerformFinish.
                this.finishEngine.Finish(workflowHost);
                return;
            }

            this.addinFinishIsComplete = true;
            // The buttons are enabled again here, as the next step may stop before it updates them.
            this.UpdateUIState();
            // This method already runs on the UI thread, so the next step runs at once.
            this.DoPerformNext();
           

        }

        /// <summary>
        /// Steps back to the most recently shown add-in that still has a previous state: stacked
        /// entries without one are popped, then the slots from the current one down to the first
        /// are searched for the slot holding that add-in, and its previous state is shown. The
        /// entry stays on the stack, so repeated Back calls walk its earlier states before it is
        /// popped.
        /// </summary>
        private void DoPerformPrevious()
        {
            if (this.currentAddIn != null)
            {
                if (!this.currentAddIn.CanNavigateBack())
                {
                    return;
                }
            }

            while (this.stepBackList.Any())
            {
                var prevAddin = this.stepBackList.Peek();

                if (prevAddin == null || !prevAddin.HasPreviousState)
                {
                    this.stepBackList.Pop();
                }
                else
                {
                    var slotIndex = this.slots.IndexOf(this.currentSlot);
                    if (slotIndex < 0 || slotIndex >= this.slots.Count)
                    {
                        // Without a known current slot there is nowhere to search from, so the
                        // step back does nothing.
                        return ;
                    }

                    for (var slotCounter = slotIndex; slotCounter >= 0; slotCounter--)
                    {
                        var slot = this.slots[slotCounter];

                        if (slot.AvailableAddIns != null && slot.AvailableAddIns.Any())
                        {
                            // The add-in is looked up in the slot's own list, not the
                            // Priority-sorted copy used going forward.
                            var addinIndex = slot.AvailableAddIns.IndexOf(prevAddin);
                            if (addinIndex >= 0 && addinIndex < slot.AvailableAddIns.Count)
                            {
                                var data = prevAddin.GetPreviousState();
                                // A null previous state leaves the position and view unchanged.
                                if (data == null)
                                {
                                    return;
                                }

                                // The current position moves, but the stack is not changed here.
                                this.SetCurrentSlotAndAddIn(slot, prevAddin);
                                this.workflowHost.ShowAddInView(data);

                                this.UpdateUIState();

                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finishes the rest of the workflow in one pass on the calling thread: from the current
        /// slot onward, add-ins are initialized where needed and finished, then the finish engine
        /// is called. An add-in that refuses to initialize or finish stops the whole pass before
        /// the engine is called.
        /// </summary>
        private void DoPerformFinish()
        {
            if (this.currentAddIn != null)
            {
                if (!this.currentAddIn.CanNavigateForward())
                {
                    return;
                }
            }

            var slotIndex = this.slots.IndexOf(this.currentSlot);
            if (slotIndex < 0 || slotIndex >= this.slots.Count)
            {
                slotIndex = 0;
            }

            for (var slotCounter = slotIndex; slotCounter < slots.Count; slotCounter++)
            {
                var slot = this.slots[slotCounter];

                // Every slot other than the current one has its initializer run, and a slot that
                // is not optional then ends the finish with an exception.
                if (!ReferenceEquals(slot, this.currentSlot))
                {
                    var initMethod = slot.InitializeMethod;

                    if (initMethod != null)
                    {
                        initMethod(slot, workflowHost);
                    }

                    if (!slot.IsOptional)
                    {
                        throw new InvalidOperationException("You cannot perform finish while there are required slots in the workflow.");
                    }
                }

                if (slot.AvailableAddIns != null && slot.AvailableAddIns.Count > 0)
                {
                    var addinCollection = slot.AvailableAddIns.OrderBy(t => t.Priority).ToList();
                    // In the current slot, finishing starts at the current add-in, which is
                    // finished too; in other slots it starts at the first add-in by Priority.
                    var addinIndex = addinCollection.IndexOf(this.currentAddIn);
                    if (addinIndex < 0 || addinIndex >= addinCollection.Count)
                    {
                        addinIndex = 0;
                    }

                    for (var counter = addinIndex; counter < addinCollection.Count; counter++)
                    {
                        var addin = addinCollection[counter];
                        if (addin != null)
                        {
                            if (!ReferenceEquals(addin, this.currentAddIn))
                            {
                                if (!addin.Initialize(this.workflowHost))
                                {
                                    return;
                                }
                            }

                            if (!addin.Finish())
                            {
                                return;
                            }

                            // An ExactlyOne slot finishes only one add-in; other slots finish
                            // every remaining add-in.
                            if (slot.AddInMultiplicity == AddInMultiplicity.ExactlyOne)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            this.finishEngine.Finish(workflowHost);
        }

        private void DoPerformCancel()
        {
            
        }

        /// <summary>
        /// Moves the current position and moves the navigation-changed subscriptions with it, so
        /// only the current add-in's changes reach UpdateUIState. Each move also clears
        /// currentAddInIsFinished.
        /// </summary>
        private void SetCurrentSlotAndAddIn(IAddInWorkflowSlot slot, IAddIn addIn)
        {
            // unregister...
            if (this.currentAddIn != null)
            {
                this.currentAddIn.CanNavigateBackChanged -= this.currentAddIn_CanNavigateBackChanged;
                this.currentAddIn.CanNavigateForwardChanged -= this.currentAddIn_CanNavigateForwardChanged;
            }

            this.currentSlot = slot;
            this.currentAddIn = addIn;
            this.currentAddInIsFinished = false;

            // register
            if (this.currentAddIn != null)
            {
                this.currentAddIn.CanNavigateBackChanged += this.currentAddIn_CanNavigateBackChanged;
                this.currentAddIn.CanNavigateForwardChanged += this.currentAddIn_CanNavigateForwardChanged;
            }
        }

        /// <summary>
        /// Decides whether Forward is enabled: never while a background Finish runs; before the
        /// first step when any slot is non-null; otherwise when the current add-in allows forward
        /// and has another state, or is followed by a non-null add-in in a Multiple slot, or by a
        /// non-null later slot.
        /// </summary>
        private bool CanMoveNext()
        {
            if (this.addinFinishIsComplete == false)
            {
                return false;
            }

            if (this.currentAddIn == null)
            {
                // first time the move next is called.

                return this.slots.Any(t => t != null);
            }

            // A current add-in without a current slot, or outside the slot list, means the
            // position is inconsistent, and this is reported by throwing rather than by a false
            // flag.
            if (this.currentSlot == null)
            {
                throw new InvalidOperationException("The current slot cannot be null while the current addin is not null.");
            }

            var index = this.slots.IndexOf(this.currentSlot);
            if (index < 0 || index >= this.slots.Count)
            {
                throw new InvalidOperationException("The current slot is not null, but cannot be found in the slots collection!.");
            }

            if (!this.currentAddIn.CanNavigateForward())
            {
                return false;
            }

            if (this.currentAddIn.HasNextState)
            {
                return true;
            }

            // The current add-in must be in its slot; otherwise InvalidOperationException is
            // thrown.
            var addinCollection = this.currentSlot.AvailableAddIns.OrderBy(t => t.Priority).ToList();
            var addinIndex = addinCollection.IndexOf(this.currentAddIn);
            if (addinIndex < 0 || addinIndex >= addinCollection.Count)
            {
                throw new InvalidOperationException("The current addin cannot be found in the current slot!.");
            }

            if (this.currentSlot.AddInMultiplicity == AddInMultiplicity.Multiple)
            {
                if (addinIndex < addinCollection.Count - 1)
                {
                    if (this.currentSlot.AvailableAddIns.Skip(addinIndex + 1).Any(t => t != null))
                    {
                        return true;
                    }
                }
            }

            if (index < this.slots.Count - 1)
            {
                if (this.slots.Skip(index + 1).Any(t => t != null))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Decides whether Finish is enabled: never while a background Finish runs; before the
        /// first step only when no slot is required. In an optional slot, Finish is enabled when no
        /// required slot follows. In a required slot, the current add-in must allow forward, have
        /// no next state and have no further add-in after it in a Multiple slot, and no required
        /// slot may follow.
        /// </summary>
        private bool CanFinishWorkflow()
        {
            if (this.addinFinishIsComplete == false)
            {
                return false;
            }

            if (this.currentAddIn == null)
            {
                return !this.slots.Any(t => t != null && !t.IsOptional);
            }
            if (this.currentSlot == null)
            {
                throw new InvalidOperationException("The current slot cannot be null while the current addin is not null.");
            }

            var index = this.slots.IndexOf(this.currentSlot);
            if (index < 0 || index >= this.slots.Count)
            {
                throw new InvalidOperationException("The current slot is not null, but cannot be found in the slots collection!.");
            }

            // Example: with slots A required, B and C optional, a current add-in in B enables
            // Finish, because only optional slot C follows and the add-in's own state is not
            // checked.
            if (this.currentSlot.IsOptional)
            {
                if (index < this.slots.Count - 1)
                {
                    return !this.slots.Skip(index + 1).Any(t => t != null && !t.IsOptional);
                }

                return true;
            }

            // the slot is not optional.
            if (!this.currentAddIn.CanNavigateForward())
            {
                return false;
            }

            if (this.currentAddIn.HasNextState)
            {
                return false;
            }

            var addinCollection = this.currentSlot.AvailableAddIns.OrderBy(t => t.Priority).ToList();
            var addinIndex = addinCollection.IndexOf(this.currentAddIn);
            if (addinIndex < 0 || addinIndex >= addinCollection.Count)
            {
                throw new InvalidOperationException("The current addin cannot be found in the current slot!.");
            }

            // In a Multiple slot, any non-null add-in after the current one keeps Finish off.
            if (this.currentSlot.AddInMultiplicity == AddInMultiplicity.Multiple)
            {
                if (addinIndex < addinCollection.Count - 1)
                {
                    if (this.currentSlot.AvailableAddIns.Skip(addinIndex + 1).Any(t => t != null))
                    {
                        return false;
                    }
                }
            }

            if (index < this.slots.Count - 1)
            {
                if (this.slots.Skip(index + 1).Any(t => t != null && !t.IsOptional))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Recomputes the host's three flags from the current position. Back is judged from the
        /// topmost stacked add-in that has a previous state, the same one DoPerformPrevious would
        /// show.
        /// </summary>
        private void UpdateUIState()
        {
            this.workflowHost.CanNavigateForward = CanMoveNext();
            this.workflowHost.CanFinish = CanFinishWorkflow();
            
            var firstAddIn = this.stepBackList.FirstOrDefault(t => t != null && t.HasPreviousState);
            this.workflowHost.CanNavigateBack = firstAddIn != null && firstAddIn.CanNavigateBack();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised only by the current add-in, since SetCurrentSlotAndAddIn moves the subscription.
        /// </summary>
        private void currentAddIn_CanNavigateForwardChanged(object sender, EventArgs e)
        {
            this.UpdateUIState();
        }

        private void currentAddIn_CanNavigateBackChanged(object sender, EventArgs e)
        {
            this.UpdateUIState();
        }
        #endregion
    }
}
