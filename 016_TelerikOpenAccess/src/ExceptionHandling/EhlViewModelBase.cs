/*
 * Adds a replaceable service provider to the generic view model base, and raises
 * ServiceProviderChanged whenever a different provider is assigned. Handlers live in one delegate
 * field that is updated without locks. The setter calls the overridable OnServiceProvider hook,
 * which invokes whatever handlers are registered at that moment.
 */
using System;
using System.Collections.Generic;

using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    public abstract class EhlViewModelBase<TView> : ViewModelBase<TView> where TView : IView
    {
        #region Fields.
        private IServiceProvider serviceProvider;

        private EventHandler<EventArgs> serviceProviderChanged;
        #endregion

        #region Constructors.
        public EhlViewModelBase(TView view)
            : base(view)
        {
        }
        #endregion

        #region Events.
        /// <summary>
        /// Add and remove use a compare-and-swap loop. Each pass builds a combined or reduced
        /// delegate from the current snapshot and stores it only if the field still holds that
        /// snapshot. Otherwise it retries with the value another thread wrote, so concurrent
        /// subscriptions are not lost.
        /// </summary>
        public event EventHandler<EventArgs> ServiceProviderChanged
        {
            add
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> newHandler = serviceProviderChanged;
                do
                {
                    handler = newHandler;
                    newHandler = System.Threading.Interlocked.CompareExchange(ref serviceProviderChanged, (EventHandler<EventArgs>)Delegate.Combine(handler, value), handler);
                }
                while ((object)newHandler != (object)handler);
            }
            remove
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> newHandler = serviceProviderChanged;
                do
                {
                    handler = newHandler;
                    newHandler = System.Threading.Interlocked.CompareExchange(ref serviceProviderChanged, (EventHandler<EventArgs>)Delegate.Remove(handler, value), handler);
                }
                while ((object)newHandler != (object)handler);
            }
        }
        #endregion

        #region Properties.
        public virtual IServiceProvider ServiceProvider
        {
            get { return serviceProvider; }
            set
            {
                // This is a reference comparison, so reassigning the same provider raises nothing.
                if (serviceProvider != value)
                {
                    serviceProvider = value;
                    OnServiceProvider();
                }
            }
        }
        #endregion

        #region Methods.
        protected virtual void OnServiceProvider()
        {
            // With no subscribers the field is null and the invocation is skipped.
            if (serviceProviderChanged != null)
            {
                serviceProviderChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
