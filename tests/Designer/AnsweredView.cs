using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Telerik.OpenAccess.Common.UI;

namespace Tests.Designer
{
    /// <summary>A WPF window or page view (WPF does not run here): what its bindings read is the view model it is given; showing it runs what the user does.</summary>
    internal class AnsweredView
    {
        public Action UserAction;

        public object DataContext { get; set; }

        public bool Hidden { get; private set; }

        public void Close()
        {
        }

        public void Hide()
        {
            this.Hidden = true;
        }

        public bool? ShowDialog()
        {
            this.UserAction();
            return null;
        }

        /// <summary>
        /// An object made by the constructor that takes the view (of <paramref name="constructorOf"/>,
        /// else of T's base), with the view answered: T's own constructor makes the WPF view, which needs WPF.
        /// </summary>
        public static T Made<T>(object view, Type constructorOf = null)
        {
            T made = (T)FormatterServices.GetUninitializedObject(typeof(T));
            (constructorOf ?? typeof(T).BaseType).GetConstructors().Single(c => c.GetParameters().Length == 1).Invoke(made, new[] { view });
            return made;
        }
    }

    /// <summary>A page's view; the entities grid shows all of its page's entities.</summary>
    internal class PageView
    {
        public object DataContext { get; set; }

        public event EventHandler GridFiltersChanged { add { } remove { } }

        public System.Collections.IEnumerable VisibleItemsAfterFiltering
        {
            get { return ((AddDomainServiceViewModel)this.DataContext).Endpoints ?? new List<EndpointData>(); }
        }
    }
}
