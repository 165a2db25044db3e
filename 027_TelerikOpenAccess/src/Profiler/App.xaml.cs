/*
 * Starts the profiler. The constructor registers a loader for assemblies embedded as resources.
 * OnStartup builds the main view model, gives it the first command-line argument (or an empty
 * string), and shows its window modally. OnExit saves the custom configuration. A configuration
 * error at startup shows a message and shuts down without opening the window. A save error on exit
 * is reported, and exit still continues.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System.Windows;
    using Telerik.OpenAccess.ProfilerDataAdapter;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            AssemblyResolveFromEmbeddedResource.RegisterAssemblyLoader("Telerik.OpenAccess.Profiler.Resources.EmbeddedAssemblies");
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var bootstrapper = new MainWindowViewModel();
            try
            {
                var sparrowUrl = string.Empty;
                if (e.Args != null && e.Args.Length > 0)
                {
                    sparrowUrl = e.Args[0];
                }

                bootstrapper.OnStartup(sparrowUrl);
            }
            catch (ProfilerConfigurationException ex)
            {
                var errorMessage = Telerik.OpenAccess.Common.UI.ErrorHelper.GetInnerExceptionMessage(ex);
                Telerik.OpenAccess.Common.UI.ErrorHelper.ShowCustomMessage("Profiler cannot start. Unable to read configuration.", errorMessage, null);
                this.Shutdown();
                return;
            }

            // ShowDialog blocks here until the main window is closed.
            bootstrapper.View.ShowDialog();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                ProfilerSettingsManager.SaveCustomConfiguration();
            }
            catch (ProfilerConfigurationException ex)
            {
                var errorMessage = Telerik.OpenAccess.Common.UI.ErrorHelper.GetInnerExceptionMessage(ex);
                Telerik.OpenAccess.Common.UI.ErrorHelper.ShowCustomMessage("Profiler configuration cannot be saved.", errorMessage, null);
            }

            base.OnExit(e);
        }
    }
}
