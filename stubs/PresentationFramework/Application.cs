// Stands in for WPF's System.Windows.Application (PresentationFramework) under Mono, which has no WPF:
// the served shell library's ThreadHelper asks for the current application; here
// no WPF application runs, so there is none. An application's resources (which the data service
// wizard's steps write where an application runs) are a plain dictionary.
using System.Collections;

namespace System.Windows
{
    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();
    }

    public class ResourceDictionary
    {
        private readonly Hashtable resources = new Hashtable();

        public object this[object key]
        {
            get { return this.resources[key]; }
            set { this.resources[key] = value; }
        }
    }
}
