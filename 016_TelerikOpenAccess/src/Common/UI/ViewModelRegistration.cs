using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// One wizard page. It holds a lazily created view model and an optional action that runs when
    /// the wizard moves forward past this page.
    /// </summary>
    public class ViewModelRegistration<T> : IViewModelRegistration
        where T : class, IPartViewModel, new()
    {
        #region Fields
        private T viewModelInstance;
        private Action sequenceTransitionAction;
        private string title = string.Empty;
        private IList<IViewModelRegistration> childRegistrations = new List<IViewModelRegistration>();
		#endregion

		#region Constructors
		public ViewModelRegistration() : this(string.Empty) { }

        public ViewModelRegistration(Action sequenceTransitionAction)
        {
            this.sequenceTransitionAction = sequenceTransitionAction;
        }

        public ViewModelRegistration(string title)
        {
            this.title = title;
        }
		#endregion

		#region Properties
		public T ViewModelInstance
        {
            get
            {
                // The view model is created on first access and then reused, so the page keeps its
                // state when revisited.
                // A parent with children reuses its first child's instance instead of creating
                // its own; if that is not a T, the next read tries again.
                if (viewModelInstance == null)
                    viewModelInstance = childRegistrations.Count > 0 ? childRegistrations[0].ViewModelInstance as T : new T();
                return viewModelInstance;
            }
        }

        IPartViewModel IViewModelRegistration.ViewModelInstance
        {
            get { return ViewModelInstance; }
        }

        public Action SequenceTransitionAction
        {
            get { return sequenceTransitionAction; }
            set { sequenceTransitionAction = value; }
        }

        public IList<IViewModelRegistration> ChildRegistrations
        {
            get { return childRegistrations; }
        }

        public string Title
        {
            get { return title; }
        }
        #endregion
    }
}
