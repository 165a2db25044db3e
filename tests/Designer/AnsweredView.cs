using System;
using System.Linq;
using System.Runtime.Serialization;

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
}
