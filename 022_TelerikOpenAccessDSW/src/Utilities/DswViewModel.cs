using System;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW.Utilities
{
    /// <summary>
    /// Base of the wizard's view models: a titled view model that is disposed with the wizard.
    /// </summary>
    public abstract class DswViewModel<TView> : ViewModelBase<TView>, IDisposable
        where TView : IView
    {
        protected DswViewModel(TView view)
            : base(view)
        {
        }

        public abstract string Title { get; }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
