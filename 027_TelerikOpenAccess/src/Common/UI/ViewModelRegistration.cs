/*
 * Registration of one page type with an optional title and child registrations; it creates the
 * page's view model on first use.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    public class ViewModelRegistration<T> : IViewModelRegistration
        where T : class, IPartViewModel, new()
    {
        private T viewModelInstance;
        private string title;

        /// <summary>
        /// Without a title, the registration uses an empty string.
        /// </summary>
        public ViewModelRegistration() : this(string.Empty)
        {
        }

        private IList<IViewModelRegistration> childRegistrations = new List<IViewModelRegistration>();

        public ViewModelRegistration(string title)
        {
            this.title = title;
        }

        public T ViewModelInstance
        {
            get
            {
                if (this.viewModelInstance == null)
                {
                    // Children must be added before the first read, because the instance is
                    // cached: a registration read while childless keeps its own new T. With
                    // children, the parent reuses the first child's instance. That instance is
                    // null if it is not a T, and the getter then tries again on the next read.
                    if (this.childRegistrations.Count > 0)
                    {
                        this.viewModelInstance = childRegistrations[0].ViewModelInstance as T;
                    }
                    else
                    {
                        this.viewModelInstance = new T();
                    }
                }
                return this.viewModelInstance;
            }
        }

        IPartViewModel IViewModelRegistration.ViewModelInstance
        {
            get
            {
                return this.ViewModelInstance;
            }
        }

        public IList<IViewModelRegistration> ChildRegistrations
        {
            get
            {
                return this.childRegistrations;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
        }
    }
}
