using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// Keeps the designer package while it is loaded, and loads it on demand for the template wizards.
    /// </summary>
    public static class PackageManager
    {
        /// <summary>
        /// Set by the package in Initialize and cleared when it is disposed.
        /// </summary>
        public static IDataPackage Package { get; set; }

        public static IServiceProvider ServiceProvider
        {
            get { return Package as IServiceProvider; }
        }

        /// <summary>
        /// Loads the package through the provider the design-time services were given.
        /// </summary>
        public static void LoadModelPackage(Guid packageGuid)
        {
            LoadModelPackage(ServiceLocator.ServiceProvider, packageGuid);
        }

        /// <summary>
        /// Asks the shell to load the package with the given GUID; a failing HRESULT is thrown.
        /// </summary>
        public static void LoadModelPackage(IServiceProvider serviceProvider, Guid packageGuid)
        {
            if (Package != null)
            {
                return;
            }
            IVsShell shell = (IVsShell)serviceProvider.GetService(typeof(SVsShell));
            IVsPackage package;
            ErrorHandler.ThrowOnFailure(shell.LoadPackage(ref packageGuid, out package));
        }
    }
}
