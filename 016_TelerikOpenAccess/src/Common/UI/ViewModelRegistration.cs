using System;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// One wizard page. It holds a lazily created view model and an optional action that runs when
    /// the wizard moves forward past this page.
    /// </summary>
    public class ViewModelRegistration<T> : IViewModelRegistration
        where T : IPartViewModel, new()
    {
        #region Fields
        private T viewModelInstance;
        private Action sequenceTransitionAction;
		#endregion

		#region Constructors
		public ViewModelRegistration() : this(null) { }

        public ViewModelRegistration(Action sequenceTransitionAction)
        {
            this.sequenceTransitionAction = sequenceTransitionAction;
        }
		#endregion

		#region Properties
		public T ViewModelInstance
        {
            get
            {
                // The view model is created on first access and then reused, so the page keeps its
                // state when revisited.
                if (viewModelInstance == null)
                    viewModelInstance = new T();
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
        #endregion
    }
}
