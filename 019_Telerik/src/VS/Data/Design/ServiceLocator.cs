using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The Visual Studio services that the designer, its wizards and dialogs use, all asked of
    /// the service provider that the package or a wizard sets at start.
    /// </summary>
    public static class ServiceLocator
    {
        public static IServiceProvider ServiceProvider { get; set; }

        public static T GetService<T>() where T : class
        {
            return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(T)) as T;
        }

        public static EnvDTE.DTE DTEObject
        {
            get { return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE; }
        }

        public static IVsSolution IVsSolution
        {
            get { return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution; }
        }

        public static Microsoft.VisualStudio.VSHelp80.Help2 Help
        {
            get { return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(Microsoft.VisualStudio.VSHelp.Help)) as Microsoft.VisualStudio.VSHelp80.Help2; }
        }

        public static Microsoft.VSDesigner.Data.Local.IConnectionStringConverterService IConnectionStringConverterService
        {
            get { return GetService<Microsoft.VSDesigner.Data.Local.IConnectionStringConverterService>(); }
        }
    }
}
