// Stands in for WPF's System.Windows.Application (PresentationFramework) under Mono, which has no WPF:
// the served shell library's ThreadHelper asks for the current application; here
// no WPF application runs, so there is none.
namespace System.Windows
{
    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }
    }
}
