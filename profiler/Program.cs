namespace Telerik.OpenAccess.Profiler
{
    using System;

    /// <summary>
    /// The entry point that WPF generates for an application definition: creates the App and
    /// runs it; the command-line arguments reach its OnStartup.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
