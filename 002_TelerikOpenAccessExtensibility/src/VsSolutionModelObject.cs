using System;
using System.ComponentModel;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio solution model object.
    /// </summary>
    public abstract class VsSolutionModelObject : ISolutionModelObject
    {
        private PropertyChangingEventHandler changingEvent;
        private PropertyChangedEventHandler changedEvent;
        /// <summary>
        /// Starts as Ready. Changed by property edits, by adds and deletes in the parent item, and
        /// by ResetState.
        /// </summary>
        private SolutionModelState objectState;

        /// <summary>
        /// Initializes a new instance of <see cref="VsSolutionModelObject"/>.
        /// </summary>
        protected VsSolutionModelObject()
        {
            objectState = SolutionModelState.Ready;
        }

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Lock-free subscription. The combined delegate is stored only if the field still
            // holds the snapshot it was built from. Otherwise the loop retries with the newer
            // value. The other three accessors follow the same pattern.
            add
            {
                PropertyChangingEventHandler snapshot;
                PropertyChangingEventHandler original = this.changingEvent;
                do
                {
                    snapshot = original;
                    PropertyChangingEventHandler combined = (PropertyChangingEventHandler)Delegate.Combine(snapshot, value);
                    // CompareExchange returns what was in the field. A value other than the
                    // snapshot means another thread changed it in between.
                    original = System.Threading.Interlocked.CompareExchange(ref this.changingEvent, combined, snapshot);
                }
                while (original != snapshot);
            }
            remove
            {
                PropertyChangingEventHandler snapshot;
                PropertyChangingEventHandler original = this.changingEvent;
                do
                {
                    snapshot = original;
                    PropertyChangingEventHandler reduced = (PropertyChangingEventHandler)Delegate.Remove(snapshot, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.changingEvent, reduced, snapshot);
                }
                while (original != snapshot);
            }
        }

        /// <summary>
        /// Occurs after a property value changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler snapshot;
                PropertyChangedEventHandler original = this.changedEvent;
                do
                {
                    snapshot = original;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(snapshot, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.changedEvent, combined, snapshot);
                }
                while (original != snapshot);
            }
            remove
            {
                PropertyChangedEventHandler snapshot;
                PropertyChangedEventHandler original = this.changedEvent;
                do
                {
                    snapshot = original;
                    PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(snapshot, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.changedEvent, reduced, snapshot);
                }
                while (original != snapshot);
            }
        }

        /// <summary>
        /// Gets or sets the service instance.
        /// </summary>
        internal VsSolutionModelService Service
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the state of the model object.
        /// </summary>
        public SolutionModelState State
        {
            get
            {
                return objectState;
            }
            // Assigning the current value does nothing. An Added object cannot become Deleted, and
            // a Deleted object cannot become Added. Every other transition is accepted.
            internal set
            {
                if (value != objectState)
                {
                    switch (objectState)
                    {
                        case SolutionModelState.Added:
                            if (value == SolutionModelState.Deleted)
                                throw new InvalidOperationException("Cannot set added state on a object that is previously deleted.");
                            break;
                        case SolutionModelState.Deleted:
                            if (value == SolutionModelState.Added)
                                throw new InvalidOperationException("Cannot set deleted state on a object that is added.");
                            break;
                        case SolutionModelState.Ready:
                            break;
                        case SolutionModelState.Modified:
                            break;
                    }

                    objectState = value;
                }
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~VsSolutionModelObject()
        {
            // Passes false so the managed Service reference is not touched during finalization.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer does not need to run again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Service = null;
            }
        }

        /// <summary>
        /// Raises a changing event for the property with the given name.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value is changing.</param>
        /// <exception cref="InvalidOperationException">In case the object state is deleted or this object cannot be modified with the current settings.</exception>
        protected void OnPropertyChanging(string propertyName)
        {
            // Throws before any listener is notified, so no change ever starts on a Deleted
            // object.
            if (State == SolutionModelState.Deleted)
                throw new InvalidOperationException("You cannot set properties on an object that is with state 'Deleted', i.e. marked for deletion.");

            // Copies the delegate to a local so an unsubscribe on another thread between the null
            // check and the call cannot cause a null invocation.
            PropertyChangingEventHandler handler = changingEvent;
            if (handler != null)
                handler(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Raises an event for the property with the give name after its value is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value is changed.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // An Added object keeps Added after edits so it is still treated as new. Any other
            // state becomes Modified.
            if (State != SolutionModelState.Added)
                State = SolutionModelState.Modified;

            PropertyChangedEventHandler handler = changedEvent;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resets the model object state to its initial value.
        /// </summary>
        internal virtual void ResetState()
        {
            // Goes through the State setter, so the transition rules apply.
            State = SolutionModelState.Ready;
        }
    }
}
