using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Telerik.OpenAccess.Extensibility.Contracts;
using NuGet.VisualStudio;
using EnvDTE;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using NuGet;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Shell;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Provides methods to identify internet connectivity status.
    /// </summary>
    public class InternetConnectivityChecker : IInternetConnectivityChecker
    {
        /// <summary>
        /// Checks if the machine is connected to internet.
        /// </summary>
        /// <returns> True if connected, false – if not.</returns>
        public bool CheckConnectivity()
        {
            // The connection description written by the native call is not used; only the returned
            // flag matters.
            int descr = 0;
            return InternetGetConnectedState(out descr, 0);
        }

        /// <summary>
        /// Native Windows call; the second argument is reserved and must be 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        internal extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// Checks if the machine is connected to internet and target site is reachable.
        /// </summary>
        /// <param name="targetSite">The address of the site to download data from.</param>
        /// <returns>True if the site returned data, otherwise false.</returns>
        public bool CheckConnectivity(string targetSite)
        {
            // The local connection state is checked first so no download is attempted when the
            // machine is offline.
            if (this.CheckConnectivity() == false)
            {
                return false;
            }

            // The full response is downloaded, so a large target page costs a full transfer just
            // to check reachability.
            WebClient webClient = new WebClient();
            try
            {
                byte[] data = webClient.DownloadData(targetSite);
                // A reachable site that returns an empty body counts as not connected.
                return data.Length > 0;
            }
            catch (WebException)
            {
                // Only WebException is turned into false; other exceptions, such as for a
                // malformed address, reach the caller.
                return false;
            }
        }
    }

    /// <summary>
    /// Resolves assemblies from OpenAccess SDK by requesting reference from respective assembly.
    /// This was made to avoid dependencies reference copy in the output directory.
    /// </summary>
    class DependencyResolver
    {
        /// <summary>
        /// Keyed by short assembly name, so any requested version or culture with that name
        /// resolves to the cached assembly.
        /// </summary>
        private static Dictionary<string, Assembly> resolverCache;

        /// <summary>
        /// Subscribes to the assembly resolution of the current domain.
        /// </summary>
        static DependencyResolver()
        {
            // The static constructor runs before the first use of the class, which in the shown
            // code is a RegisterAssembly call, so the handler is in place before anything is
            // cached.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// Checks if the assembly is already loaded.
        /// If yes - returns the assembly, else returns null.
        /// </summary>
        /// <param name="sender"><see cref="object"/> invoked the event.</param>
        /// <param name="args">Information about the event.</param>
        /// <returns>Returns requested <see cref="Assembly"/> if cached, null otherwise.</returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only the simple name is used for the lookup; version, culture and public key token
            // in the request are ignored.
            AssemblyName assemblyName = new AssemblyName(args.Name);
            Assembly assembly = null;
            // An unknown name leaves the result null, which lets the runtime go on with its normal
            // failure or with other handlers.
            resolverCache.TryGetValue(assemblyName.Name, out assembly);

            return assembly;
        }

        /// <summary>
        /// Adds assembly to be cached.
        /// </summary>
        /// <param name="shortName">Short name of the assembly to be cached.</param>
        /// <param name="assembly">The assembly which is going to be cached.</param>
        internal static void RegisterAssembly(string shortName, Assembly assembly)
        {
            if (resolverCache == null)
            {
                resolverCache = new Dictionary<string, Assembly>();
            }

            // Registering a name again replaces the earlier assembly instead of throwing.
            resolverCache[shortName] = assembly;
        }
    }

    /// <summary>
    /// Represents service for package installation.
    /// </summary>
    public class NuGetPackageInstaller : INuGetPackageInstaller
    {
        private const string packageRepositoryAddress = "http://packages.nuget.org";

        /// <summary>
        /// Null means not yet checked; the first read of IsServiceAvailable caches the result for
        /// the life of this instance.
        /// </summary>
        private bool? isServiceAvailable;

        /// <summary>
        /// Returns the address of the selected package repository 
        /// </summary>
        public string PackageRepositoryAddress
        {
            get
            {
                return packageRepositoryAddress;
            }
        }

        /// <summary>
        /// Returns true if the installer is available, false - otherwise.
        /// </summary>
        public bool IsServiceAvailable
        {
            get
            {
                if (this.isServiceAvailable == null)
                {
                    // Obtaining the installer can itself throw when the component model service is
                    // missing; that exception is not caught here.
                    IVsPackageInstaller packageInstaller = this.GetPackageInstallerService();
                    if (packageInstaller == null)
                    {
                        this.isServiceAvailable = false;
                    }
                    else
                    {
                        // depending on the used version one of the package installation methods might not be available,
                        // so the version of the package installer is checked.
                        Assembly vsAssembly = packageInstaller.GetType().Assembly;
                        // Registers the installer's assembly and its matching core library for
                        // resolution before they are needed.
                        this.LoadDependencies(vsAssembly);

                        // Versions below 1.6.21205.9031 count as unavailable even when the service
                        // exists.
                        this.isServiceAvailable = vsAssembly.GetName().Version >= new Version(1, 6, 21205, 9031);
                    }
                }

                // After the first check this never recomputes, so a service that appears later is
                // not detected by this instance.
                return this.isServiceAvailable.Value;
            }
        }

        /// <summary>
        /// Load dependencies from OpenAccess SDK.
        /// </summary>
        /// <param name="vsAssembly">The assembly from VS.</param>
        protected virtual void LoadDependencies(Assembly vsAssembly)
        {
            AssemblyName referenceName = vsAssembly.GetName();
            
            // Select main NuGet assembly (language neutral and has Microsoft token).
            AssemblyName dependencyName = new AssemblyName("NuGet.Core, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            // The core library is loaded with the same version as the installer assembly, so both
            // must ship with matching version numbers.
            dependencyName.Version = referenceName.Version;

            DependencyResolver.RegisterAssembly(referenceName.Name, vsAssembly);
            // Assembly.Load throws if no matching assembly can be found, and the exception
            // propagates out of IsServiceAvailable.
            DependencyResolver.RegisterAssembly(dependencyName.Name, Assembly.Load(dependencyName));
        }

        /// <summary>
        /// Installs NuGet package by given arguments.
        /// </summary>
        /// <param name="packageID">The ID of package.</param>
        /// <param name="project">The project which will get the package installed.</param>
        public void InstallNuGetPackageForProject(string packageID, IProject project)
        {
            // A null version means the latest version in the repository is installed.
            this.InstallNuGetPackageForProject(packageID, null, project);
        }

        /// <summary>
        /// Installs NuGet package by given arguments.
        /// </summary>
        /// <param name="packageID">The ID of package.</param>
        /// <param name="packageVersion">The package version - if it is null or empty - the latest version will be installed.</param>
        /// <param name="project">The project which will get the package installed.</param>
        public void InstallNuGetPackageForProject(string packageID, string packageVersion, IProject project)
        {
            // The project is matched by its unique name; a null project argument fails here with a
            // null reference.
            Project projectFromDTE = DteSolutionUtility.FindProject(project.UniqueName);

            if (projectFromDTE == null)
            {
                throw new InvalidOperationException(string.Format("Unable to find project with UniqueName = '{0}'", project.UniqueName));
            }

            IVsPackageInstaller packageInstaller = this.GetPackageInstallerService();
            if (packageInstaller == null)
            {
                throw new InvalidOperationException("IVsPackageInstaller service not available.");
            }

            IPackageRepository packageRepository = PackageRepositoryFactory.Default.CreateRepository(this.PackageRepositoryAddress);
            // Looks up the package by ID alone, which returns the latest version from the
            // repository.
            IPackage package = packageRepository.FindPackage(packageID);

            if (package == null)
            {
                throw new ArgumentOutOfRangeException("Unable to find NuGet package with ID = " + packageID);
            }

            if (string.IsNullOrEmpty(packageVersion))
            {
                // An empty version takes the version of the package just found, so the latest
                // version is installed.
                packageVersion = package.Version.ToString();
            }

            // Version.Parse throws for a version string it cannot parse, such as one with a
            // pre-release suffix; the final false is passed unchanged to the installer.
            packageInstaller.InstallPackage(this.PackageRepositoryAddress, projectFromDTE, package.Id, Version.Parse(packageVersion), false);
        }

        private IVsPackageInstaller GetPackageInstallerService()
        {
            IComponentModel componentModel = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SComponentModel)) as IComponentModel;
            if (componentModel == null)
            {
                // A missing component model is treated as an error, unlike a missing installer,
                // which yields null.
                throw new InvalidOperationException("IComponentModel service not available.");
            }

            IVsPackageInstaller result = null;

            try
            {
                // Any exception from the lookup, of any type, becomes a null result.
                result = componentModel.GetService<IVsPackageInstaller>();
            }
            catch
            {
                // the service is treated as not available.
            }

            return result;
        }
    }
}
