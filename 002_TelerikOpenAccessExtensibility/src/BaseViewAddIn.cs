/*
 * Drives a wizard-like sequence of view models for an add-in, tracking a current index that starts
 * at -1, before the first view. Initialize must run first and fetch the solution model and
 * workflow state services; every navigation member then checks it through EnsureInitialized.
 * GetNextState, GetPreviousState and Finish pass the current or target view model through
 * overridable hooks that all return true by default, and move the index only when each hook
 * agrees. Subclasses supply the view models through CreateViewModels and change behaviour by
 * overriding the hooks.
 */
namespace Telerik.OpenAccess.Extensibility
{
    using System;
    using System.Collections.Generic;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Extensibility.Contracts;

    public abstract class BaseViewAddIn : IAddIn
    {
        #region Private members
        /// <summary>
        /// Built lazily by the ViewModels property and stays null until that property is first
        /// read.
        /// </summary>
        private List<IViewModel> viewModels;

        /// <summary>
        /// Parallel to viewModels, with one flag per view model at the same position, recording
        /// whether InitializeView last succeeded for it.
        /// </summary>
        private List<bool> viewModelsInitialized;
        /// <summary>
        /// A value of -1 means no view is shown yet, and 0 to Count-1 selects a view model. Each
        /// call to Finish adds one, so the value can pass the last view.
        /// </summary>
        private int currentViewModelIndex;
        private bool isInitialized;
        private bool isFinished;
        private IServiceLocator serviceLocator;
        private IWorkflowStateService workflowStateService;
        private ISolutionModelService solutionModelService;
        private EventHandler canNavigateForwardChanged;
        private EventHandler canNavigateBackChanged;
        private static readonly int InitialCurrentViewIndex = -1;
        #endregion

        #region Construction
        protected BaseViewAddIn()
        {
            this.isInitialized = false;
            this.isFinished = false;
            this.currentViewModelIndex = InitialCurrentViewIndex;
        }
        #endregion

        #region Abstract members

        /// <summary>
        /// Called once, on the first read of ViewModels. The returned list is copied into a new
        /// list, so later changes to it are not seen. A null return makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        protected abstract List<IViewModel> CreateViewModels();
        
        public abstract int Priority { get; }

        #endregion

        #region Protected properties
        protected List<IViewModel> ViewModels
        {
            get
            {
                // Both lists are created together so their counts match, and every flag starts
                // false.
                if (this.viewModels == null)
                {
                    this.viewModels = new List<IViewModel>();
                    this.viewModels.AddRange(this.CreateViewModels());
                    this.viewModelsInitialized = new List<bool>(new bool[this.viewModels.Count]);
                }

                return this.viewModels;
            }
        }
        #endregion

        #region IAddIn Members

        #region Initialization methods

        /// <summary>
        /// Throws on a null locator or a missing service. It returns false, without becoming
        /// initialized, when InitializeCore declines.
        /// </summary>
        public bool Initialize(IServiceLocator serviceLocator)
        {
            // Cleared first, so a re-initialization that throws or is declined leaves the add-in
            // uninitialized and later navigation calls throw.
            this.isInitialized = false;
            if (serviceLocator == null)
            {
                throw new ArgumentNullException("serviceLocator", "The given parameter cannot be null.");
            }

            this.serviceLocator = serviceLocator;
            this.solutionModelService = serviceLocator.GetService<ISolutionModelService>();
            if (this.solutionModelService == null)
            {
                throw new InvalidOperationException("The solution model service cannot be found.");
            }
            this.workflowStateService = serviceLocator.GetService<IWorkflowStateService>();
            if (this.workflowStateService == null)
            {
                throw new InvalidOperationException("The workflow state service cannot be found.");
            }

            bool initialized = this.InitializeCore();
            if (!initialized)
            {
                return initialized;
            }

            // Resetting the index here makes a repeated Initialize restart the sequence before the
            // first view.
            this.currentViewModelIndex = InitialCurrentViewIndex;
            this.isInitialized = true;
            return true;
        }

        /// <summary>
        /// Override point for subclass setup; the services are already reachable through the
        /// protected properties when it runs.
        /// </summary>
        protected virtual bool InitializeCore()
        {
            return true;
        }

        #endregion

        public bool IsInitialized
        {
            get { return this.isInitialized; }
        }

        #region Finish methods

        /// <summary>
        /// Runs the current view through the same leave, required-field, validate and save checks
        /// as a forward move, then calls FinishCore. The first false stops the chain and returns
        /// false with IsFinished left false. With no current view, such as index -1, the checks are
        /// skipped.
        /// </summary>
        public bool Finish()
        {
            this.EnsureInitialized("Finish");
            this.isFinished = false;
            
            if (this.currentViewModelIndex >= 0 &&
                this.currentViewModelIndex <= this.ViewModels.Count - 1)
            {
                IViewModel currentViewModel = this.ViewModels[this.currentViewModelIndex];
                if (!this.CanLeaveFromState(currentViewModel))
                {
                    return false;
                }

                if (!this.ValidateRequiredFields(currentViewModel))
                {
                    return false;
                }

                if (!this.ValidateData(currentViewModel))
                {
                    return false;
                }

                if (!this.SaveData(currentViewModel))
                {
                    return false;
                }
            }

            bool finished = this.FinishCore();
            if (!finished)
            {
                return finished;
            }

            // On success the index moves past the current view, for example from 2 to 3 with three
            // view models. HasNextState then turns false and CanNavigateForward returns true.
            this.currentViewModelIndex++;
            this.isFinished = true;
            return true;
        }

        protected virtual bool FinishCore()
        {
            return true;
        } 
        #endregion

        #region Current view determination methods

        public virtual bool IsFinished
        {
            get { return this.isFinished; }
        }

        public virtual bool HasNextState
        {
            get 
            {
                this.EnsureInitialized("HasNextView");
                // With three view models, indexes -1, 0 and 1 report a next state and index 2 does
                // not.
                return this.currentViewModelIndex < this.ViewModels.Count - 1;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the protected virtual method, so subclasses
        /// can override the navigation.
        /// </summary>
        object IAddIn.GetNextState()
        {
            return this.GetNextState();
        }

        /// <summary>
        /// Returns the View of the next view model, or null when there is none or any check on the
        /// current or next view fails. The index moves only on success.
        /// </summary>
        protected virtual object GetNextState()
        {
            this.EnsureInitialized("GetNextView");
            if (!this.HasNextState)
            {
                return null;
            }

            // From index -1 there is no current view, so the leaving checks are skipped and the
            // first view is initialized directly.
            if (this.currentViewModelIndex >= 0 &&
                this.currentViewModelIndex <= this.ViewModels.Count - 1)
            {
                IViewModel currentViewModel = this.ViewModels[this.currentViewModelIndex];
                if (!this.CanLeaveFromState(currentViewModel))
                {
                    return null;
                }

                if (!this.ValidateRequiredFields(currentViewModel))
                {
                    return null;
                }

                if (!this.ValidateData(currentViewModel))
                {
                    return null;
                }

                if (!this.SaveData(currentViewModel))
                {
                    return null;
                }
            }

            // HasNextState has already kept this index within range, so nextViewModel is assigned
            // before its View is read.
            int index = this.currentViewModelIndex + 1;
            IViewModel nextViewModel = null;
            if (index >= 0 && index <= this.ViewModels.Count - 1)
            {
                nextViewModel = this.ViewModels[index];

                // InitializeView runs on every forward move, including a return to a view seen
                // before, and its result is recorded in viewModelsInitialized.
                if (!this.InitializeView(nextViewModel))
                {
                    return null;
                }
            }

            this.currentViewModelIndex = index;
            return nextViewModel.View;
        } 

        public virtual bool HasPreviousState
        {
            get 
            {
                this.EnsureInitialized("HasPreviousView");
                // Index 0 has nothing before it. An index past the end, left by Finish, still
                // reports a previous state.
                return this.currentViewModelIndex > 0;
            }
        }

        object IAddIn.GetPreviousState()
        {
            return this.GetPreviousState();
        }

        /// <summary>
        /// Going back only asks whether the current view can be left and does not validate or save
        /// it. The previous view goes through ResetData instead of InitializeView.
        /// </summary>
        protected virtual object GetPreviousState()
        {
            this.EnsureInitialized("GetPreviousState");
            if (!this.HasPreviousState)
            {
                return null;
            }

            if (this.currentViewModelIndex >= 0 &&
                this.currentViewModelIndex <= this.ViewModels.Count - 1)
            {
                IViewModel currentViewModel = this.ViewModels[this.currentViewModelIndex];
                if (!this.CanLeaveFromState(currentViewModel))
                {
                    return null;
                }
            }

            int index = this.currentViewModelIndex - 1;
            IViewModel previousViewModel = null;
            if (index >= 0 && index <= this.ViewModels.Count - 1)
            {
                previousViewModel = this.ViewModels[index];

                if (!this.ResetData(previousViewModel))
                {
                    return null;
                }
            }

            this.currentViewModelIndex = index;
            return previousViewModel.View;
        }

        #endregion

        #region Navigation methods
        /// <summary>
        /// Outside the range of views, such as before the first GetNextState or after Finish,
        /// forward navigation is always allowed. Otherwise the current view must be leavable and
        /// have its required fields filled. ValidateData is not consulted here, so it can still
        /// stop GetNextState.
        /// </summary>
        public virtual bool CanNavigateForward()
        {
            this.EnsureInitialized("CanNavigateForward");
            if (this.currentViewModelIndex < 0 ||
                this.currentViewModelIndex > this.ViewModels.Count - 1)
            {
                return true;
            }

            return this.CanLeaveFromState(this.ViewModels[this.currentViewModelIndex]) &&
                this.ValidateRequiredFields(this.ViewModels[this.currentViewModelIndex]);
        }

        /// <summary>
        /// Back navigation needs only CanLeaveFromState on the current view.
        /// </summary>
        public virtual bool CanNavigateBack()
        {
            this.EnsureInitialized("CanNavigateBack");
            if (this.currentViewModelIndex < 0 ||
                this.currentViewModelIndex > this.ViewModels.Count - 1)
            {
                return true;
            }

            return this.CanLeaveFromState(this.ViewModels[this.currentViewModelIndex]);
        }

        /// <summary>
        /// The accessors update the delegate field without a lock. Each pass reads the field,
        /// builds the combined delegate and swaps it in with CompareExchange only if the field
        /// still holds what was read. If another thread changed the field in between, the loop
        /// retries with the new value.
        /// </summary>
        public event EventHandler CanNavigateForwardChanged
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canNavigateForwardChanged;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.canNavigateForwardChanged,
                        newHandler,
                        previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the invocation list unchanged.
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canNavigateForwardChanged;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.canNavigateForwardChanged,
                        newHandler,
                        previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        /// The field is copied to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a NullReferenceException. No member of this class
        /// raises the event; subclasses call this method.
        /// </summary>
        protected virtual void OnCanNavigateForwardChanged()
        {
            EventHandler handler = this.canNavigateForwardChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same lock-free add and remove as CanNavigateForwardChanged, on its own field.
        /// </summary>
        public event EventHandler CanNavigateBackChanged
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canNavigateBackChanged;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.canNavigateBackChanged,
                        newHandler,
                        previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canNavigateBackChanged;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.canNavigateBackChanged,
                        newHandler,
                        previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        /// Same local copy before invoking as OnCanNavigateForwardChanged, and likewise not called
        /// by this class's own navigation code.
        /// </summary>
        protected virtual void OnCanNavigateBackChanged()
        {
            EventHandler handler = this.canNavigateBackChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// The view must belong to viewModels, and that list must already be built through
        /// ViewModels. Otherwise IndexOf gives -1 and the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected bool InitializeView(IViewModel view)
        {
            bool result = this.InitializeViewModelCore(view);
            this.viewModelsInitialized[this.viewModels.IndexOf(view)] = result;
            return result;
        }

        protected virtual bool InitializeViewModelCore(IViewModel view)
        {
            return true;
        }

        /// <summary>
        /// Reads the flag stored by the most recent InitializeView for this view. If the same view
        /// model appears twice, IndexOf finds only its first position.
        /// </summary>
        protected virtual bool IsViewInitialized(IViewModel view)
        {
            return this.viewModelsInitialized[this.viewModels.IndexOf(view)];
        }

        /// <summary>
        /// The default hooks all return true, so a subclass overriding none of them navigates
        /// without checks.
        /// </summary>
        protected virtual bool ValidateRequiredFields(IViewModel view)
        {
            return true;
        }

        protected virtual bool ValidateData(IViewModel view)
        {
            return true;
        }

        protected virtual bool CanLeaveFromState(IViewModel view)
        {
            return true;
        }

        protected virtual bool SaveData(IViewModel view)
        {
            return true;
        }

        protected virtual bool ResetData(IViewModel view)
        {
            return true;
        }

        protected IServiceLocator ServiceLocator
        {
            get { return this.serviceLocator; }
        }

        protected IWorkflowStateService WorkflowStateService
        {
            get { return this.workflowStateService; }
        }

        protected ISolutionModelService SolutionModelService
        {
            get { return this.solutionModelService; }
        }

        /// <summary>
        /// Guards the public navigation members; methodName appears only in the exception message.
        /// </summary>
        protected void EnsureInitialized(string methodName)
        {
            if (!this.IsInitialized)
            {
                throw new InvalidOperationException(string.Format("You cannot call '{0}' method without first call Initialize method of the AddIn.",
                    methodName));
            }
        }
        #endregion
    }
}
